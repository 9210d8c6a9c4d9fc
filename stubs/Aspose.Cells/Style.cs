// Stands in for the paid Aspose.Cells library: cell and column styles, worked through ClosedXML.
using System;
using System.Collections.Generic;
using System.Drawing;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    /// <summary>
    /// 表示单元格或列的样式;属于单元格或列的样式即时生效,工作簿中新建的样式由<see cref="Cell.SetStyle"/>复制
    /// </summary>
    public class Style
    {
        private readonly IXLStyle _xlStyle;
        private readonly List<Action<IXLStyle>> _changes = new List<Action<IXLStyle>>();

        internal Style(IXLStyle pXLStyle)
        {
            _xlStyle = pXLStyle;
            this.Font = new Font(this);
        }

        /// <summary>
        /// 设置填充的前景色
        /// </summary>
        public Color ForegroundColor
        {
            // The colour, pattern, alignment and font properties of this stub are set-only, unlike
            // Aspose.Cells, where each of them can also be read back.
            set
            {
                Change(s => s.Fill.BackgroundColor = ToXLColor(value));
            }
        }

        /// <summary>
        /// 设置填充的背景色
        /// </summary>
        public Color BackgroundColor
        {
            set
            {
                Change(s => s.Fill.PatternColor = ToXLColor(value));
            }
        }

        /// <summary>
        /// 设置填充的图案
        /// </summary>
        public BackgroundType Pattern
        {
            set
            {
                Change(s => s.Fill.PatternType = (XLFillPatternValues)value);
            }
        }

        /// <summary>
        /// 设置水平对齐方式
        /// </summary>
        public TextAlignmentType HorizontalAlignment
        {
            set
            {
                Change(s => s.Alignment.Horizontal = (XLAlignmentHorizontalValues)value);
            }
        }

        /// <summary>
        /// 取得字体
        /// </summary>
        public Font Font { get; private set; }

        internal void Change(Action<IXLStyle> pChange)
        {
            if (_xlStyle != null)
            {
                pChange(_xlStyle);
            }
            else
            {
                _changes.Add(pChange);
            }
        }

        internal void ApplyTo(IXLStyle pXLStyle)
        {
            foreach (Action<IXLStyle> change in _changes)
            {
                change(pXLStyle);
            }
        }

        private static XLColor ToXLColor(Color pColor)
        {
            //透明即无填充色
            return pColor.A == 0 ? XLColor.NoColor : XLColor.FromColor(pColor);
        }
    }

    /// <summary>
    /// 表示样式中的字体
    /// </summary>
    public class Font
    {
        private readonly Style _style;

        internal Font(Style pStyle)
        {
            _style = pStyle;
        }

        /// <summary>
        /// 设置字体颜色
        /// </summary>
        public Color Color
        {
            set
            {
                _style.Change(s => s.Font.FontColor = XLColor.FromColor(value));
            }
        }

        /// <summary>
        /// 设置是否加粗
        /// </summary>
        public bool IsBold
        {
            set
            {
                _style.Change(s => s.Font.Bold = value);
            }
        }
    }

    /// <summary>
    /// 填充图案
    /// </summary>
    public enum BackgroundType
    {
        /// <summary>
        /// 实心填充
        /// </summary>
        Solid = (int)XLFillPatternValues.Solid,
    }

    /// <summary>
    /// 文本对齐方式
    /// </summary>
    public enum TextAlignmentType
    {
        /// <summary>
        /// 居中
        /// </summary>
        Center = (int)XLAlignmentHorizontalValues.Center,
    }
}
