/*
 * Fails a value whose text contains any character from a fixed set, after carrying forward an
 * optional previous checker's verdict and messages. Null passes, and the empty string matches the
 * pattern and also passes. There is no parameterless constructor, so the previous-checker argument
 * must be given, though it may be null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 特殊字符校验
    /// </summary>
    public class SpecialCharactersChecker : IDataChecker
    {
        protected IDataChecker _previousDataChecker = null;
        
        public SpecialCharactersChecker(IDataChecker pPreviousDataChecker)
        {
            _previousDataChecker = pPreviousDataChecker;
            this.ServerityLevel = ServerityLevel.Error;
        }

        public string Characters { get; set; }

        public ServerityLevel ServerityLevel { get; set; }

        public bool Check(object pCheckedData, string pCheckedDataName, IETLDataItem pETLDataItemRef, out CheckResult[] oResult)
        {
            bool result = true;
            oResult = null;
            List<CheckResult> messageHelpers = new List<CheckResult>();
            if (_previousDataChecker != null)
            {
                CheckResult[] checkResult = null;
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            if (pCheckedData != null)
            {
                // Anchored negated class over the whole string: it matches only when no character
                // is ^, ', \, |, /, #, @ or ". For example, "a#b" fails and adds one message.
                string pattern = @"^[^\^\'\\\|\\/#@""]*$";

                string tmpValue = pCheckedData.ToString();

                // The Regex is built anew on every call from the constant pattern.
                Regex reg = new Regex(pattern);
                if (!reg.IsMatch(tmpValue))
                {
                    result = false;
                    CheckResult messageHelper = new CheckResult();                    
                    messageHelper.CheckType = CheckType.DataValidaty;
                    messageHelper.ServerityLevel = this.ServerityLevel;
                    messageHelper.Message = string.Format("数据项:{0}为 [{1}] 的数据包含特殊字符(^'\" | / # @ \\).", pCheckedDataName, tmpValue);
                    messageHelper.CheckedDataItem = pETLDataItemRef;
                    messageHelpers.Add(messageHelper);
                }
            }
            oResult = messageHelpers.ToArray();
            return result;
        }
    }
}
