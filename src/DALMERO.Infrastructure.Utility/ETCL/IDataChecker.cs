namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 校验数据项
    /// </summary>
    public interface IDataChecker
    {
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="pCheckedData">要检查的数据</param>
        /// <param name="pCheckedDataName">被检查的数据的名称</param>
        /// <param name="pETLDataItemRef">被检查的数据所关联的数据项</param>
        /// <param name="oResult">检查的结果</param>
        /// <returns>是否检查通过</returns>
        bool Check(object pCheckedData, string pCheckedDataName, IETLDataItem pETLDataItemRef, out CheckResult[] oResult);
    }
}
