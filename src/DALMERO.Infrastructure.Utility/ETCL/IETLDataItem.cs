using System.Collections.Generic;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 表示批量导入的一行数据
    /// </summary>
    public interface IETLDataItem
    {
        /// <summary>
        /// 取得或设置未经处理的原始数据
        /// </summary>
        Dictionary<string, string> OriginalRow { get; set; }
    }
}
