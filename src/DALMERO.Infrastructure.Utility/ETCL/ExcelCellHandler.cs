/*
 * Collects the check results for one worksheet row and writes them onto two marker cells of that
 * row, one for errors and one for warnings. The constructor checks the indexes and looks up both
 * cells once. Callers then call Append for each result and finally RefreshCheckResultsIntoCell,
 * which colours the cells and fills a cell comment with one line per message. Each instance has
 * its own result list, and the ETL template creates one handler per sheet-and-row key.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 表示EXCEL中一个单元格内显示错误或警告信息的包装类
    /// </summary>
    public class ExcelCellHandler
    {
        /// <summary>
        /// Results for this row, kept in Append order, which is also the order of lines in the
        /// comment text. It is never null, because it is created here and only exposed through a
        /// get-only property.
        /// </summary>
        private List<CheckResult> _checkResults = new List<CheckResult>();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pWorksheet"><see cref="Worksheet"/>,当前工作表</param>
        /// <param name="pErrorInfoCellRowIndex">表示错误信息单元格的行索引</param>
        /// <param name="pErrorInfoCellColumnIndex">表示错误信息单元格的列索引</param>
        /// <param name="pWarningInfoCellRowIndex">表示警告信息单元格的行索引</param>
        /// <param name="pWarningInfoCellColumnIndex">表示警告信息单元格的列索引</param>
        public ExcelCellHandler(Worksheet pWorksheet, int pErrorInfoCellRowIndex, int pErrorInfoCellColumnIndex, int pWarningInfoCellRowIndex, int pWarningInfoCellColumnIndex)
        {
            // All arguments are checked before any cell is looked up, so a bad argument never
            // leaves a half-built handler and negative indexes never reach the Cells indexer.
            if (pWorksheet == null)
            {
                throw new ArgumentNullException("pWorksheet");
            }

            if (pErrorInfoCellRowIndex < 0)
            {
                throw new ArgumentOutOfRangeException("pErrorInfoCellRowIndex");
            }

            if (pErrorInfoCellColumnIndex < 0)
            {
                throw new ArgumentOutOfRangeException("pErrorInfoCellColumnIndex");
            }

            if (pWarningInfoCellRowIndex < 0)
            {
                throw new ArgumentOutOfRangeException("pWarningInfoCellRowIndex");
            }

            if (pWarningInfoCellColumnIndex < 0)
            {
                throw new ArgumentOutOfRangeException("pWarningInfoCellColumnIndex");
            }

            // Both cells are looked up once here. Later writes go through these references and
            // through the worksheet's Comments collection, keyed by each cell's Row and Column.
            CurrentWorksheet = pWorksheet;
            ErrorInfoCell = pWorksheet.Cells[pErrorInfoCellRowIndex, pErrorInfoCellColumnIndex];
            WarningInfoCell = pWorksheet.Cells[pWarningInfoCellRowIndex, pWarningInfoCellColumnIndex];
        }
        /// <summary>
        ///  取得当前工作表
        /// </summary>
        public Worksheet CurrentWorksheet { get; private set; }
        /// <summary>
        /// 取得显示错误信息的单元格
        /// </summary>
        public Cell ErrorInfoCell { get; private set; }
        /// <summary>
        /// 取得显示警告信息的单元格
        /// </summary>
        public Cell WarningInfoCell { get; private set; }
        /// <summary>
        /// 取得或此返回于此单元格关联的警告或错误信息
        /// </summary>
        protected List<CheckResult> CheckResults
        {
            get
            {
                return _checkResults;
            }
        }
        /// <summary>
        /// 将错误或警告信息添加到集合中
        /// </summary>
        /// <param name="pCheckResult">错误或警告信息</param>
        public void Append(CheckResult pCheckResult)
        {
            // Null results are dropped, so callers can pass checker output without filtering it
            // first.
            if (pCheckResult != null)
            {
                CheckResults.Add(pCheckResult);
            }
        }

        /// <summary>
        /// 将集合中的警告或错误信息取出并插入到相应的单元格中
        /// </summary>
        public void RefreshCheckResultsIntoCell()
        {
            // With no results nothing is written at all: neither cell gets a caption, a colour or
            // a comment.
            if (ErrorInfoCell != null
                && WarningInfoCell != null
                && CheckResults != null
                && CheckResults.Count > 0)
            {
                // Two separate scans decide which of the two cells to decorate, and each stops at
                // its first match. Info results alone set neither flag.
                bool isExistsError = false;
                bool isExistsWarning = false;
                foreach (CheckResult item in CheckResults)
                {
                    if (item.ServerityLevel == ServerityLevel.Error)
                    {
                        isExistsError = true;
                        break;
                    }
                }
                foreach (CheckResult item in CheckResults)
                {
                    if (item.ServerityLevel == ServerityLevel.Warning)
                    {
                        isExistsWarning = true;
                        break;
                    }
                }
                // The error cell gets a red fill, a white bold centred caption and a comment that
                // lists every Error result.
                if (isExistsError)
                {
                    this.ErrorInfoCell.PutValue("错误信息");
                    this.ErrorInfoCell.Style.ForegroundColor = Color.Red;
                    this.ErrorInfoCell.Style.Pattern = BackgroundType.Solid;
                    this.ErrorInfoCell.Style.Font.Color = Color.White;
                    this.ErrorInfoCell.Style.Font.IsBold = true;
                    this.ErrorInfoCell.Style.HorizontalAlignment = TextAlignmentType.Center;
                    Comment comment = null;
                    // An existing comment at the cell is reused, so a repeated refresh appends to
                    // its Note instead of creating a second comment. Add returns the index of the
                    // new comment, which is then used to fetch it.
                    if (this.CurrentWorksheet.Comments[this.ErrorInfoCell.Row, this.ErrorInfoCell.Column] == null)
                    {
                        comment = this.CurrentWorksheet.Comments[this.CurrentWorksheet.Comments.Add(this.ErrorInfoCell.Row, this.ErrorInfoCell.Column)];
                    }
                    else
                    {
                        comment = this.CurrentWorksheet.Comments[this.ErrorInfoCell.Row, this.ErrorInfoCell.Column];
                    }
                    foreach (CheckResult item in CheckResults)
                    {
                        if (item.ServerityLevel == ServerityLevel.Error)
                        {
                            // Each message becomes one line appended after any existing note text;
                            // for example, two errors A and B add "错误:A" and "错误:B" on separate
                            // lines.
                            comment.Note += string.Format("{0}:{1}{2}", "错误", item.Message, Environment.NewLine);
                        }
                    }
                    comment.WidthInch = 10.0;
                    // The height grows by 0.2 inch for every result in the list, not only for
                    // errors: with 2 errors and 3 warnings it grows by 1.0 inch.
                    comment.HeightInch += 0.2 * CheckResults.Count;
                }
                if (isExistsWarning)
                {
                    // The warning cell gets an amber fill and a black bold centred caption.
                    this.WarningInfoCell.PutValue("警告信息");
                    this.WarningInfoCell.Style.ForegroundColor = Color.FromArgb(255, 204, 0);
                    this.WarningInfoCell.Style.Pattern = BackgroundType.Solid;
                    this.WarningInfoCell.Style.Font.Color = Color.Black;
                    this.WarningInfoCell.Style.Font.IsBold = true;
                    this.WarningInfoCell.Style.HorizontalAlignment = TextAlignmentType.Center;
                    Comment comment = null;
                    if (this.CurrentWorksheet.Comments[this.WarningInfoCell.Row, this.WarningInfoCell.Column] == null)
                    {
                        comment = this.CurrentWorksheet.Comments[this.CurrentWorksheet.Comments.Add(this.WarningInfoCell.Row, this.WarningInfoCell.Column)];
                    }
                    else
                    {
                        comment = this.CurrentWorksheet.Comments[this.WarningInfoCell.Row, this.WarningInfoCell.Column];
                    }
                    foreach (CheckResult item in CheckResults)
                    {
                        if (item.ServerityLevel == ServerityLevel.Warning)
                        {
                            comment.Note += string.Format("{0}:{1}{2}", "警告", item.Message, Environment.NewLine);
                        }
                    }
                    // Info messages go into the warning comment after the warnings, and only when
                    // at least one Warning exists; a row that has only Info results gets no
                    // comment.
                    foreach (CheckResult item in CheckResults)
                    {
                        if (item.ServerityLevel == ServerityLevel.Info)
                        {
                            comment.Note += string.Format("{0}:{1}{2}", "信息", item.Message, Environment.NewLine);
                        }
                    }
                    comment.WidthInch = 10.0;
                    comment.HeightInch += 0.2 * CheckResults.Count;
                }
            }
        }

    }
}
