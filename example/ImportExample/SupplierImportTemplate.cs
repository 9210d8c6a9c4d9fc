/*
 * Imports suppliers from one worksheet at a time. Header names are mapped to Supplier properties,
 * and each DataTable row becomes a Supplier that keeps its sheet, row and raw values. The
 * suppliers are then checked field by field, numbered and appended to an in-memory list, and their
 * numbers go back into a new ID column in the sheet. The steps are overrides of
 * ExcelWorkSheetETLTemplate, and the list and its numbering last as long as the template object.
 */
using System.Collections.Generic;
using System.Data;
using DALMERO.Infrastructure.Utility.App;
using DALMERO.Infrastructure.Utility.ETCL;

namespace ImportExample
{
    /// <summary>
    /// 表示导入的一个供应商
    /// </summary>
    public class Supplier : IExcelETLDataItem
    {
        /// <summary>
        /// 取得或设置未经处理的原始数据
        /// </summary>
        public Dictionary<string, string> OriginalRow { get; set; }
        /// <summary>
        /// 取得或设置数据项所在的表格名
        /// </summary>
        public string SheetName { get; set; }
        /// <summary>
        /// 取得或设置数据项所在的表格的行索引(base 0)
        /// </summary>
        public int RowIndex { get; set; }
        /// <summary>
        /// 取得或设置加载后的ID
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 取得或设置编码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 取得或设置名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 取得或设置手机
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 取得或设置邮箱
        /// </summary>
        public string EMail { get; set; }
    }

    /// <summary>
    /// 导入供应商的模板
    /// </summary>
    public class SupplierImportTemplate : ExcelWorkSheetETLTemplate
    {
        /// <summary>
        /// Grows with every Load call and is never cleared, so its count is what the next ID is
        /// based on.
        /// </summary>
        private readonly List<Supplier> _warehouse = new List<Supplier>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo">执行导入的用户信息</param>
        public SupplierImportTemplate(BasicUserInfo pUserInfo)
            : base(pUserInfo)
        {
        }

        /// <summary>
        /// 取得已加载的供应商(代表数据仓库)
        /// </summary>
        public IList<Supplier> Warehouse
        {
            get
            {
                return _warehouse;
            }
        }

        /// <summary>
        /// 设置源数据到目标数据之间的映射关系
        /// </summary>
        protected override void SetColumnMappings()
        {
            Mapping.Add("编码", "Code", true);
            Mapping.Add("名称", "Name", true);
            Mapping.Add("手机", "Mobile", false);
            Mapping.Add("邮箱", "EMail", false);
        }

        /// <summary>
        /// 将每一行转换为一个供应商
        /// </summary>
        protected override IExcelETLDataItem[] Transfer(DataTable pSourceDataTable)
        {
            // The table's structure is validated against the mapping's must-exist column names
            // before any row is read.
            EnsureDataTableStructureIsValidate(pSourceDataTable, Mapping.GetMustExistsSourceColumnNames());
            List<IExcelETLDataItem> items = new List<IExcelETLDataItem>();
            for (int i = 0; i < pSourceDataTable.Rows.Count; i++)
            {
                DataRow row = pSourceDataTable.Rows[i];
                // DataTable row i is sheet row i + 1 (base 0): i = 0 gives RowIndex 1, the second
                // row in Excel. Code passes through trim and upper-case transferors, and the other
                // fields through trim only.
                items.Add(new Supplier
                {
                    SheetName = CurrentWorkSheet.Name,
                    //工作表的第0行是列头
                    RowIndex = i + 1,
                    OriginalRow = RetrieveOriginalData(pSourceDataTable, i),
                    Code = Transform.ToString(row, "编码", new UpperTransferor(new TrimTransferor())),
                    Name = Transform.ToString(row, "名称", new TrimTransferor()),
                    Mobile = Transform.ToString(row, "手机", new TrimTransferor()),
                    EMail = Transform.ToString(row, "邮箱", new TrimTransferor()),
                });
            }
            return items.ToArray();
        }

        /// <summary>
        /// 校验供应商,邮箱格式不对只作为警告
        /// </summary>
        protected override bool Check(IExcelETLDataItem[] pDataItems, string SheetName, out CheckResult[] oResults, out IExcelETLDataItem[] pCheckItems)
        {
            List<CheckResult> results = new List<CheckResult>();
            bool isPass = true;
            foreach (Supplier item in ConvertTo<Supplier>(pDataItems))
            {
                // The running isPass goes into each error-level check and is replaced by what that
                // check returns. Its last value becomes the method's result.
                isPass = DoChecking(results, new NotNullOrEmptyChecker(), item.Code, "编码", item, isPass);
                isPass = DoChecking(results, new VarcharLengthChecker(null, 50, new NotNullOrEmptyChecker()), item.Name, "名称", item, isPass);
                isPass = DoChecking(results, new MobilePhoneChecker(), item.Mobile, "手机", item, isPass);
                // The e-mail check runs at warning level and its return value is dropped, so a bad
                // address is reported but cannot change isPass.
                DoChecking(results, new EMailChecker { ServerityLevel = ServerityLevel.Warning }, item.EMail, "邮箱", item, true);
            }
            oResults = results.ToArray();
            // No items are filtered out: all input items are handed back as the checked set.
            pCheckItems = pDataItems;
            return isPass;
        }

        /// <summary>
        /// 将供应商加载到数据仓库,并给每个供应商一个ID
        /// </summary>
        protected override int Load(IExcelETLDataItem[] pItems)
        {
            foreach (Supplier item in ConvertTo<Supplier>(pItems))
            {
                // IDs start at 1 and continue from the warehouse size: with 3 suppliers already
                // stored, the next gets 4.
                item.ID = _warehouse.Count + 1;
                _warehouse.Add(item);
            }
            return pItems.Length;
        }

        /// <summary>
        /// 在编码列前插入灰色的ID列,写入加载后的ID
        /// </summary>
        protected override void WriteResultBackToExcel(IExcelETLDataItem[] pDatas)
        {
            int idColumnIndex = FindColumnBy("编码").Value;
            // The ID column goes at the code column's own index, and that same index is then used
            // for every ID written below.
            InsertColumn(idColumnIndex, "ID");
            foreach (Supplier item in ConvertTo<Supplier>(pDatas))
            {
                // RowIndex is the sheet row (base 0) set in Transfer, so each ID lands on its own
                // supplier's row.
                CurrentWorkSheet.Cells[item.RowIndex, idColumnIndex].PutValue(item.ID);
            }
        }
    }
}
