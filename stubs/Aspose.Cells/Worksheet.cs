// Stands in for the paid Aspose.Cells library: a worksheet, worked through ClosedXML.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// 表示一个工作表
    /// </summary>
    public class Worksheet
    {
        private readonly IXLWorksheet _xlWorksheet;

        internal Worksheet(Workbook pWorkbook, IXLWorksheet pXLWorksheet)
        {
            _xlWorksheet = pXLWorksheet;
            this.Workbook = pWorkbook;
            this.Cells = new Cells(pXLWorksheet);
            this.Comments = new CommentCollection(pXLWorksheet);
        }

        /// <summary>
        /// 取得工作表的名称
        /// </summary>
        public string Name
        {
            get
            {
                return _xlWorksheet.Name;
            }
        }

        /// <summary>
        /// 取得工作表的单元格
        /// </summary>
        public Cells Cells { get; private set; }

        /// <summary>
        /// 取得工作表的批注
        /// </summary>
        public CommentCollection Comments { get; private set; }

        /// <summary>
        /// 取得工作表所在的工作簿
        /// </summary>
        public Workbook Workbook { get; private set; }

        /// <summary>
        /// 删除工作表中所有的批注
        /// </summary>
        public void ClearComments()
        {
            _xlWorksheet.Clear(XLClearOptions.Comments);
        }
    }
}
