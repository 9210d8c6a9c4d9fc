/*
 * Regex check preset to RegularExrepssions.UINT; a caller can supply another pattern through the
 * two-argument constructor, with an optional previous checker run first.
 */
namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class UintChecker : RegexChecker
    {
        public UintChecker()
            : this(RegularExrepssions.UINT, null)
        {
        }

        public UintChecker(IDataChecker pPreviousDataChecker)
            : this(RegularExrepssions.UINT, pPreviousDataChecker)
        {
        }

        public UintChecker(string pUintRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pUintRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
