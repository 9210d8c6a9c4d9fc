/*
 * Base link for pattern checks: the value's text must contain a match for a regular expression
 * given at construction. The Regex is built once and reused on every Check call. An optional
 * previous checker runs first, and its verdict and messages are carried forward. Null and empty
 * text pass, so a required value also needs a not-empty checker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class RegexChecker : IDataChecker
    {
        protected IDataChecker _previousDataChecker = null;
        protected Regex _reg = null;

        public RegexChecker(string pRegularExpression, IDataChecker pPreviousDataChecker)
        {
            // A null or empty pattern throws ArgumentNullException, and an invalid pattern throws
            // from the Regex constructor, so a bad pattern fails at setup rather than during
            // checking.
            if( string.IsNullOrEmpty(pRegularExpression))
            {
                throw new ArgumentNullException("pRegularExpression");
            }
            _reg = new Regex(pRegularExpression);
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
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            if( pCheckedData != null )
            {
                string tmpValue = pCheckedData.ToString();
                // IsMatch succeeds on a match anywhere in the text, so only a pattern anchored
                // with ^ and $ constrains the whole value.
                if( !string.IsNullOrEmpty(tmpValue) && !_reg.IsMatch(tmpValue) )
                {
                    result = false;
                    CheckResult messageHelper = new CheckResult();
                    messageHelper.CheckedDataItem = pETLDataItemRef;
                    messageHelper.CheckType = CheckType.DataValidaty;
                    messageHelper.ServerityLevel = this.ServerityLevel;
                    messageHelper.Message = string.Format("数据项:[{0}] 的数据[{1}]不是一个合法的格式.", pCheckedDataName, tmpValue);
                    messageHelpers.Add(messageHelper);
                }
            }
            oResult = messageHelpers.ToArray();
            return result;
        }
    }
}
