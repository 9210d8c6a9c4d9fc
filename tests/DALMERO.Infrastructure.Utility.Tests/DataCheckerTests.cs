/*
 * Pins down how each IDataChecker judges one value. Every case runs Check with the label "数据"
 * through Passes, which also asserts that a pass comes with no results and a failure with at least
 * one. The tests cover chained checkers, length bounds, numeric ranges, the regex-based checkers
 * and the special-character list, and the last test follows the checker's severity and data item
 * into the CheckResult it emits.
 */
using System.Collections.Generic;
using DALMERO.Infrastructure.Utility.ETCL;
using Xunit;

namespace DALMERO.Infrastructure.Utility.Tests
{
    public class DataCheckerTests
    {
        /// <summary>
        /// A minimal IETLDataItem, so a test can see which item a CheckResult points back to.
        /// </summary>
        private class DataItem : IETLDataItem
        {
            public Dictionary<string, string> OriginalRow { get; set; }
        }

        /// <summary>
        /// Runs one check with no data item and returns its verdict. Because the assertion ties the
        /// verdict to the result count, every test that calls this also checks that rule.
        /// </summary>
        private static bool Passes(IDataChecker pChecker, object pValue)
        {
            CheckResult[] results;
            bool isPass = pChecker.Check(pValue, "数据", null, out results);
            Assert.Equal(isPass, results.Length == 0);
            return isPass;
        }

        [Fact]
        public void AChainedCheckerReportsThePreviousResultsAndFailsWhenEitherFails()
        {
            // The UintChecker passed last runs as the previous checker, and this one adds an upper
            // length of 2 on top. "abc" breaks both rules and gives two results. "a" fails only as
            // a number, "123" fails only on length, and "12" passes both.
            IDataChecker checker = new VarcharLengthChecker(null, 2, new UintChecker());
            CheckResult[] results;

            Assert.False(checker.Check("abc", "数据", null, out results));
            Assert.Equal(2, results.Length);
            Assert.False(Passes(checker, "a"));
            Assert.False(Passes(checker, "123"));
            Assert.True(Passes(checker, "12"));
        }

        [Fact]
        public void NullAndEmptyCheckersTreatNullAndEmptyAsTheirNamesSay()
        {
            // NotNullChecker accepts the empty string, while the other two refuse both null and
            // empty.
            Assert.False(Passes(new NotNullChecker(), null));
            Assert.True(Passes(new NotNullChecker(), ""));
            Assert.False(Passes(new NotNullOrEmptyChecker(), null));
            Assert.False(Passes(new NotNullOrEmptyChecker(), ""));
            Assert.False(Passes(new NotStringEmptyChecker(), null));
            Assert.False(Passes(new NotStringEmptyChecker(), ""));
            Assert.True(Passes(new NotStringEmptyChecker(), "a"));
        }

        [Fact]
        public void LengthCheckersAcceptTheirBoundsAndRefuseBeyond()
        {
            // Both bounds are inclusive: with 2 and 3, lengths 2 and 3 pass, while 1 and 4 fail.
            DataLengthChecker dataLength = new DataLengthChecker(2, 3);
            Assert.False(Passes(dataLength, "a"));
            Assert.True(Passes(dataLength, "ab"));
            Assert.True(Passes(dataLength, "abc"));
            Assert.False(Passes(dataLength, "abcd"));

            VarcharLengthChecker varcharLength = new VarcharLengthChecker(2, 3);
            // Here a Chinese character counts as two. "中" counts 2 and passes, "中a" counts 3 and
            // passes, and "中文" counts 4 and fails the upper bound of 3.
            Assert.False(Passes(varcharLength, "a"));
            Assert.True(Passes(varcharLength, "中"));
            Assert.True(Passes(varcharLength, "中a"));
            Assert.False(Passes(varcharLength, "中文"));
        }

        [Fact]
        public void IntValueRangeCheckerRefusesNumbersOutsideItsRangeOnly()
        {
            // Both ends, 1 and 10, are in range. Text that is not a number passes, which leaves
            // its format to other checkers.
            IntValueRangeChecker checker = new IntValueRangeChecker(1, 10);

            Assert.False(Passes(checker, "0"));
            Assert.True(Passes(checker, "1"));
            Assert.True(Passes(checker, "10"));
            Assert.False(Passes(checker, "11"));
            Assert.True(Passes(checker, "abc"));
        }

        [Fact]
        public void DateCheckerRefusesText()
        {
            Assert.True(Passes(new DateChecker(), "2026-12-11"));
            Assert.False(Passes(new DateChecker(), "abc"));
            // A null value passes, so only text that is present but unparsable fails.
            Assert.True(Passes(new DateChecker(), null));
        }

        [Fact]
        public void RegexCheckersPassEmptyAndRefuseWhatTheirPatternRefuses()
        {
            // Empty input passes even though the pattern needs at least one "a".
            Assert.True(Passes(new RegexChecker("^a+$", null), ""));
            Assert.False(Passes(new RegexChecker("^a+$", null), "b"));
            Assert.True(Passes(new EMailChecker(), "li.ming@dalmero.com"));
            Assert.False(Passes(new EMailChecker(), "@hotmail.com"));
            Assert.True(Passes(new MobilePhoneChecker(), "13888888888"));
            // An 11-digit number passes and a 12-digit one fails.
            Assert.False(Passes(new MobilePhoneChecker(), "138888888889"));
            Assert.True(Passes(new IDCardChecker(), "11010519491231002X"));
            // The 18-character value passes, and the same value cut to 16 characters fails.
            Assert.False(Passes(new IDCardChecker(), "1101051949123100"));
            // Leading zeros are accepted, but a minus sign is not.
            Assert.True(Passes(new UintChecker(), "009988"));
            Assert.False(Passes(new UintChecker(), "-009988"));
        }

        [Fact]
        public void SpecialCharactersCheckerRefusesEachSpecialCharacter()
        {
            SpecialCharactersChecker checker = new SpecialCharactersChecker(null);

            // Spaces and hyphens are allowed. Each of the eight characters in the loop below must
            // be refused, even in the middle of a word.
            Assert.True(Passes(checker, "供应商 A-1"));
            foreach (char item in "^'\"|/#@\\")
            {
                Assert.False(Passes(checker, "a" + item + "b"));
            }
        }

        [Fact]
        public void CheckResultCarriesTheCheckersServerityLevelAndItem()
        {
            DataItem item = new DataItem();
            CheckResult[] results;

            // The severity set on the checker is copied into the result, together with the item
            // passed in and the DataValidaty check type.
            new NotNullChecker { ServerityLevel = ServerityLevel.Warning }.Check(null, "数据", item, out results);

            Assert.Equal(ServerityLevel.Warning, results[0].ServerityLevel);
            Assert.Same(item, results[0].CheckedDataItem);
            Assert.Equal(CheckType.DataValidaty, results[0].CheckType);
        }
    }
}
