/*
 * Fails only a null value, after an optional previous checker has run and its verdict and messages
 * have been carried forward. An empty string or any other non-null object passes, so empty text
 * needs NotNullOrEmptyChecker or NotStringEmptyChecker.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class NotNullChecker : IDataChecker
    {
        protected IDataChecker _previousDataChecker = null;

        public NotNullChecker() : this(null) { }

        /// <summary>
        /// Severity starts at Error and can be changed through ServerityLevel before Check is
        /// called.
        /// </summary>
        public NotNullChecker(IDataChecker pPreviousDataChecker)
        {
            _previousDataChecker = pPreviousDataChecker;
            this.ServerityLevel = ServerityLevel.Error;
        }

        public ServerityLevel ServerityLevel { get; set; }

        public bool Check(object pCheckedData, string pCheckedDataName, IETLDataItem pETLDataItemRef, out CheckResult[] oResult)
        {
            bool result = true;
            List<CheckResult> messageHelpers = new List<CheckResult>();
            if( _previousDataChecker != null )
            {
                CheckResult[] checkResult = null;
                // The previous result becomes the starting result, so an earlier failure stays
                // false here.
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            // Null gives exactly one message naming the data item.
            if( pCheckedData == null)
            {
                result = false;
                CheckResult messageHelper = new CheckResult();
                messageHelper.CheckType = CheckType.DataValidaty;
                messageHelper.ServerityLevel = this.ServerityLevel;
                messageHelper.Message = string.Format("[数据项:{0}]的数据值不能为null.", pCheckedDataName);
                messageHelper.CheckedDataItem = pETLDataItemRef;
                messageHelpers.Add(messageHelper);
            }
            oResult = messageHelpers.ToArray();
            return result;
        }
    }
}
