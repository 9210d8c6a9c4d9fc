/*
 * Regex check preset to RegularExrepssions.IDCard; passing a pattern to the two-argument
 * constructor replaces it, and an optional previous checker runs before matching.
 */
namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 验证身份证
    /// </summary>
    public class IDCardChecker : RegexChecker
    {
        public IDCardChecker()
            : this(RegularExrepssions.IDCard, null)
        { }


        public IDCardChecker(IDataChecker pPreviousDataChecker)
            : this(RegularExrepssions.IDCard, pPreviousDataChecker)
        {
        }

        public IDCardChecker(string pIDCardRegularExpression, IDataChecker pPreviousDataChecker)
            : base(pIDCardRegularExpression, pPreviousDataChecker)
        {
        }
    }
}
