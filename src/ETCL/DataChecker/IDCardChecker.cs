namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 验证身份证
    /// </summary>
    public class IDCardChecker : RegexChecker
    {
        public IDCardChecker()
            : this(@"^([A-Za-z0-9]{15}|[A-Za-z0-9]{18})$", null)
        { }


        public IDCardChecker(IDataChecker pPreviousDataChecker)
            : this(@"^([A-Za-z0-9]{15}|[A-Za-z0-9]{18})$", pPreviousDataChecker)
        {
        }

        public IDCardChecker(string pIDCardRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pIDCardRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
