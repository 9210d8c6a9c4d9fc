namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class EMailChecker : RegexChecker
    {
        public EMailChecker()
            : this(@"^[_A-Za-z0-9]+(\.[A-Za-z0-9]+)*@[A-Za-z0-9-]+(\.[A-Za-z0-9]+)*(\.[A-Za-z]{2,})$", null)
        {
        }

        public EMailChecker(IDataChecker pPreviousDataChecker)
            : this(@"^[_A-Za-z0-9]+(\.[A-Za-z0-9]+)*@[A-Za-z0-9-]+(\.[A-Za-z0-9]+)*(\.[A-Za-z]{2,})$", pPreviousDataChecker)
        {
        }

        public EMailChecker(string pEMailRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pEMailRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
