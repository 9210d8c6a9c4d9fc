/*
 * Checks ETLMapping, the list of source-to-target column pairs a template uses. The tests cover
 * lookups by source name, the must-exist subsets, uniqueness of target names, and that items
 * handed out cannot change the mapping.
 */
using DALMERO.Infrastructure.Utility.ETCL;
using Xunit;

namespace DALMERO.Infrastructure.Utility.Tests
{
    public class ETLMappingTests
    {
        [Fact]
        public void AddWithDimensionsKeepsTheMappingAndItsDimensionValues()
        {
            ETLMapping mapping = new ETLMapping();
            // The five-argument form marks the item as a dimension of type 1. The two flags before
            // it end up as IsMustExists and CanTermReplace.
            mapping.Add("供应商", "SupplierID", true, true, 1);

            ETLMappingItem item = mapping.GetItemBy("供应商");
            Assert.Equal("SupplierID", mapping.GetTargetColumnNameBy("供应商"));
            Assert.Equal(new[] { "供应商" }, mapping.GetSourceColumnNames());
            Assert.True(item.IsMustExists && item.CanTermReplace && !item.IsGenerated);
            Assert.True(item.IsDimensions);
            Assert.Equal(1, item.DimensionsType);
            Assert.Equal(1, mapping.ToItemArray()[0].DimensionsType);
        }

        [Fact]
        public void AddRefusesASecondMappingToTheSameTargetName()
        {
            ETLMapping mapping = new ETLMapping();
            mapping.Add("编码", "Code", true);

            // Target names must be unique even when the source name differs.
            Assert.Throws<ETLException>(() => mapping.Add("代码", "Code", false));
        }

        [Fact]
        public void MustExistsNamesHoldOnlyTheMustExistMappings()
        {
            ETLMapping mapping = new ETLMapping();
            mapping.Add("编码", "Code", true);
            // Passing false as the first flag keeps 邮箱 out of both must-exist lists. It still
            // appears among all target names, in the order added.
            mapping.Add("邮箱", "EMail", false, false);

            Assert.Equal(new[] { "编码" }, mapping.GetMustExistsSourceColumnNames());
            Assert.Equal(new[] { "Code" }, mapping.GetMustExistsTargetColumnNames());
            Assert.Equal(new[] { "Code", "EMail" }, mapping.GetTargetColumnNames());
        }

        [Fact]
        public void ItemsHandedOutAreCopies()
        {
            ETLMapping mapping = new ETLMapping();
            mapping.Add("编码", "Code", true);

            // Changing the items returned here must leave the stored mapping untouched.
            mapping.GetItemBy("编码").TargetColumnName = "Changed";
            mapping.ToItemArray()[0].TargetColumnName = "Changed";

            Assert.Equal("Code", mapping.GetTargetColumnNameBy("编码"));
        }
    }
}
