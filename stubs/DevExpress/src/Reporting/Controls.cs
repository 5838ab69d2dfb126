// Stands in for DevExpress: the report controls of DevExpress.XtraReports.UI (labels, tables, rows,
// cells, picture boxes, page info, lines, rich text, styles) with the properties the report code
// sets, the events it handles and FindControl.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public delegate void PrintOnPageEventHandler(object sender, PrintOnPageEventArgs e);

    public class PrintOnPageEventArgs : EventArgs
    {
        public PrintOnPageEventArgs(int pageIndex, int pageCount)
        {
            PageIndex = pageIndex;
            PageCount = pageCount;
        }

        public int PageIndex { get; }

        public int PageCount { get; }
    }

    public enum LineDirection
    {
        Horizontal,
        Vertical,
        Slant,
        BackSlant
    }

    /// <summary>
    /// Which of a control's own appearance settings win over its style; kept as set.
    /// </summary>
    public class StylePriority
    {
        public bool UseFont { get; set; } = true;

        public bool UseBorders { get; set; } = true;

        public bool UseTextAlignment { get; set; } = true;

        public bool UseBorderColor { get; set; } = true;

        public bool UseBackColor { get; set; } = true;

        public bool UsePadding { get; set; } = true;

        public bool UseForeColor { get; set; } = true;
    }

    /// <summary>
    /// A list of report controls that sets each added control's Parent.
    /// </summary>
    public class XRCollection<T> : Collection<T> where T : XRControl
    {
        private readonly XRControl _owner;

        internal XRCollection(XRControl owner)
        {
            _owner = owner;
        }

        public void AddRange(T[] items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            item.Parent = _owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    public class XRControlCollection : XRCollection<XRControl>
    {
        internal XRControlCollection(XRControl owner)
            : base(owner)
        {
        }
    }

    public class XRTableRowCollection : XRCollection<XRTableRow>
    {
        internal XRTableRowCollection(XRControl owner)
            : base(owner)
        {
        }
    }

    public class XRTableCellCollection : XRCollection<XRTableCell>
    {
        internal XRTableCellCollection(XRControl owner)
            : base(owner)
        {
        }
    }

    /// <summary>
    /// The base of every report element (bands and the report itself included). Text may hold
    /// "[field]" or "[field!format]" placeholders that are filled from the current data row when
    /// the control prints.
    /// </summary>
    public class XRControl : Component, ISupportInitialize
    {
        private static readonly Regex FieldPattern = new Regex(@"\[([^\[\]]+)\]");
        private static readonly DXFont DefaultFont = new DXFont("Arial", 9.75f);

        private DXFont _font;

        public XRControl()
        {
            Controls = new XRControlCollection(this);
        }

        public event CancelEventHandler BeforePrint;

        public event PrintOnPageEventHandler PrintOnPage;

        public string Name { get; set; }

        public string Text { get; set; } = string.Empty;

        public string TextFormatString { get; set; }

        public bool Visible { get; set; } = true;

        public XRControl Parent { get; internal set; }

        public XRControlCollection Controls { get; }

        /// <summary>
        /// The font set on this control, else its parent's, else Arial 9.75.
        /// </summary>
        public DXFont Font
        {
            get { return _font ?? Parent?.Font ?? DefaultFont; }
            set { _font = value; }
        }

        public Color BackColor { get; set; } = Color.Empty;

        public Color ForeColor { get; set; } = Color.Empty;

        public Color BorderColor { get; set; } = Color.Empty;

        public BorderSide Borders { get; set; }

        public float BorderWidth { get; set; } = 1f;

        public PaddingInfo Padding { get; set; }

        public TextAlignment TextAlignment { get; set; } = TextAlignment.TopLeft;

        public PointFloat LocationFloat { get; set; }

        public SizeF SizeF { get; set; } = new SizeF(100f, 23f);

        public float HeightF
        {
            get { return SizeF.Height; }
            set { SizeF = new SizeF(SizeF.Width, value); }
        }

        public bool CanGrow { get; set; } = true;

        public bool CanShrink { get; set; }

        public bool Multiline { get; set; }

        public float Angle { get; set; }

        public string OddStyleName { get; set; }

        public StylePriority StylePriority { get; } = new StylePriority();

        /// <summary>
        /// Searches this control's descendants (bands, controls, table rows and cells) for the
        /// first one with the given name.
        /// </summary>
        public XRControl FindControl(string name, bool ignoreCase)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (var child in Children)
            {
                if (string.Equals(child.Name, name, comparison))
                {
                    return child;
                }

                var found = child.FindControl(name, ignoreCase);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// The direct children, in the order they were added.
        /// </summary>
        internal virtual IEnumerable<XRControl> Children => Controls;

        /// <summary>
        /// Whether the control prints text of its own (containers print only through children).
        /// </summary>
        internal virtual bool PrintsText => true;

        internal bool HasFields => !string.IsNullOrEmpty(Text) && FieldPattern.IsMatch(Text);

        /// <summary>
        /// Set while the control prints a text bound from its "[field]" template (already
        /// formatted).
        /// </summary>
        internal bool Bound { get; set; }

        internal bool RaiseBeforePrint()
        {
            var args = new CancelEventArgs();
            BeforePrint?.Invoke(this, args);
            return !args.Cancel;
        }

        internal void RaisePrintOnPage(int pageIndex, int pageCount)
        {
            PrintOnPage?.Invoke(this, new PrintOnPageEventArgs(pageIndex, pageCount));
        }

        /// <summary>
        /// Replaces each "[field]" of the text with the field's value in the given row. A text
        /// that is one placeholder alone is formatted with TextFormatString when there is one.
        /// </summary>
        internal string BindText(Func<string, object> getValue)
        {
            var whole = FieldPattern.Match(Text);
            if (whole.Success && whole.Length == Text.Length && !string.IsNullOrEmpty(TextFormatString))
            {
                var token = whole.Groups[1].Value;
                var bang = token.IndexOf('!');
                return ApplyFormat(TextFormatString, getValue(bang < 0 ? token : token.Substring(0, bang)));
            }

            return FieldPattern.Replace(Text, m =>
            {
                var token = m.Groups[1].Value;
                var bang = token.IndexOf('!');
                if (bang < 0)
                {
                    return ValueToText(getValue(token));
                }

                return ApplyFormat("{0:" + token.Substring(bang + 1) + "}", getValue(token.Substring(0, bang)));
            });
        }

        /// <summary>
        /// The text this control prints once its fields are bound.
        /// </summary>
        internal virtual string PrintedText()
        {
            return Bound || string.IsNullOrEmpty(TextFormatString) ? Text : ApplyFormat(TextFormatString, Text);
        }

        internal static string ApplyFormat(string format, object value)
        {
            try
            {
                return string.Format(format, value is DBNull ? null : value);
            }
            catch (FormatException)
            {
                return ValueToText(value);
            }
        }

        internal static string ValueToText(object value)
        {
            return value == null || value is DBNull ? string.Empty : Convert.ToString(value);
        }
    }

    public class XRLabel : XRControl
    {
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; } = 1d;

        /// <summary>
        /// The row that holds this cell.
        /// </summary>
        public XRTableRow Row => Parent as XRTableRow;
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection(this);
        }

        public XRTableCellCollection Cells { get; }

        public double Weight { get; set; } = 1d;

        /// <summary>
        /// The position of this row in its table.
        /// </summary>
        public int Index => Parent is XRTable table ? table.Rows.IndexOf(this) : -1;

        internal override IEnumerable<XRControl> Children => Cells;

        internal override bool PrintsText => false;
    }

    public class XRTable : XRControl
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection(this);
        }

        public XRTableRowCollection Rows { get; }

        internal override IEnumerable<XRControl> Children => Rows;

        internal override bool PrintsText => false;
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }

        public DevExpress.XtraPrinting.Drawing.ImageSource ImageSource { get; set; }

        public ImageSizeMode Sizing { get; set; }

        internal override bool PrintsText => false;
    }

    public class XRLine : XRControl
    {
        public LineDirection LineDirection { get; set; }

        public DXDashStyle LineStyle { get; set; }

        public float LineWidth { get; set; } = 1f;

        internal override bool PrintsText => false;
    }

    /// <summary>
    /// Prints the page number, "page of pages" or the current date and time. Format (older
    /// reports) wins over TextFormatString.
    /// </summary>
    public class XRPageInfo : XRControl
    {
        public string Format { get; set; }

        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;

        internal override string PrintedText()
        {
            var format = !string.IsNullOrEmpty(Format) ? Format : TextFormatString;
            switch (PageInfo)
            {
                case PageInfo.DateTime:
                    return ApplyFormat(string.IsNullOrEmpty(format) ? "{0}" : format, DateTime.Now);
                case PageInfo.Number:
                    return ApplyFormat(string.IsNullOrEmpty(format) ? "{0}" : format, PrintedLine.PageNumberMark.ToString());
                case PageInfo.NumberOfTotal:
                    var text = PrintedLine.PageNumberMark.ToString();
                    var count = PrintedLine.PageCountMark.ToString();
                    try
                    {
                        return string.Format(string.IsNullOrEmpty(format) ? "{0} / {1}" : format, text, count);
                    }
                    catch (FormatException)
                    {
                        return text + " / " + count;
                    }
                default:
                    return string.Empty;
            }
        }
    }

    /// <summary>
    /// Rich text given as HTML (or RTF, which prints nothing); prints the HTML's text.
    /// </summary>
    public class XRRichText : XRControl
    {
        public string Html { get; set; }

        public string SerializableRtfString { get; set; }

        internal override string PrintedText()
        {
            if (string.IsNullOrEmpty(Html))
            {
                return string.Empty;
            }

            var text = Regex.Replace(Html, @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", string.Empty);
            return System.Net.WebUtility.HtmlDecode(text);
        }
    }

    public class XRControlStyle
    {
        public string Name { get; set; }

        public Color BackColor { get; set; } = Color.Empty;

        public Color ForeColor { get; set; } = Color.Empty;

        public Color BorderColor { get; set; } = Color.Empty;

        public float BorderWidth { get; set; }

        public BorderSide Borders { get; set; }

        public DXFont Font { get; set; }

        public PaddingInfo Padding { get; set; }
    }

    public class XRControlStyleSheet : Collection<XRControlStyle>
    {
        public void AddRange(XRControlStyle[] styles)
        {
            foreach (var style in styles)
            {
                Add(style);
            }
        }
    }
}
