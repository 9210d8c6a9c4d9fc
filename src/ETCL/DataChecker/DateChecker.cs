/*
 * Fails a value whose text cannot be parsed as a DateTime, after first running an optional
 * previous checker whose result and messages are carried forward. A null value passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class DateChecker : IDataChecker
    {
        protected IDataChecker _previousDataChecker = null;

        public DateChecker() : this(null) { }

        public DateChecker(IDataChecker pPreviousDataChecker)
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
                // The previous verdict becomes the starting result, so an earlier failure is kept.
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            DateTime dateTime;
            // DateTime.TryParse without a format provider uses the current culture, so the same
            // text can pass or fail depending on the thread's culture; text such as "abc" adds one
            // message.
            if( pCheckedData != null && !DateTime.TryParse(pCheckedData.ToString(),out dateTime))
            {
                result = false;
                CheckResult messageHelper = new CheckResult();
                messageHelper.CheckType = CheckType.DataValidaty;
                messageHelper.ServerityLevel = this.ServerityLevel;
                messageHelper.Message = string.Format("[数据项:{0}]的数据值不是有效的日期.", pCheckedDataName);
                messageHelper.CheckedDataItem = pETLDataItemRef;
                messageHelpers.Add(messageHelper);
            }
            oResult = messageHelpers.ToArray();
            return result;
        }
    }
}
