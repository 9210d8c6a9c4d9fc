/*
 * Checks a value's weighted text length against optional inclusive minimum and maximum bounds, as
 * one link in a checker chain. An optional previous checker runs first, and its verdict and
 * messages are carried forward. Each char is weighted by its UTF-8 size: single-byte chars count
 * one, all others count two. A null value is not measured and passes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class VarcharLengthChecker : IDataChecker
    {
        protected IDataChecker _previousDataChecker = null;

        public VarcharLengthChecker() : this(null, null, null) { }

        public VarcharLengthChecker(int? pMinimumVarcharLength, int? pMaximumVarcharLength) : this(pMinimumVarcharLength, pMaximumVarcharLength, null) { }

        /// <summary>
        /// Either bound may be null to skip that side; severity defaults to Error.
        /// </summary>
        public VarcharLengthChecker(int? pMinimumVarcharLength, int? pMaximumVarcharLength, IDataChecker pPreviousDataChecker)
        {
            this.MinimumVarcharLength = pMinimumVarcharLength;
            this.MaximumVarcharLength = pMaximumVarcharLength;
            _previousDataChecker = pPreviousDataChecker;
            this.ServerityLevel = ServerityLevel.Error;
        }

        /// <summary>
        /// 最小的字符长度（英文和数字算一个字符，其他的字符算2个字符）
        /// </summary>
        public int? MinimumVarcharLength { get; set; }

        /// <summary>
        /// 最大的字符长度（英文和数字算一个字符，其他的字符算2个字符）
        /// </summary>
        public int? MaximumVarcharLength { get; set; }

        public ServerityLevel ServerityLevel { get; set; }

        public bool Check(object pCheckedData, string pCheckedDataName, IETLDataItem pETLDataItemRef, out CheckResult[] oResult)
        {
            bool result = true;
            List<CheckResult> messageHelpers = new List<CheckResult>();
            if( _previousDataChecker != null )
            {
                CheckResult[] checkResult = null;
                // This overwrites the initial true, so an earlier failure remains false even when
                // this link passes.
                result = _previousDataChecker.Check(pCheckedData, pCheckedDataName, pETLDataItemRef, out checkResult);
                messageHelpers.AddRange(checkResult);
            }
            if( pCheckedData != null )
            {
                string tmpValue = pCheckedData.ToString();
                var tmpValueLength = 0;
                //英文和数字算一个字符，其他的字符算2个字符.
                foreach(char dr in tmpValue)
                {
                    // Any char at U+0080 or above encodes to more than one UTF-8 byte and counts
                    // 2, while every ASCII char, including spaces and punctuation, counts 1.
                    // Example: "ab" plus one Chinese character gives 1+1+2=4, which fails a
                    // maximum of 3 though it is only three chars long.
                    if (System.Text.Encoding.UTF8.GetByteCount(dr.ToString()) > 1)
                        tmpValueLength = tmpValueLength + 2;
                    else
                        tmpValueLength++;
                }

                if( this.MinimumVarcharLength.HasValue )
                {
                    // An empty string weighs 0 and so fails any minimum above 0.
                    if( tmpValueLength < this.MinimumVarcharLength.Value )
                    {
                        result = false;
                        CheckResult messageHelper = new CheckResult();
                        messageHelper.CheckType = CheckType.DataValidaty;
                        messageHelper.ServerityLevel = this.ServerityLevel;
                        messageHelper.Message = string.Format("[数据项:{1}]的字符长度不能小于{0}.(请注意:英文和数字算一个字符,其他的算2个字符.)", this.MinimumVarcharLength.Value, pCheckedDataName);
                        messageHelper.CheckedDataItem = pETLDataItemRef;
                        messageHelpers.Add(messageHelper);
                    }
                }

                if( this.MaximumVarcharLength.HasValue )
                {
                    // Compared independently of the minimum, so inverted bounds can produce two
                    // messages for one value.
                    if( tmpValueLength > this.MaximumVarcharLength.Value )
                    {
                        result = false;
                        CheckResult messageHelper = new CheckResult();
                        messageHelper.CheckType = CheckType.DataValidaty;
                        messageHelper.ServerityLevel = this.ServerityLevel;
                        messageHelper.Message = string.Format("[数据项:{1}]的字符长度不能大于{0}.(请注意:英文和数字算一个字符,其他的算2个字符.)", this.MaximumVarcharLength.Value, pCheckedDataName);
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
