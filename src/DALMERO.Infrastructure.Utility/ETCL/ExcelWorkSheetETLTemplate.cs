/*
 * Base class for importing one Excel worksheet. Process reads the sheet into a string DataTable,
 * has the subclass turn rows into data items, check them and load the usable ones, and writes the
 * check results back onto the sheet. Subclasses supply SetColumnMappings, Transfer, Check and
 * Load. CurrentWorkSheet is set at the start of Process, and the helpers FindColumnBy,
 * InsertColumn and DeleteCheckingResultColumn read and edit that same sheet, so they only work
 * during or after a Process call. When checks produce results, two leading columns are added for
 * error and warning markers; after a successful load a blank row is inserted at the top of the
 * sheet.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using DALMERO.Infrastructure.Utility.App;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 表示抽取数据并将其加载到数据仓库的ETL模板
    /// </summary>
    public abstract class ExcelWorkSheetETLTemplate : IETL
    {
        /// <summary>
        /// 设置源数据到目标数据之间的映射关系
        /// </summary>
        protected abstract void SetColumnMappings();
        /// <summary>
        /// 将源数据转换为目标数据
        /// </summary>
        /// <param name="pSourceDataTable">数据容器,<see cref="DataTable"/></param>
        /// <returns>数据容器,<see cref="IExcelETLDataItem"/></returns>
        protected abstract IExcelETLDataItem[] Transfer(DataTable pSourceDataTable);
        /// <summary>
        /// 校验数据的有效性
        /// </summary>
        /// <param name="pDataItems">数据容器,<see cref="IExcelETLDataItem"/></param>
        /// <param name="SheetName">表格名称</param>
        /// <param name="oResults">校验过后的结果集,<see cref="CheckResult"/></param>
        /// <param name="pCheckItems">校验后可用的数据,<see cref="IExcelETLDataItem"/></param>
        /// <returns>是否校验过了</returns>
        protected abstract bool Check(IExcelETLDataItem[] pDataItems, string SheetName, out CheckResult[] oResults, out IExcelETLDataItem[] pCheckItems);


        /// <summary>
        /// 将数据加载到数据仓库中
        /// </summary>
        /// <param name="pItems">数据容器,<see cref="IExcelETLDataItem"/></param>
        /// <returns>成功加载的条数</returns>
        protected abstract int Load(IExcelETLDataItem[] pItems);
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pUserInfo">执行数据抽取的用户信息</param>
        public ExcelWorkSheetETLTemplate(BasicUserInfo pUserInfo)
        {
            // Mapping is created before SetColumnMappings runs because the override fills it. The
            // override is called from this base constructor, so it runs before the derived class's
            // constructor body and must not depend on fields that body sets.
            CurrentUserInfo = pUserInfo;
            Mapping = new ETLMapping();
            SetColumnMappings();
        }
        /// <summary>
        /// 取得源数据中的列到目标数据的列之间的映射关系,其是一组键值对
        /// </summary>
        public ETLMapping Mapping { get; private set; }

        /// <summary>
        /// 当前处理的的工作表
        /// </summary>
        protected Aspose.Cells.Worksheet CurrentWorkSheet { get; set; }
        /// <summary>
        /// 当前执行抽取的用户信息
        /// </summary>
        protected BasicUserInfo CurrentUserInfo { get; private set; }

        /// <summary>
        /// 先将数据源按照模板的要求检查其有效性，再抽取数据,数据转换，数据过滤，数据加载到目标数据仓库
        /// </summary>
        /// <param name="pSource">数据源,<see cref="Worksheet"/></param>
        /// <param name="pResult"><see cref="ImportingResult"/></param>
        /// <returns>是否成功</returns>
        public virtual bool Process(object pSource, out ImportingResult pResult)
        {
            // Any object that is not a Worksheet, not only null, throws this same exception.
            if (pSource == null || !(pSource is Worksheet))
            {
                throw new ETLException("数据源为null");
            }
            Worksheet sheet = pSource as Worksheet;
            //存放导入的结果信息
            pResult = new ImportingResult();
            // The sheet is stored before extraction so the helper methods and subclass hooks see
            // it.
            this.CurrentWorkSheet = sheet;
            //从Excel表格中抽取数据
            DataTable rowData = ExtractFrom(sheet);
            // A sheet with no header, only a header row, or only blank data rows reports success
            // with IsExistsData false and leaves the sheet untouched.
            if (rowData != null && rowData.Rows.Count > 0)
            {
                //转换数据
                var dataItems = Transfer(rowData);
                if (dataItems == null || dataItems.Length == 0)
                {
                    //成功执行的状态
                    pResult.IsSuccess = true;
                    pResult.IsExistsData = false;
                    return pResult.IsSuccess;
                }
                pResult.IsExistsData = true;
                //检查数据
                CheckResult[] checkResult = null;
                IExcelETLDataItem[] normalItems = null;
                // Check results are written into the sheet even when the check fails, so the user
                // can see which rows to correct. Only after that does a failed check stop the
                // import, leaving ImportedRowCount at 0 and IsSuccess false.
                bool checkFinished = Check(dataItems, sheet.Name, out checkResult, out normalItems);
                pResult.CheckResults = checkResult;
                InsertCheckResultIntoWorkSheet(sheet, checkResult);

                if (!checkFinished)
                {
                    //如果检查的状态是失败状态，说明源数据中存在错误信息，则终止抽取操作
                    return false;
                }
                //将数据加载到数据仓库
                pResult.ImportedRowCount = Load(normalItems);

                // The result column is removed only when there were no check results at all;
                // warnings on their own keep the marker columns.
                if (pResult.CheckResults == null || pResult.CheckResults.Length == 0)
                {
                    DeleteCheckingResultColumn();
                }

                // All transferred items, including rejected ones, are passed to the write-back
                // step.
                WriteResultBackToExcel(dataItems);


                // The blank top row makes the sheet look header-less to ExtractFrom. A second
                // Process on the same sheet finds row 0 empty, gets null and reports no data
                // instead of importing the rows twice.
                SetImportedStatus();

                //成功执行的状态
                pResult.IsSuccess = true;
            }
            else
            {
                //成功执行的状态
                pResult.IsSuccess = true;
                pResult.IsExistsData = false;
                return pResult.IsSuccess;
            }
            return pResult.IsSuccess;
        }

        /// <summary>
        /// 从EXCEL工作表中抽取数据
        /// </summary>
        /// <param name="pWorkSheet">Excel工作表,<see cref="Worksheet"/></param>
        /// <returns>数据容器,<see cref="DataTable"/></returns>
        protected virtual DataTable ExtractFrom(Worksheet pWorkSheet)
        {
            DataTable excelDataTable = null;
            // MaxRow and MaxColumn are zero-based, so MaxRow > 0 needs a header row plus at least
            // one more row. A sheet with MaxRow 0, that is a header only, returns null.
            int maxRowIndex = pWorkSheet.Cells.MaxRow;
            int maxColumnIndex = pWorkSheet.Cells.MaxColumn;
            var strColumnNames = new List<string>();
            if (maxRowIndex > 0 && maxColumnIndex >= 0)
            {
                bool isFirstRowEmpty = true;
                //检查是否存在空列
                for (int i = 0; i < maxColumnIndex + 1; i++)
                {
                    //如果列头存在列名则认为当前列是有意义的列
                    if (pWorkSheet.Cells[0, i].Value != null && !string.IsNullOrEmpty(pWorkSheet.Cells[0, i].StringValue))
                    {
                        isFirstRowEmpty = false;
                        // Blank header cells are skipped. Names are trimmed and upper-cased, so
                        // the duplicate check ignores letter case and surrounding spaces.
                        strColumnNames.Add(pWorkSheet.Cells[0, i].StringValue.Trim().ToUpper());
                    }
                }
                if (isFirstRowEmpty)
                {
                    return excelDataTable;
                }
                //检查Excel中是否出现了相同的列名
                for (int i = 0; i < strColumnNames.Count; i++)
                {
                    // The reported positions count only non-blank headers, not raw sheet columns:
                    // headers "Name", blank, "NAME " are reported as columns 1 and 2.
                    for (int j = i + 1; j < strColumnNames.Count; j++)
                    {
                        if (strColumnNames[i] == strColumnNames[j])
                        {
                            throw new ETLException("工作表[{0}]中第{1}列的列名[{3}]与第{2}列的列名重复.", pWorkSheet.Name, i + 1, j + 1, strColumnNames[i]);
                        }
                    }
                }
                //导出数据
                excelDataTable = pWorkSheet.Cells.ExportDataTableAsString(0, 0, maxRowIndex + 1, maxColumnIndex + 1, true);
                //去空行
                if (excelDataTable != null)
                {
                    bool isEmptyRow = true;
                    for (int i = 0; i < excelDataTable.Rows.Count; i++)
                    {
                        // A row is dropped only when every column is DBNull or whitespace.
                        isEmptyRow = true;
                        DataRow row = excelDataTable.Rows[i];
                        for (int j = 0; j < excelDataTable.Columns.Count; j++)
                        {
                            if (row[j] != DBNull.Value && row[j].ToString().Trim() != string.Empty)
                            {
                                isEmptyRow = false;
                                break;
                            }
                        }
                        if (isEmptyRow)
                        {
                            excelDataTable.Rows.RemoveAt(i);
                            // Stepping back after RemoveAt makes sure the next row, which has
                            // shifted into index i, is not skipped.
                            i--;
                        }
                    }
                    //刷新改动，否则在批量导入时再次导入新的工作表会造成数据混乱
                    excelDataTable.AcceptChanges();
                }
            }
            return excelDataTable;
        }

        /// <summary>
        /// 将处理后的数据更新回Excel表格中
        /// 在抽取过程中如果存在修改操作必须实现此方法，旨在保障抽取、数据过滤和数据仓储的正常工作
        /// </summary>
        /// <param name="pDatas">处理后的数据容器,<see cref="IExcelETLDataItem"/></param>
        protected virtual void WriteResultBackToExcel(IExcelETLDataItem[] pDatas)
        {

        }


        /// <summary>
        /// 将校验后的结果存入Excel表格中
        /// </summary>
        /// <param name="pWorkSheet">Excel工作表,<see cref="Worksheet"/></param>
        /// <param name="pCheckResults">校验后的结果,<see cref="CheckResult"/></param>
        private void InsertCheckResultIntoWorkSheet(Worksheet pWorkSheet, CheckResult[] pCheckResults)
        {
            // Nothing is written when there are no results, so a sheet with no findings keeps its
            // original layout.
            if (pWorkSheet != null && pCheckResults != null && pCheckResults.Length != 0)
            {
                //插入两列以显示警告和错误
                if (!string.IsNullOrEmpty(pWorkSheet.Cells[0, 0].StringValue))
                {
                    // Column 0 is inserted only when A1 has text, and then column 1 only when B1
                    // has text. With a header in A1, the first insert moves that header into B1,
                    // so both columns are inserted. A sheet whose A1 and B1 are already blank from
                    // an earlier run gets no new columns. Insert failures are swallowed and the
                    // method continues.
                    try
                    {
                        pWorkSheet.Cells.InsertColumn(0);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (!string.IsNullOrEmpty(pWorkSheet.Cells[0, 1].StringValue))
                {
                    try
                    {
                        pWorkSheet.Cells.InsertColumn(1);
                    }
                    catch (Exception)
                    {
                    }
                }
                //清除已有的Comments,防止文件出现错位
                pWorkSheet.ClearComments();
                // There is one handler per sheet-and-row key, so all results for a row end up in
                // the same two cells. Results whose CheckedDataItem is not an IExcelETLDataItem
                // stay in ImportingResult but are not shown on the sheet.
                Dictionary<string, ExcelCellHandler> rowIndex2RowHandler = new Dictionary<string, ExcelCellHandler>();
                //重新插入计算后的结果
                foreach (var item in pCheckResults)
                {
                    if (item.CheckedDataItem != null && item.CheckedDataItem is IExcelETLDataItem)
                    {
                        IExcelETLDataItem importedItem = item.CheckedDataItem as IExcelETLDataItem;
                        //数据项所在的行号
                        var rowKey = string.Format("{0}:A{1}", importedItem.SheetName, importedItem.RowIndex);
                        ExcelCellHandler excelRowHandler = null;
                        if (!rowIndex2RowHandler.TryGetValue(rowKey, out excelRowHandler))
                        {
                            // RowIndex is used directly as the worksheet row. Column 0 receives
                            // errors and column 1 receives warnings, matching the columns inserted
                            // above.
                            excelRowHandler = new ExcelCellHandler(pWorkSheet, importedItem.RowIndex, 0, importedItem.RowIndex, 1);
                            //插入到集合中
                            rowIndex2RowHandler.Add(rowKey, excelRowHandler);
                        }
                        excelRowHandler.Append(item);
                    }
                }
                //将处理过的每行数据重新插入EXCEL表格中
                foreach (var item in rowIndex2RowHandler.Values)
                {
                    // The cells are written only after all results have been grouped, so each
                    // row's comment is built in one pass.
                    item.RefreshCheckResultsIntoCell();
                }
            }
        }

        /// <summary>
        /// 设置EXCEL表格的状态，如果已成功导入则插入一空行将其标记
        /// </summary>
        private void SetImportedStatus()
        {
            try
            {
                // A failure to insert the row is ignored and does not change the import result.
                this.CurrentWorkSheet.Cells.InsertRow(0);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 如果不存在校验错误的数据，则将保存校验结果的列删除
        /// </summary>
        private void DeleteCheckingResultColumn()
        {
            // Only column 0 is deleted, and only when A1 is blank; a sheet without a blank leading
            // column is left as it is.
            if (string.IsNullOrEmpty(CurrentWorkSheet.Cells[0, 0].StringValue))
            {
                CurrentWorkSheet.Cells.DeleteColumn(0);
            }
        }
        #region 批量检查

        /// <summary>
        /// 校验数据源的有效性
        /// </summary>
        /// <param name="pCheckResults">结果集,<see cref="CheckResult"/></param>
        /// <param name="pChecker">检查算法,<see cref="IDataChecker"/></param>
        /// <param name="pCheckedData">要检查的数据</param>
        /// <param name="pCheckedDataName">要检查的数据的名称</param>
        /// <param name="pCheckedDataItemRef">要此数据关联的数据对象</param>
        /// <param name="pPreviouStatusOfIsPass">之前检查的结果</param>
        /// <returns>是否成功</returns>
        protected virtual bool DoChecking(List<CheckResult> pCheckResults, IDataChecker pChecker, string pCheckedData, string pCheckedDataName, IExcelETLDataItem pCheckedDataItemRef, bool pPreviouStatusOfIsPass)
        {
            CheckResult[] curResult = null;
            // The checker is called first, so it still runs and records its results even when an
            // earlier check already failed. For example, previous false and checker true gives
            // false, but the checker's results are still added.
            bool curStatus = pChecker.Check(pCheckedData, pCheckedDataName, pCheckedDataItemRef, out curResult)
                &&
                pPreviouStatusOfIsPass;
            if (curResult != null)
            {
                pCheckResults.AddRange(curResult);
            }
            return curStatus;
        }
        /// <summary>
        /// 检查数据的结构是否满足模板定义的结构
        /// </summary>
        /// <param name="pSourceDataTable">数据容器,<see cref="DataTable"/></param>
        /// <param name="pMustExistsColumnNames">必须存在的列</param>
        protected virtual void EnsureDataTableStructureIsValidate(DataTable pSourceDataTable, string[] pMustExistsColumnNames)
        {
            // The method does nothing when Mapping is null. Otherwise it throws on the first
            // required name that is missing from the table's columns.
            if (Mapping == null)
            {
                return;
            }
            if (pSourceDataTable != null)
            {
                //检查模板中要求的某些必须的列是否在数据源中存在
                if (pMustExistsColumnNames != null)
                {
                    foreach (string item in pMustExistsColumnNames)
                    {
                        if (!pSourceDataTable.Columns.Contains(item))
                        {
                            throw new ETLException("工作表[{0}]中不包含列[{1}].请使用下载的模板.", CurrentWorkSheet.Name, item);
                        }
                    }
                }
            }
        }
        #endregion

        #region Helper


        /// <summary>
        /// 查找某列的位置
        /// </summary>
        /// <param name="pColumnName">列名</param>
        /// <returns>如果找到了则返回索引，否则返回null</returns>
        protected int? FindColumnBy(string pColumnName)
        {
            // A null or empty name returns null without scanning the header.
            if (string.IsNullOrEmpty(pColumnName))
            {
                return null;
            }
            int? columnIndex = null;
            for (int i = 0; i <= CurrentWorkSheet.Cells.MaxColumn; i++)
            {
                // The raw header text is compared exactly, without the trim and upper-casing that
                // ExtractFrom applies, and the first match is returned.
                if (CurrentWorkSheet.Cells[0, i].StringValue == pColumnName)
                {

                    columnIndex = i;
                    break;
                }
            }
            return columnIndex;
        }

        /// <summary>
        /// 插入一列,用灰色做提示
        /// </summary>
        /// <param name="pInsertPosition">插入位置</param>
        /// <param name="pColumnName">列名</param>
        protected void InsertColumn(int pInsertPosition, string pColumnName)
        {
            // Columns from this position onwards shift one place right, so any column index found
            // earlier by FindColumnBy at or past this position no longer points at the same
            // column.
            CurrentWorkSheet.Cells.InsertColumn(pInsertPosition);
            CurrentWorkSheet.Cells.Columns[pInsertPosition].Style.BackgroundColor = Color.Transparent;
            CurrentWorkSheet.Cells.Columns[pInsertPosition].Style.ForegroundColor = Color.Transparent;
            var currentCell = CurrentWorkSheet.Cells[0, pInsertPosition];
            currentCell.PutValue(pColumnName);

            // A new workbook style is added on each call and applied only to the header cell; the
            // rest of the column keeps the transparent column style.
            var style = CurrentWorkSheet.Workbook.Styles[CurrentWorkSheet.Workbook.Styles.Add()];
            style.ForegroundColor = Color.Gray;
            style.Pattern = BackgroundType.Solid;
            style.Font.Color = Color.White;
            style.Font.IsBold = true;
            style.HorizontalAlignment = TextAlignmentType.Center;
            currentCell.SetStyle(style);
        }

        /// <summary>
        /// 将IExcelETLDataItem数组转换为对应的类型
        /// </summary>
        /// <typeparam name="T">转换的类型参数</typeparam>
        /// <param name="pDatas">要转换的数据源,<see cref="IExcelETLDataItem"/></param>
        /// <returns>要转换的数组类型值,<see cref="T"/></returns>
        protected T[] ConvertTo<T>(IExcelETLDataItem[] pDatas) where T : IExcelETLDataItem
        {
            // Cast throws InvalidCastException when any element is not a T. A null array returns
            // null rather than an empty array.
            T[] parameters = null;
            if (pDatas != null)
            {
                //IExcelETLDataItem[]->T[]可能存在错误
                parameters = pDatas.Cast<T>().ToArray();
            }
            return parameters;
        }

        /// <summary>
        /// 将当前DataRow中的数据还原为一个键值对集合
        /// </summary>
        /// <param name="pDataTable">数据源,<see cref="DataTable"/></param>
        /// <param name="pRowIndex">想要取得数据的行索引</param>
        /// <returns>取得的数据集合</returns>
        protected Dictionary<string, string> RetrieveOriginalData(DataTable pDataTable, int pRowIndex)
        {
            Dictionary<string, string> originalRow = null;
            // A null table or an out-of-range index returns null rather than an empty dictionary.
            if (pDataTable != null && pRowIndex >= 0 && pDataTable.Rows.Count > pRowIndex)
            {
                DataRow row = pDataTable.Rows[pRowIndex];
                originalRow = new Dictionary<string, string>();
                string strColumnName = string.Empty;
                string strValue = null;
                for (int i = 0; i < pDataTable.Columns.Count; i++)
                {
                    strColumnName = pDataTable.Columns[i].ColumnName;
                    // DBNull cells map to null. Each column appears once as a key, because
                    // DataTable column names are unique.
                    if (row[i] != DBNull.Value)
                    {
                        strValue = row[i].ToString();
                    }
                    else
                    {
                        strValue = null;
                    }
                    originalRow.Add(strColumnName, strValue);
                }
            }
            return originalRow;
        }
        #endregion
    }
}
