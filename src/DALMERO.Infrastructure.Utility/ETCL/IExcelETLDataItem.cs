namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 表示导入的数据源于Excel表格
    /// </summary>
    public interface IExcelETLDataItem : IETLDataItem
    {
        /// <summary>
        /// 取得或设置数据项所在的表格名
        /// </summary>
        string SheetName { get; set; }
        /// <summary>
        /// 取得或设置数据项所在的表格的行索引(base 0)
        /// </summary>
        int RowIndex { get; set; }
    }
}
