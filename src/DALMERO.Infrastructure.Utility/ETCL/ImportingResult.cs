namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 导入数据的结果
    /// </summary>
    public class ImportingResult
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ImportingResult()
        { }

        /// <summary>
        /// 取得或设置是否成功
        /// </summary>
        public bool IsSuccess { get; set; }
        /// <summary>
        /// 取得或设置检查结果 集
        /// </summary>
        public CheckResult[] CheckResults { get; set; }
        /// <summary>
        /// 取得或设置有没有检测到数据
        /// </summary>
        public bool IsExistsData { get; set; }

        /// <summary>
        /// 取得或设置导入成功的行数
        /// </summary>
        public int ImportedRowCount { get; set; }
    }
}
