/*
 * Tests the string transferors and the Transform helpers that read DataRow cells. They cover how
 * trimming treats quotes and blanks, the order chained transferors run in, and how missing, DBNull
 * and unparsable values turn into null.
 */
using System;
using System.Data;
using DALMERO.Infrastructure.Utility.ETCL;
using DALMERO.Infrastructure.Utility.ETCL.Transferor;
using Xunit;

namespace DALMERO.Infrastructure.Utility.Tests
{
    public class TransferorTests
    {
        [Fact]
        public void TrimTransferorTrimsDropsOneQuoteAndTurnsBlankIntoNull()
        {
            TrimTransferor trim = new TrimTransferor();

            // Surrounding spaces are removed, and so is one quote from each end, single or double.
            // "  'a b\"  " becomes "a b", and "''a''" keeps its inner quotes as "'a'".
            Assert.Equal("a b", trim.Transfer("  'a b\"  "));
            Assert.Equal("'a'", trim.Transfer("''a''"));
            // Whitespace-only and null input both give null.
            Assert.Null(trim.Transfer("   "));
            Assert.Null(trim.Transfer(null));
        }

        [Fact]
        public void AChainedTransferorRunsThePreviousOneFirst()
        {
            // The inner transferor runs first and the outer one has the last word. Trim then Upper
            // gives "AB", and Upper then Lower gives "ab".
            Assert.Equal("AB", new UpperTransferor(new TrimTransferor()).Transfer(" 'ab' "));
            Assert.Equal("ab", new LowerTransferor(new UpperTransferor()).Transfer("Ab"));
            Assert.Equal("AB", new UpperTransferor(new LowerTransferor()).Transfer("Ab"));
        }

        [Fact]
        public void TransformReadsADataRowByColumnName()
        {
            DataTable table = new DataTable();
            table.Columns.Add("数量", typeof(string));
            table.Columns.Add("备注", typeof(string));
            DataRow row = table.Rows.Add(" 42 ", DBNull.Value);

            Assert.Equal(" 42 ", Transform.GetStringValueFrom(row, "数量"));
            // DBNull and an unknown column name both read as null instead of throwing.
            Assert.Null(Transform.GetStringValueFrom(row, "备注"));
            Assert.Null(Transform.GetStringValueFrom(row, "没有的列"));
            Assert.Equal("42", Transform.ToString(row, "数量", new TrimTransferor()));
            // The transferor runs before parsing, so " 42 " becomes 42.
            Assert.Equal(42, Transform.ToInt32(row, "数量", new TrimTransferor()));
        }

        [Fact]
        public void TransformConversionsGiveNullOnTextTheyCannotParse()
        {
            // With no transferor, each conversion returns null rather than throwing on text it
            // cannot parse.
            Assert.Null(Transform.ToInt16("abc", null));
            Assert.Null(Transform.ToInt32("abc", null));
            Assert.Null(Transform.ToInt64("abc", null));
            Assert.Null(Transform.ToDouble("abc", null));
            Assert.Null(Transform.ToSingle("abc", null));
            Assert.Null(Transform.ToDecimal("abc", null));
            Assert.Null(Transform.ToDateTime("abc", null));
            Assert.Null(Transform.ToBoolean("abc", null));
            Assert.Null(Transform.ToGuid("abc", null));
        }
    }
}
