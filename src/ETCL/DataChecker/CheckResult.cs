/*
 * One failed-check report: each checker creates it empty, then sets CheckType, severity, message
 * and the checked item.
 */
namespace DALMERO.Infrastructure.Utility.ETCL
{
    public partial class CheckResult
    {
        public CheckResult()
        {
        }

        /// <summary>
        /// 校验类型
        /// </summary>
        public CheckType CheckType { get; set; }
    }
}
