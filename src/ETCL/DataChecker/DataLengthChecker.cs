/*
 * Checks that a value's text length lies within optional minimum and maximum bounds, as one link
 * in a chain of checkers. An optional previous checker runs first. Its verdict becomes the
 * starting result and its messages come before this checker's own, so a failure anywhere earlier
 * keeps the final result false. Each bound that is set and broken adds one CheckResult. A null
 * value is not measured and passes this link.
 */
using System.Collections.Generic;
using System.Linq;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class DataLengthChecker : IDataChecker
    {
        /// <summary>
        /// Inner link of the chain; null ends it.
        /// </summary>
        protected IDataChecker _previousDataChecker = null;

        public DataLengthChecker() : this(null, null, null) { }

        public DataLengthChecker(int? pMinimumDataLength, int? pMaximumDataLength) : this(pMinimumDataLength, pMaximumDataLength, null) { }

        /// <summary>
        /// Bounds are inclusive and either may be null to skip that side; emitted results default
        /// to Error severity.
        /// </summary>
        public DataLengthChecker(int? pMinimumDataLength, int? pMaximumDataLength, IDataChecker pPreviousDataChecker)
        {
            this.MinimumDataLength = pMinimumDataLength;
            this.MaximunDataLength = pMaximumDataLength;
            _previousDataChecker = pPreviousDataChecker;
            this.ServerityLevel = ServerityLevel.Error;
        }

        /// <summary>
        /// 最小的数据长度
        /// </summary>
        public int? MinimumDataLength { get; set; }

        /// <summary>
        /// 最大的数据长度
        /// </summary>
        public int? MaximunDataLength { get; set; }

        public ServerityLevel ServerityLevel { get; set; }

        public bool Check(object pCheckedData, string pCheckedDataName, IETLDataItem pETLDataItemRef, out CheckResult[] oResult)
        {
            bool result = true;
            List<CheckResult> messageHelpers = new List<CheckResult>();
            if( _previousDataChecker != null )
            {
                CheckResult[] checkResult = null;
                // The previous checker's return replaces the initial true, so its failure survives
                // even when this link finds nothing.
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            if( pCheckedData != null )
            {
                string tmpValue = pCheckedData.ToString();
                // Length counts the UTF-16 chars of ToString(); for example, with bounds 2 and 5,
                // "abcdef" gives 6, which exceeds 5 and yields one message.
                var tmpValueLength = string.IsNullOrEmpty(tmpValue)?0:tmpValue.Length;

                if( this.MinimumDataLength.HasValue )
                {
                    if( tmpValueLength < this.MinimumDataLength.Value )
                    {
                        result = false;
                        CheckResult messageHelper = new CheckResult();
                        messageHelper.CheckType = CheckType.DataValidaty;
                        messageHelper.ServerityLevel = this.ServerityLevel;
                        messageHelper.Message = string.Format("[数据项:{1}]的字符长度不能小于{0}.", this.MinimumDataLength.Value, pCheckedDataName);
                        messageHelper.CheckedDataItem = pETLDataItemRef;
                        messageHelpers.Add(messageHelper);
                    }
                }

                // Checked independently of the minimum, so if the minimum exceeds the maximum a
                // value can produce both messages (bounds 5 and 2, length 3).
                if( this.MaximunDataLength.HasValue )
                {
                    if( tmpValueLength > this.MaximunDataLength.Value )
                    {
                        result = false;
                        CheckResult messageHelper = new CheckResult();
                        messageHelper.CheckType = CheckType.DataValidaty;
                        messageHelper.ServerityLevel = this.ServerityLevel;
                        messageHelper.Message = string.Format("[数据项:{1}]的字符长度不能大于{0}.", this.MaximunDataLength.Value, pCheckedDataName);
                        messageHelper.CheckedDataItem = pETLDataItemRef;
                        messageHelpers.Add(messageHelper);
                    }
                }
            }
            oResult = messageHelpers.ToArray();
            return result;
        }
    }
}
