/*
 * Fails a value that is null or whose ToString() is empty, carrying forward an optional previous
 * checker's verdict and messages. The test matches NotNullOrEmptyChecker's; the two differ only in
 * message wording.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class NotStringEmptyChecker : IDataChecker
    {
        protected IDataChecker _previousDataChecker = null;

        public NotStringEmptyChecker() : this(null) { }

        public NotStringEmptyChecker(IDataChecker pPreviousDataChecker)
        {
            _previousDataChecker = pPreviousDataChecker;
            // Severity defaults to Error; callers may reset ServerityLevel before checking.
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
                // The previous result replaces the initial true, so an earlier failure is kept.
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            // The short-circuit order keeps ToString() off null. " " is non-empty and passes,
            // while null or "" adds one message.
            if( pCheckedData == null || pCheckedData.ToString() == string.Empty  )
            {
                result = false;
                CheckResult messageHelper = new CheckResult();
                messageHelper.CheckType = CheckType.DataValidaty;
                messageHelper.ServerityLevel = this.ServerityLevel;
                messageHelper.Message = string.Format("[数据项:{0}]的数据值不能为空", pCheckedDataName);
                messageHelper.CheckedDataItem = pETLDataItemRef;
                messageHelpers.Add(messageHelper);
            }
            oResult = messageHelpers.ToArray();
            return result;
        }
    }
}
