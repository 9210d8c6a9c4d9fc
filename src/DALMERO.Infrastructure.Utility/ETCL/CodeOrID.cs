namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 供应商是以Code为准还是ID为准
    /// </summary>
    public enum CodeOrID
    {
        /// <summary>
        /// Code
        /// </summary>
        Code,

        /// <summary>
        /// ID
        /// </summary>
        ID,
    }

}
