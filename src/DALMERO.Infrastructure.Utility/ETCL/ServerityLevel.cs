namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 警作为或错误的严重等级
    /// </summary>
    public enum ServerityLevel
    {
        /// <summary>
        /// 警告
        /// </summary>
        Warning = 0,
        /// <summary>
        /// 信息
        /// </summary>
        Info = 1,
        /// <summary>
        /// 错误
        /// </summary>
        Error = 2,
    }

}
