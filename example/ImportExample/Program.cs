/*
 * Runs the supplier import over each worksheet of the .xlsx file named by the first argument. It
 * prints each sheet's outcome and messages, then lists every loaded supplier, then saves the
 * workbook to the second path.
 */
using System;
using Aspose.Cells;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.ETCL;

namespace ImportExample
{
    /// <summary>
    /// 将工作簿中的每个工作表作为供应商导入,并保存写入了结果的工作簿
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] pArgs)
        {
            if (pArgs.Length != 2)
            {
                Console.WriteLine("Usage: ImportExample <input.xlsx> <output.xlsx>");
                return 1;
            }
            Workbook workbook = new Workbook(pArgs[0]);
            // One template serves all sheets, so its warehouse and IDs carry over from sheet to
            // sheet: two rows on the first sheet and one on the second give IDs 1, 2 and 3.
            SupplierImportTemplate template = new SupplierImportTemplate(new BasicUserInfo());
            for (int i = 0; i < workbook.Worksheets.Count; i++)
            {
                Worksheet sheet = workbook.Worksheets[i];
                try
                {
                    ImportingResult result;
                    template.Process(sheet, out result);
                    Console.WriteLine("[{0}] IsSuccess={1} IsExistsData={2} ImportedRowCount={3}", sheet.Name, result.IsSuccess, result.IsExistsData, result.ImportedRowCount);
                    foreach (CheckResult item in result.CheckResults ?? new CheckResult[0])
                    {
                        Console.WriteLine("    {0}: {1}", item.ServerityLevel, item.Message);
                    }
                }
                catch (ETLException ex)
                {
                    // A sheet that throws ETLException is reported by name and the loop goes on
                    // with the next sheet.
                    Console.WriteLine("[{0}] {1}", sheet.Name, ex.Message);
                }
            }
            Console.WriteLine("Loaded:");
            foreach (Supplier item in template.Warehouse)
            {
                // RowIndex is base 0 and counts the header row, so +1 gives the row number Excel
                // shows: the first data row prints as row 2.
                Console.WriteLine("    {0} {1} {2} {3} {4} ({5} row {6})", item.ID, item.Code, item.Name, item.Mobile, item.EMail, item.SheetName, item.RowIndex + 1);
            }
            // Saving after all sheets are processed puts any changes the template made to them
            // into the output file.
            workbook.Save(pArgs[1]);
            return 0;
        }
    }
}
