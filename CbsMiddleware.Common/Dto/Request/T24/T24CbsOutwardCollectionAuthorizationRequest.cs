/*
 * Defines two collection request payloads: one authorizes an outward collection and always logs an
 * empty string, the other carries a transaction identifier and a cleared-or-returned status.
 */
using Allavo.Bacps.CbsMiddleware.Common.Interface;

namespace Allavo.Bacps.CbsMiddleware.Common.Dto.Request.T24
{
    public class T24OutwardCollectionAuthorizationRequest : IT24RequestData
    {
        public string ToLogString
        {
            get { return string.Empty; }
        }
    }

    public class T24CbsOutwardCollectionRequest : IT24RequestData
    {
        public string T24CbsTransactionIdentifier;
        /// <summary>
        /// An unset value reads as Cleared, since Cleared is the first member of the enum.
        /// </summary>
        public T24CbsCollectionStaus CbsCollectionStaus;
        
        public string ToLogString
        {
            get
            {
                return string.Format("Authorization Indentifier => {0}", T24CbsTransactionIdentifier);
            }
        }
    }
}
