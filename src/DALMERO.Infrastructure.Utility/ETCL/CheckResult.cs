namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 表示在校验数据源过程中产生的警告/错误信息
    /// </summary>
    public partial class CheckResult
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pDateItemIndex">引用到导致警告/错误的数据项的索引</param>
        /// <param name="pMessage">警告/错误信息</param>
        /// <param name="pCheckedDataName">检测的的数据名称</param>
        public CheckResult(int pDateItemIndex, string pMessage, string pCheckedDataName)
        {
            // This form leaves ServerityLevel at its default, Warning (value 0), and
            // CheckedDataItem null. Only results whose CheckedDataItem is an IExcelETLDataItem get
            // written into a sheet row, so such a result never appears in the sheet.
            DateItemIndex = pDateItemIndex;
            Message = pMessage;
            CheckedDataName = pCheckedDataName;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pDateItemIndex">引用到导致警告/错误的数据项的索引</param>
        /// <param name="pMessage">警告/错误信息</param>
        /// <param name="pCheckedDataName">检测的的数据名称</param>
        /// <param name="pServerityLevel">等级</param>
        /// <param name="pCheckedDataItemRef">引用到导致警告/错误的数据项</param>
        public CheckResult(int pDateItemIndex, string pMessage, string pCheckedDataName, ServerityLevel pServerityLevel, IETLDataItem pCheckedDataItemRef)
            : this(pDateItemIndex, pMessage, pCheckedDataName)
        {
            // A null item reference is accepted here, and the four-argument constructor passes
            // one. Such a result still counts in ImportingResult.CheckResults but gets no cell
            // note.
            ServerityLevel = pServerityLevel;
            CheckedDataItem = pCheckedDataItemRef;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pDateItemIndex">引用到导致警告/错误的数据项的索引</param>
        /// <param name="pMessage">警告/错误信息</param>
        /// <param name="pCheckedDataName">检测的的数据名称</param>
        /// <param name="pServerityLevel">等级</param>
        public CheckResult(int pDateItemIndex, string pMessage, string pCheckedDataName, ServerityLevel pServerityLevel)
            : this(pDateItemIndex, pMessage, pCheckedDataName, pServerityLevel, null)
        {

        }
        /// <summary>
        /// 取得或设置警告/错误信息
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// 取得或设置引用到导致警告/错误的数据项的索引
        /// </summary>
        public int DateItemIndex { get; set; }
        /// <summary>
        /// 取得或设置检测的的数据名称
        /// </summary>
        public string CheckedDataName { get; set; }
        /// <summary>
        /// 取得或设置引用到导致警告/错误的数据项
        /// </summary>
        public IETLDataItem CheckedDataItem { get; set; }
        /// <summary>
        /// 取得或设置警告/错误等级
        /// </summary>
        public ServerityLevel ServerityLevel { get; set; }
    }
}
