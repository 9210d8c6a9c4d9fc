// Stands in for the paid Aspose.Cells library: the cells of a worksheet, worked through ClosedXML (indexes base 0).
using System;
using System.Data;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// 表示工作表中的单元格集合
    /// </summary>
    public class Cells
    {
        private readonly IXLWorksheet _xlWorksheet;

        internal Cells(IXLWorksheet pXLWorksheet)
        {
            _xlWorksheet = pXLWorksheet;
            this.Columns = new ColumnCollection(pXLWorksheet);
        }

        /// <summary>
        /// 取得指定行列(base 0)的单元格
        /// </summary>
        public Cell this[int pRow, int pColumn]
        {
            get
            {
                return new Cell(_xlWorksheet.Cell(pRow + 1, pColumn + 1));
            }
        }

        /// <summary>
        /// 取得工作表中的列
        /// </summary>
        public ColumnCollection Columns { get; private set; }

        /// <summary>
        /// 取得有值的最后一行的索引,空工作表为-1
        /// </summary>
        public int MaxRow
        {
            // Only cells with contents count in this stub. Aspose.Cells' MaxRow also counts cells
            // that only carry a style, while its MaxDataRow is the contents-only one.
            get
            {
                IXLRow row = _xlWorksheet.LastRowUsed(XLCellsUsedOptions.Contents);
                return row == null ? -1 : row.RowNumber() - 1;
            }
        }

        /// <summary>
        /// 取得有值的最后一列的索引,空工作表为-1
        /// </summary>
        public int MaxColumn
        {
            // As with MaxRow, only contents count here, unlike Aspose.Cells' MaxColumn, which also
            // counts styled cells.
            get
            {
                IXLColumn column = _xlWorksheet.LastColumnUsed(XLCellsUsedOptions.Contents);
                return column == null ? -1 : column.ColumnNumber() - 1;
            }
        }

        /// <summary>
        /// 在指定位置插入一列,其后的单元格右移
        /// </summary>
        /// <param name="pColumnIndex">列索引</param>
        public void InsertColumn(int pColumnIndex)
        {
            _xlWorksheet.Column(pColumnIndex + 1).InsertColumnsBefore(1);
        }

        /// <summary>
        /// 删除指定的列,其后的单元格左移
        /// </summary>
        /// <param name="pColumnIndex">列索引</param>
        public void DeleteColumn(int pColumnIndex)
        {
            _xlWorksheet.Column(pColumnIndex + 1).Delete();
        }

        /// <summary>
        /// 在指定位置插入一行,其后的单元格下移
        /// </summary>
        /// <param name="pRowIndex">行索引</param>
        public void InsertRow(int pRowIndex)
        {
            _xlWorksheet.Row(pRowIndex + 1).InsertRowsAbove(1);
        }

        /// <summary>
        /// 将一个区域中单元格显示的文本导出为<see cref="DataTable"/>,空单元格为DBNull
        /// </summary>
        /// <param name="pFirstRow">首行索引</param>
        /// <param name="pFirstColumn">首列索引</param>
        /// <param name="pTotalRows">行数</param>
        /// <param name="pTotalColumns">列数</param>
        /// <param name="pExportColumnName">首行是否作为列名</param>
        /// <returns>数据容器,<see cref="DataTable"/></returns>
        public DataTable ExportDataTableAsString(int pFirstRow, int pFirstColumn, int pTotalRows, int pTotalColumns, bool pExportColumnName)
        {
            DataTable table = new DataTable();
            for (int j = 0; j < pTotalColumns; j++)
            {
                //空列名由DataTable生成唯一的列名
                table.Columns.Add(pExportColumnName ? this[pFirstRow, pFirstColumn + j].StringValue : string.Empty, typeof(string));
            }
            for (int i = pExportColumnName ? 1 : 0; i < pTotalRows; i++)
            {
                DataRow row = table.NewRow();
                for (int j = 0; j < pTotalColumns; j++)
                {
                    Cell cell = this[pFirstRow + i, pFirstColumn + j];
                    row[j] = cell.Value == null ? (object)DBNull.Value : cell.StringValue;
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }

    /// <summary>
    /// 表示工作表中的列集合
    /// </summary>
    public class ColumnCollection
    {
        private readonly IXLWorksheet _xlWorksheet;

        internal ColumnCollection(IXLWorksheet pXLWorksheet)
        {
            _xlWorksheet = pXLWorksheet;
        }

        /// <summary>
        /// 取得指定索引(base 0)的列
        /// </summary>
        public Column this[int pColumnIndex]
        {
            get
            {
                return new Column(_xlWorksheet.Column(pColumnIndex + 1));
            }
        }
    }

    /// <summary>
    /// 表示工作表中的一列
    /// </summary>
    public class Column
    {
        private readonly IXLColumn _xlColumn;

        internal Column(IXLColumn pXLColumn)
        {
            _xlColumn = pXLColumn;
        }

        /// <summary>
        /// 取得列的样式,设置其属性即改变整列
        /// </summary>
        public Style Style
        {
            get
            {
                return new Style(_xlColumn.Style);
            }
        }
    }

    /// <summary>
    /// 表示一个单元格
    /// </summary>
    public class Cell
    {
        private readonly IXLCell _xlCell;

        internal Cell(IXLCell pXLCell)
        {
            _xlCell = pXLCell;
        }

        /// <summary>
        /// 取得单元格的值:空单元格为null,否则为文本、数字、日期或布尔值
        /// </summary>
        public object Value
        {
            get
            {
                XLCellValue value = _xlCell.Value;
                switch (value.Type)
                {
                    case XLDataType.Blank:
                        return null;
                    case XLDataType.Text:
                        return value.GetText();
                    case XLDataType.Number:
                        return value.GetNumber();
                    case XLDataType.Boolean:
                        return value.GetBoolean();
                    case XLDataType.DateTime:
                        return value.GetDateTime();
                    default:
                        return value.ToString();
                }
            }
        }

        /// <summary>
        /// 取得单元格显示的文本,空单元格为""
        /// </summary>
        public string StringValue
        {
            get
            {
                return _xlCell.GetFormattedString();
            }
        }

        /// <summary>
        /// 取得单元格的行索引(base 0)
        /// </summary>
        public int Row
        {
            get
            {
                return _xlCell.Address.RowNumber - 1;
            }
        }

        /// <summary>
        /// 取得单元格的列索引(base 0)
        /// </summary>
        public int Column
        {
            get
            {
                return _xlCell.Address.ColumnNumber - 1;
            }
        }

        /// <summary>
        /// 取得单元格的样式,设置其属性即改变此单元格
        /// </summary>
        public Style Style
        {
            get
            {
                return new Style(_xlCell.Style);
            }
        }

        /// <summary>
        /// 放入文本
        /// </summary>
        /// <param name="pValue">文本</param>
        public void PutValue(string pValue)
        {
            _xlCell.Value = pValue;
        }

        /// <summary>
        /// 放入数字
        /// </summary>
        /// <param name="pValue">数字</param>
        public void PutValue(double pValue)
        {
            // This stub has only the text and number overloads, so an int such as an ID goes in
            // through this double overload. Aspose.Cells also has overloads for int, bool,
            // DateTime and object.
            _xlCell.Value = pValue;
        }

        /// <summary>
        /// 将<see cref="Workbook.Styles"/>中的样式复制到此单元格
        /// </summary>
        /// <param name="pStyle">样式</param>
        public void SetStyle(Style pStyle)
        {
            pStyle.ApplyTo(_xlCell.Style);
        }
    }
}
