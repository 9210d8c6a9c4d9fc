// Stands in for the paid Aspose.Cells library: the workbook, opened and saved as .xlsx through ClosedXML.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// 表示一个 Excel 工作簿
    /// </summary>
    public class Workbook
    {
        private readonly XLWorkbook _xlWorkbook;

        /// <summary>
        /// 构造函数, 新建一个只有一个空工作表的工作簿
        /// </summary>
        public Workbook()
        {
            _xlWorkbook = new XLWorkbook();
            _xlWorkbook.AddWorksheet("Sheet1");
            this.Worksheets = new WorksheetCollection(this, _xlWorkbook);
            this.Styles = new StyleCollection();
        }

        /// <summary>
        /// 构造函数, 打开一个 .xlsx 文件
        /// </summary>
        /// <param name="pFileName">文件路径</param>
        public Workbook(string pFileName)
        {
            _xlWorkbook = new XLWorkbook(pFileName);
            this.Worksheets = new WorksheetCollection(this, _xlWorkbook);
            this.Styles = new StyleCollection();
        }

        /// <summary>
        /// 取得工作簿中的工作表
        /// </summary>
        public WorksheetCollection Worksheets { get; private set; }

        /// <summary>
        /// 取得工作簿中的样式
        /// </summary>
        public StyleCollection Styles { get; private set; }

        /// <summary>
        /// 将工作簿保存为 .xlsx 文件
        /// </summary>
        /// <param name="pFileName">文件路径</param>
        public void Save(string pFileName)
        {
            _xlWorkbook.SaveAs(pFileName);
        }
    }

    /// <summary>
    /// 表示工作簿中的工作表集合
    /// </summary>
    public class WorksheetCollection
    {
        private readonly List<Worksheet> _worksheets = new List<Worksheet>();

        internal WorksheetCollection(Workbook pWorkbook, XLWorkbook pXLWorkbook)
        {
            foreach (IXLWorksheet item in pXLWorkbook.Worksheets)
            {
                _worksheets.Add(new Worksheet(pWorkbook, item));
            }
        }

        /// <summary>
        /// 取得工作表的个数
        /// </summary>
        public int Count
        {
            get
            {
                return _worksheets.Count;
            }
        }

        /// <summary>
        /// 取得指定索引(base 0)的工作表
        /// </summary>
        public Worksheet this[int pIndex]
        {
            get
            {
                return _worksheets[pIndex];
            }
        }
    }

    /// <summary>
    /// 表示工作簿中的样式集合
    /// </summary>
    public class StyleCollection
    {
        private readonly List<Style> _styles = new List<Style>();

        /// <summary>
        /// 新建一个样式
        /// </summary>
        /// <returns>新样式的索引</returns>
        public int Add()
        {
            _styles.Add(new Style(null));
            return _styles.Count - 1;
        }

        /// <summary>
        /// 取得指定索引的样式
        /// </summary>
        public Style this[int pIndex]
        {
            get
            {
                return _styles[pIndex];
            }
        }
    }
}
