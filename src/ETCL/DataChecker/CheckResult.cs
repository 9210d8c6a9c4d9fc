namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class CheckResult
    {
        public CheckResult()
        {
        }

        /// <summary>
        /// 校验类型
        /// </summary>
        public CheckType CheckType { get; set; }

        public ServerityLevel ServerityLevel { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }

        public IETLDataItem CheckedDataItem { get; set; }
    }
}
