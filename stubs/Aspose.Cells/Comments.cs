// Stands in for the paid Aspose.Cells library: cell comments, worked through ClosedXML (indexes base 0).
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// 表示工作表中的批注集合
    /// </summary>
    public class CommentCollection
    {
        private readonly IXLWorksheet _xlWorksheet;

        internal CommentCollection(IXLWorksheet pXLWorksheet)
        {
            _xlWorksheet = pXLWorksheet;
        }

        /// <summary>
        /// 取得指定单元格的批注,没有则为null
        /// </summary>
        public Comment this[int pRow, int pColumn]
        {
            get
            {
                IXLCell cell = _xlWorksheet.Cell(pRow + 1, pColumn + 1);
                return cell.HasComment ? new Comment(cell.GetComment()) : null;
            }
        }

        /// <summary>
        /// 取得指定索引的批注
        /// </summary>
        public Comment this[int pIndex]
        {
            get
            {
                return new Comment(CommentedCells()[pIndex].GetComment());
            }
        }

        /// <summary>
        /// 在指定单元格上添加一个空批注
        /// </summary>
        /// <returns>批注的索引</returns>
        public int Add(int pRow, int pColumn)
        {
            _xlWorksheet.Cell(pRow + 1, pColumn + 1).CreateComment();
            return CommentedCells().FindIndex(c => c.Address.RowNumber == pRow + 1 && c.Address.ColumnNumber == pColumn + 1);
        }

        private List<IXLCell> CommentedCells()
        {
            return _xlWorksheet.CellsUsed(XLCellsUsedOptions.Comments).Where(c => c.HasComment).ToList();
        }
    }

    /// <summary>
    /// 表示一个批注
    /// </summary>
    public class Comment
    {
        //ClosedXML中批注的宽度以字符为单位(7.5磅),高度以磅为单位
        private const double PointsPerInch = 72.0;
        private const double PointsPerWidthUnit = 7.5;
        private readonly IXLComment _xlComment;

        internal Comment(IXLComment pXLComment)
        {
            _xlComment = pXLComment;
        }

        /// <summary>
        /// 取得或替换批注的文本
        /// </summary>
        public string Note
        {
            get
            {
                return _xlComment.Text;
            }
            set
            {
                _xlComment.ClearText();
                _xlComment.AddText(value);
            }
        }

        /// <summary>
        /// 设置批注框的宽度(英寸)
        /// </summary>
        public double WidthInch
        {
            // This property is write-only here, while Aspose.Cells' WidthInch can also be read.
            // One inch is stored as 72 / 7.5 = 9.6 ClosedXML width units.
            set
            {
                _xlComment.Style.Size.Width = value * PointsPerInch / PointsPerWidthUnit;
            }
        }

        /// <summary>
        /// 取得或设置批注框的高度(英寸)
        /// </summary>
        public double HeightInch
        {
            get
            {
                return _xlComment.Style.Size.Height / PointsPerInch;
            }
            set
            {
                _xlComment.Style.Size.Height = value * PointsPerInch;
            }
        }
    }
}
