/*
 * Request payload naming the core-banking transaction to authorize; ToLogString puts that
 * identifier into a one-line log message.
 */
using Allavo.Bacps.CbsMiddleware.Common.Interface;

namespace Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24
{
    public class T24AuthoriaztionRequest: IT24RequestData
    {
        public string T24CbsTransactionIdentifier;
        
        public string ToLogString
        {
            get
            {
                return string.Format("Authorization Indentifier => {0}", T24CbsTransactionIdentifier);
            }
        }
    }
}
