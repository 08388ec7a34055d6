/*
 * Fund-transfer request payload with accounts, amount, cheque and routing details, charge data,
 * currency, clearing type and dates for a core-banking call.
 */
using System;
using Allavo.Bacps.CbsMiddleware.Common.Interface;

namespace Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24
{
    public class T24FtRequest : IT24RequestData
    {
        public string CreditAccountNo;
        public string DebitAccountNo;
        public double Amount;
        public string ChequeSequence;
        public string InstrumentRoutingNumber;
        public string TranCode;
        public DateTime IssueDate;
        public bool IsChargeApplicable;
        public double ChargeAmount;
        public CbsCurrencyType CbsCurrencyType;
        public T24CbsCurrencyName CbsCurrencyName;
        public CbsClearingType CbsClearingType;
        public DateTime SettlementDate;
        public string CpsTraceId;

        /// <summary>
        /// Virtual so derived requests can supply their own log text; this base version always
        /// returns an empty string.
        /// </summary>
        public virtual string ToLogString
        {
            get
            {
                return "";
            }
        }
    }
}
