namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class MobilePhoneChecker : RegexChecker
    {
        public MobilePhoneChecker()
            : this(@"^(1)\d{10}$", null)
        {
        }

        public MobilePhoneChecker(IDataChecker pPreviousDataChecker)
            : this(@"^(1)\d{10}$", pPreviousDataChecker)
        {
        }

        public MobilePhoneChecker(string pMobilePhoneRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pMobilePhoneRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
