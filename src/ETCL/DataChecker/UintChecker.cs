namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class UintChecker : RegexChecker
    {
        public UintChecker()
            : this(@"^[0-9]+$", null)
        {
        }

        public UintChecker(IDataChecker pPreviousDataChecker)
            : this(@"^[0-9]+$", pPreviousDataChecker)
        {
        }

        public UintChecker(string pUintRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pUintRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
