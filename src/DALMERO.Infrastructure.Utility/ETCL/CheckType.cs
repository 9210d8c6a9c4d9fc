namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 检查数据的类型
    /// </summary>
    public enum CheckType
    {
        /// <summary>
        /// 如果数据重复
        /// </summary>
        DataRepeatly = 0,
        /// <summary>
        /// 校验数据是否满足主外键关系
        /// </summary>
        ForeignKeyDependence = 1,
        /// <summary>
        /// 格式校验
        /// </summary>
        DataValidaty = 2,
    }
}
