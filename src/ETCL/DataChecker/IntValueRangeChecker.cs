/*
 * Checks that a value, read as an integer, lies within optional inclusive minimum and maximum
 * bounds. An optional previous checker runs first, and its verdict and messages are carried
 * forward. The value is range-checked only when its text parses as an int. Null or unparsable text
 * adds no message here, so rejecting non-numbers needs another checker in the chain.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class IntValueRangeChecker : IDataChecker
    {
        protected IDataChecker _previousDataChecker = null;

        public IntValueRangeChecker() : this(null, null, null) { }

        public IntValueRangeChecker(int? pMinValue, int? pMaxValue) : this(pMinValue, pMaxValue, null) { }


        /// <summary>
        /// Either bound may be null to leave that side open; results default to Error severity.
        /// </summary>
        public IntValueRangeChecker(int? pMinValue, int? pMaxValue, IDataChecker pPreviousDataChecker)
        {
            this.MinimumValue = pMinValue;
            this.MaximunValue = pMaxValue;
            _previousDataChecker = pPreviousDataChecker;
            this.ServerityLevel = ServerityLevel.Error;
        }

        /// <summary>
        /// 最小的值
        /// </summary>
        public int? MinimumValue { get; set; }

        /// <summary>
        /// 最大的值
        /// </summary>
        public int? MaximunValue { get; set; }

        public ServerityLevel ServerityLevel { get; set; }

        public bool Check(object pCheckedData, string pCheckedDataName, IETLDataItem pETLDataItemRef, out CheckResult[] oResult)
        {
            bool result = true;
            List<CheckResult> messageHelpers = new List<CheckResult>();
            if( _previousDataChecker != null )
            {
                CheckResult[] checkResult = null;
                // This replaces the initial true, so a failure from an earlier link stays false
                // even if this link passes.
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            if( pCheckedData != null  )
            {
                int? tmpValue = null;
                int tmp = 0;
                // int.TryParse under the current culture accepts an optional sign and surrounding
                // whitespace. Text such as "12.5", "abc" or a number beyond Int32 range fails to
                // parse and skips both bounds.
                if( int.TryParse(pCheckedData.ToString(), out tmp) )
                {
                    tmpValue = tmp;
                }

                if( tmpValue.HasValue )
                {
                    if( this.MinimumValue.HasValue )
                    {
                        // Example with bounds 10 and 20: "7" parses to 7, which is below 10, and
                        // adds one message; "15" adds none.
                        if( tmpValue.Value < this.MinimumValue.Value )
                        {
                            result = false;
                            CheckResult messageHelper = new CheckResult();
                            messageHelper.CheckType = CheckType.DataValidaty;
                            messageHelper.ServerityLevel = this.ServerityLevel;
                            messageHelper.Message = string.Format("[数据项:{1}]的值不能小于{0}.", this.MinimumValue.Value, pCheckedDataName);
                            messageHelper.CheckedDataItem = pETLDataItemRef;
                            messageHelpers.Add(messageHelper);
                        }
                    }

                    // Tested separately from the minimum, so inverted bounds can yield two
                    // messages for one value.
                    if( this.MaximunValue.HasValue )
                    {
                        if( tmpValue.Value > this.MaximunValue.Value )
                        {
                            result = false;
                            CheckResult messageHelper = new CheckResult();
                            messageHelper.CheckType = CheckType.DataValidaty;
                            messageHelper.ServerityLevel = this.ServerityLevel;
                            messageHelper.Message = string.Format("[数据项:{1}]的值不能大于{0}.", this.MaximunValue.Value, pCheckedDataName);
                            messageHelper.CheckedDataItem = pETLDataItemRef;
                            messageHelpers.Add(messageHelper);
                        }
                    }

                }
                
            }
            oResult = messageHelpers.ToArray();
            return result;
        }
    }
}
