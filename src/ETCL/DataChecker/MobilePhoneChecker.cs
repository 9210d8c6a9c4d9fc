/*
 * Regex check preset to RegularExrepssions.MobilePhone; the two-argument constructor takes another
 * pattern instead, and an optional previous checker runs first when given.
 */
namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class MobilePhoneChecker : RegexChecker
    {
        public MobilePhoneChecker()
            : this(RegularExrepssions.MobilePhone, null)
        {
        }

        public MobilePhoneChecker(IDataChecker pPreviousDataChecker)
            : this(RegularExrepssions.MobilePhone, pPreviousDataChecker)
        {
        }

        public MobilePhoneChecker(string pMobilePhoneRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pMobilePhoneRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
