/*
 * Shared tokens: four list separators, two of them full-width punctuation, plus a prefix string
 * and a specifier.
 */
namespace DALMERO.Infrastructure.Utility.ETCL
{
    public static class ETLConst
    {
        public static readonly char[] SplitChars = new char[] { ',', '，', '、', ';' };
        public static readonly string PrefixSignOfUsingCode = "$";
        public static readonly string Specifier = "=>";
    }
}
