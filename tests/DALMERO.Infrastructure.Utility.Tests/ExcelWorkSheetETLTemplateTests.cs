/*
 * Drives ExcelWorkSheetETLTemplate end to end through a small supplier template over in-memory
 * worksheets. Transfer turns table rows into SupplierItem objects and Check validates them. Load
 * and WriteResultBackToExcel run only when the check passes, and WriteResultBackToExcel adds an ID
 * column. Check results go back into the sheet as message columns with cell comments. The tests
 * trace where those rows and columns land and which sources are refused.
 */
using System.Collections.Generic;
using System.Data;
using Aspose.Cells;
using DALMERO.Infrastructure.Utility.ETCL;
using Xunit;

namespace DALMERO.Infrastructure.Utility.Tests
{
    public class ExcelWorkSheetETLTemplateTests
    {
        /// <summary>
        /// Carries the sheet name and row index that place this item's messages back in the sheet.
        /// </summary>
        private class SupplierItem : IExcelETLDataItem
        {
            public Dictionary<string, string> OriginalRow { get; set; }
            public string SheetName { get; set; }
            public int RowIndex { get; set; }
            public string Code { get; set; }
            public string EMail { get; set; }
        }

        private class SupplierTemplate : ExcelWorkSheetETLTemplate
        {
            /// <summary>
            /// The e-mail severity decides whether a bad e-mail blocks the import or only yields a
            /// warning.
            /// </summary>
            public SupplierTemplate(ServerityLevel pEMailServerityLevel)
                : base(null)
            {
                this.EMailServerityLevel = pEMailServerityLevel;
            }

            public ServerityLevel EMailServerityLevel { get; private set; }

            public SupplierItem[] LoadedItems { get; private set; }

            /// <summary>
            /// 编码 must exist in the header, while 邮箱 may be missing.
            /// </summary>
            protected override void SetColumnMappings()
            {
                Mapping.Add("编码", "Code", true);
                Mapping.Add("邮箱", "EMail", false);
            }

            protected override IExcelETLDataItem[] Transfer(DataTable pSourceDataTable)
            {
                // Throws when a must-exist column is absent, which the refusal test relies on.
                EnsureDataTableStructureIsValidate(pSourceDataTable, Mapping.GetMustExistsSourceColumnNames());
                List<IExcelETLDataItem> items = new List<IExcelETLDataItem>();
                for (int i = 0; i < pSourceDataTable.Rows.Count; i++)
                {
                    DataRow row = pSourceDataTable.Rows[i];
                    items.Add(new SupplierItem
                    {
                        SheetName = CurrentWorkSheet.Name,
                        RowIndex = i + 1,
                        OriginalRow = RetrieveOriginalData(pSourceDataTable, i),
                        Code = Transform.ToString(row, "编码", new TrimTransferor()),
                        EMail = Transform.ToString(row, "邮箱", new TrimTransferor()),
                    });
                }
                return items.ToArray();
            }

            protected override bool Check(IExcelETLDataItem[] pDataItems, string SheetName, out CheckResult[] oResults, out IExcelETLDataItem[] pCheckItems)
            {
                List<CheckResult> results = new List<CheckResult>();
                bool isPass = true;
                foreach (SupplierItem item in ConvertTo<SupplierItem>(pDataItems))
                {
                    // DoChecking receives the running verdict and appends any results to the
                    // shared list.
                    isPass = DoChecking(results, new NotNullOrEmptyChecker(), item.Code, "编码", item, isPass);
                    EMailChecker eMailChecker = new EMailChecker { ServerityLevel = this.EMailServerityLevel };
                    // At Warning level, a bad e-mail does not turn this step's verdict to false.
                    isPass = DoChecking(results, eMailChecker, item.EMail, "邮箱", item, isPass) || this.EMailServerityLevel == ServerityLevel.Warning;
                }
                oResults = results.ToArray();
                // Every item is handed on, including those with warnings.
                pCheckItems = pDataItems;
                return isPass;
            }

            protected override int Load(IExcelETLDataItem[] pItems)
            {
                // Stays null when Check fails, since Load is then not called.
                this.LoadedItems = ConvertTo<SupplierItem>(pItems);
                return pItems.Length;
            }

            protected override void WriteResultBackToExcel(IExcelETLDataItem[] pDatas)
            {
                // The first test expects the ID header to appear directly left of 编码 in the header
                // row.
                InsertColumn(FindColumnBy("编码").Value, "ID");
            }
        }

        private static Worksheet NewSheet(params string[][] pRows)
        {
            // The first row passed becomes header row 0, and the rest follow as data rows.
            Worksheet sheet = new Workbook().Worksheets[0];
            for (int i = 0; i < pRows.Length; i++)
            {
                for (int j = 0; j < pRows[i].Length; j++)
                {
                    sheet.Cells[i, j].PutValue(pRows[i][j]);
                }
            }
            return sheet;
        }

        [Fact]
        public void ProcessLoadsCleanRowsAndMarksTheSheetAsImported()
        {
            // There are three data rows, one wholly blank. Only two are imported, and the blank
            // one is skipped without an error. Code is trimmed, while OriginalRow keeps the raw
            // cell text.
            Worksheet sheet = NewSheet(new[] { "编码", "邮箱" }, new[] { " a1 ", "a@b.com" }, new[] { "", "" }, new[] { "a2", "c@d.com" });
            SupplierTemplate template = new SupplierTemplate(ServerityLevel.Error);
            ImportingResult result;

            Assert.True(template.Process(sheet, out result));
            Assert.True(result.IsExistsData);
            Assert.Equal(2, result.ImportedRowCount);
            Assert.Equal(new[] { "a1", "a2" }, new[] { template.LoadedItems[0].Code, template.LoadedItems[1].Code });
            Assert.Equal(" a1 ", template.LoadedItems[0].OriginalRow["编码"]);
            // After the import, a new empty row sits on top and pushes the header to row 1, where
            // ID now stands before 编码.
            Assert.Equal("", sheet.Cells[0, 0].StringValue);
            Assert.Equal(new[] { "ID", "编码" }, new[] { sheet.Cells[1, 0].StringValue, sheet.Cells[1, 1].StringValue });

            // The same sheet, already imported, runs again with no data. A header-only sheet also
            // yields no data, and a sheet without the optional 邮箱 column still imports.
            Assert.True(template.Process(sheet, out result));
            Assert.False(result.IsExistsData);
            Assert.True(template.Process(NewSheet(new[] { "编码", "邮箱" }), out result));
            Assert.False(result.IsExistsData);
            Assert.True(template.Process(NewSheet(new[] { "编码" }, new[] { "b1" }), out result));
            Assert.Equal(1, result.ImportedRowCount);
        }

        [Fact]
        public void ProcessWritesErrorsIntoTheSheetAndStopsBeforeLoad()
        {
            // The blank code in the second data row is an error, so Process returns false before
            // Load.
            Worksheet sheet = NewSheet(new[] { "编码", "邮箱" }, new[] { "a1", "a@b.com" }, new[] { "", "c@d.com" });
            SupplierTemplate template = new SupplierTemplate(ServerityLevel.Error);
            ImportingResult result;

            Assert.False(template.Process(sheet, out result));
            Assert.Null(template.LoadedItems);
            // Without a successful import no row is added on top, so the failing row stays at
            // sheet row 2. Two columns are inserted in front, with errors in column 0, which moves
            // 编码 to column 2.
            Assert.Equal("错误信息", sheet.Cells[2, 0].StringValue);
            // The message itself goes into a comment on the marked cell.
            Assert.Contains("[数据项:编码]数据值不能为空或null.", sheet.Comments[2, 0].Note);
            Assert.Equal("", sheet.Cells[1, 0].StringValue);
            Assert.Equal("编码", sheet.Cells[0, 2].StringValue);
        }

        [Fact]
        public void ProcessLoadsRowsWithWarningsAndWritesTheWarnings()
        {
            // With e-mail at Warning level, the bad address does not stop the import.
            Worksheet sheet = NewSheet(new[] { "编码", "邮箱" }, new[] { "a1", "a@b.com" }, new[] { "a2", "wrong" });
            SupplierTemplate template = new SupplierTemplate(ServerityLevel.Warning);
            ImportingResult result;

            Assert.True(template.Process(sheet, out result));
            Assert.Equal(2, result.ImportedRowCount);
            // The empty row added on top moves the second data row from 2 to 3. Its warning sits
            // in column 1, and column 0 stays empty because the row has no error.
            Assert.Equal("警告信息", sheet.Cells[3, 1].StringValue);
            // The warning comment quotes the rejected value.
            Assert.Contains("wrong", sheet.Comments[3, 1].Note);
            Assert.Equal("", sheet.Cells[3, 0].StringValue);
        }

        [Fact]
        public void ProcessRefusesSourcesItCannotImport()
        {
            SupplierTemplate template = new SupplierTemplate(ServerityLevel.Error);
            ImportingResult result;

            // Each of these throws ETLException: a source that is not a Worksheet, a header with a
            // repeated name, and a header missing the must-exist 编码 column.
            Assert.Throws<ETLException>(() => template.Process("not a worksheet", out result));
            Assert.Throws<ETLException>(() => template.Process(NewSheet(new[] { "编码", "编码" }, new[] { "a1", "a2" }), out result));
            Assert.Throws<ETLException>(() => template.Process(NewSheet(new[] { "名称", "邮箱" }, new[] { "n1", "a@b.com" }), out result));
        }
    }
}
