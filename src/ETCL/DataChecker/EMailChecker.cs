/*
 * Regex check preset to RegularExrepssions.EMail; the two-argument constructor accepts a different
 * pattern, and an optional previous checker runs before the match.
 */
namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class EMailChecker : RegexChecker
    {
        public EMailChecker()
            : this(RegularExrepssions.EMail, null)
        {
        }

        public EMailChecker(IDataChecker pPreviousDataChecker)
            : this(RegularExrepssions.EMail, pPreviousDataChecker)
        {
        }

        public EMailChecker(string pEMailRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pEMailRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
