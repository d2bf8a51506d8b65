// Stand-in for the report controls of DevExpress.XtraReports.UI (DevExpress XtraReports): the object
// model the report classes' designer code builds (controls, tables, styles, summaries, bindings).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI
{
    public enum LineDirection
    {
        Horizontal,
        Vertical,
        Slant,
        BackSlant
    }

    public enum SummaryRunning
    {
        None,
        Group,
        Page,
        Report
    }

    public enum SummaryFunc
    {
        Sum,
        Avg,
        Min,
        Max,
        Count
    }

    public enum MultiColumnMode
    {
        None,
        UseColumnCount,
        UseColumnWidth
    }

    public enum XRColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    public enum PageBreak
    {
        None,
        BeforeBand,
        AfterBand,
        BeforeBandExceptFirstEntry,
        AfterBandExceptLastEntry
    }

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

    /// <summary>Which of a control's own values win over its style's.</summary>
    public class StylePriority
    {
        public bool UseFont { get; set; } = true;
        public bool UseBorderColor { get; set; } = true;
        public bool UseBorders { get; set; } = true;
        public bool UseBorderWidth { get; set; } = true;
        public bool UseBackColor { get; set; } = true;
        public bool UseForeColor { get; set; } = true;
        public bool UsePadding { get; set; } = true;
        public bool UseTextAlignment { get; set; } = true;
    }

    public class XRControlCollection : Collection<XRControl>
    {
        private readonly XRControl _owner;

        public XRControlCollection(XRControl owner)
        {
            _owner = owner;
        }

        public XRControl this[string name] => this.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));

        public void AddRange(XRControl[] controls)
        {
            foreach (XRControl control in controls)
                Add(control);
        }

        protected override void InsertItem(int index, XRControl item)
        {
            item.Parent = _owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, XRControl item)
        {
            item.Parent = _owner;
            base.SetItem(index, item);
        }
    }

    public class XRControl : Component
    {
        private SizeF _size = new SizeF(100f, 23f);

        public XRControl()
        {
            Controls = new XRControlCollection(this);
            ExpressionBindings = new ExpressionBindingCollection();
        }

        public string Name { get; set; }
        public virtual string Text { get; set; } = string.Empty;
        public DXDashStyle BorderDashStyle { get; set; }

        // Looks not set on a control come from its parent, as in the designer.
        private DXFont _font;
        private Color? _backColor;
        private Color? _foreColor;
        private Color? _borderColor;
        private float? _borderWidth;
        private BorderSide? _borders;
        private PaddingInfo? _padding;
        private TextAlignment? _textAlignment;

        /// <summary>
        /// These getters never consult StyleName, OddStyleName, EvenStyleName or StylePriority. An
        /// unset look comes from the parent chain or a fixed default. In DevExpress, a control's
        /// style also supplies looks it does not set itself.
        /// </summary>
        public DXFont Font
        {
            get { return _font ?? Parent?.Font ?? DefaultFont; }
            set { _font = value; }
        }

        public Color BackColor
        {
            get { return _backColor ?? Parent?.BackColor ?? Color.Empty; }
            set { _backColor = value; }
        }

        public Color ForeColor
        {
            get { return _foreColor ?? Parent?.ForeColor ?? Color.Black; }
            set { _foreColor = value; }
        }

        public Color BorderColor
        {
            get { return _borderColor ?? Parent?.BorderColor ?? Color.Black; }
            set { _borderColor = value; }
        }

        public float BorderWidth
        {
            get { return _borderWidth ?? Parent?.BorderWidth ?? 1f; }
            set { _borderWidth = value; }
        }

        public BorderSide Borders
        {
            get { return _borders ?? Parent?.Borders ?? BorderSide.None; }
            set { _borders = value; }
        }

        public PaddingInfo Padding
        {
            get { return _padding ?? Parent?.Padding ?? PaddingInfo.Empty; }
            set { _padding = value; }
        }

        public TextAlignment TextAlignment
        {
            get { return _textAlignment ?? Parent?.TextAlignment ?? TextAlignment.TopLeft; }
            set { _textAlignment = value; }
        }

        internal static readonly DXFont DefaultFont = new DXFont("Arial", 9.75f);
        public PointFloat LocationFloat { get; set; }
        /// <summary>
        /// Weight is only stored in this stub and has no effect on any size. In DevExpress, a table
        /// cell's weight sets its share of the row width.
        /// </summary>
        public double Weight { get; set; } = 1d;
        public float Angle { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool Multiline { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool Visible { get; set; } = true;
        public string TextFormatString { get; set; }
        public string StyleName { get; set; }
        public string OddStyleName { get; set; }
        public string EvenStyleName { get; set; }
        public object Tag { get; set; }
        public StylePriority StylePriority { get; } = new StylePriority();
        public XRControlCollection Controls { get; }
        public ExpressionBindingCollection ExpressionBindings { get; }
        public XRControl Parent { get; internal set; }

        /// <summary>The value an expression binding last put in Text, while the report prints.</summary>
        internal object BoundValue { get; set; }

        public PointF LocationF
        {
            get { return LocationFloat.ToPointF(); }
            set { LocationFloat = new PointFloat(value.X, value.Y); }
        }

        public virtual SizeF SizeF
        {
            get { return _size; }
            set { _size = value; }
        }

        public virtual float HeightF
        {
            get { return SizeF.Height; }
            set { SizeF = new SizeF(SizeF.Width, value); }
        }

        public virtual float WidthF
        {
            get { return SizeF.Width; }
            set { SizeF = new SizeF(value, SizeF.Height); }
        }

        /// <summary>The band that holds this control.</summary>
        public Band Band
        {
            get
            {
                XRControl control = this;
                while (control != null && !(control is Band))
                    control = control.Parent;
                return (Band)control;
            }
        }

        /// <summary>The nearest report: the report itself or the detail report band the control is in.</summary>
        public XtraReportBase Report
        {
            get
            {
                XRControl control = this;
                while (control != null && !(control is XtraReportBase))
                    control = control.Parent;
                return (XtraReportBase)control;
            }
        }

        public XtraReport RootReport
        {
            get
            {
                XRControl control = this;
                while (control.Parent != null)
                    control = control.Parent;
                return control as XtraReport;
            }
        }

        public event CancelEventHandler BeforePrint;
        public event PrintOnPageEventHandler PrintOnPage;

        public XRControl FindControl(string name, bool ignoreCase)
        {
            StringComparison comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            foreach (XRControl child in ChildControls())
            {
                if (string.Equals(child.Name, name, comparison))
                    return child;
                XRControl found = child.FindControl(name, ignoreCase);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The controls under this one: its Controls, and a report's bands.</summary>
        internal virtual IEnumerable<XRControl> ChildControls()
        {
            return Controls;
        }

        protected internal virtual void OnBeforePrint(CancelEventArgs e)
        {
            BeforePrint?.Invoke(this, e);
        }

        protected internal virtual void OnPrintOnPage(PrintOnPageEventArgs e)
        {
            PrintOnPage?.Invoke(this, e);
        }
    }

    public class XRLabel : XRControl
    {
        public XRSummary Summary { get; set; }
    }

    public class XRTableCell : XRLabel
    {
        public XRTableRow Row => Parent as XRTableRow;
    }

    public class XRPageInfo : XRLabel
    {
        public PageInfo PageInfo { get; set; } = PageInfo.NumberOfTotal;
        public string Format { get; set; }
        public int StartPageNumber { get; set; } = 1;
    }

    public class XRRichText : XRControl
    {
        public string Html { get; set; }
        public string Rtf { get; set; }
    }

    public class XRPanel : XRControl
    {
    }

    public class XRPageBreak : XRControl
    {
    }

    public class XRLine : XRControl
    {
        public DXDashStyle LineStyle { get; set; }
        public float LineWidth { get; set; } = 1f;
        public LineDirection LineDirection { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSource ImageSource { get; set; }
        public ImageSizeMode Sizing { get; set; }
        public string ImageUrl { get; set; }
    }

    public class XRTableRowCollection : IEnumerable<XRTableRow>
    {
        private readonly XRTable _table;

        internal XRTableRowCollection(XRTable table)
        {
            _table = table;
        }

        public int Count => _table.Controls.Count;
        public XRTableRow this[int index] => (XRTableRow)_table.Controls[index];
        public XRTableRow LastRow => Count > 0 ? this[Count - 1] : null;

        public void Add(XRTableRow row)
        {
            _table.Controls.Add(row);
        }

        public void AddRange(XRTableRow[] rows)
        {
            foreach (XRTableRow row in rows)
                Add(row);
        }

        public void Insert(int index, XRTableRow row)
        {
            _table.Controls.Insert(index, row);
        }

        public void Remove(XRTableRow row)
        {
            _table.Controls.Remove(row);
        }

        public void Clear()
        {
            _table.Controls.Clear();
        }

        public IEnumerator<XRTableRow> GetEnumerator()
        {
            return _table.Controls.OfType<XRTableRow>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class XRTableCellCollection : IEnumerable<XRTableCell>
    {
        private readonly XRTableRow _row;

        internal XRTableCellCollection(XRTableRow row)
        {
            _row = row;
        }

        public int Count => _row.Controls.Count;
        public XRTableCell this[int index] => (XRTableCell)_row.Controls[index];

        public void Add(XRTableCell cell)
        {
            _row.Controls.Add(cell);
        }

        public void AddRange(XRTableCell[] cells)
        {
            foreach (XRTableCell cell in cells)
                Add(cell);
        }

        public void Insert(int index, XRTableCell cell)
        {
            _row.Controls.Insert(index, cell);
        }

        public void Remove(XRTableCell cell)
        {
            _row.Controls.Remove(cell);
        }

        public void Clear()
        {
            _row.Controls.Clear();
        }

        public IEnumerator<XRTableCell> GetEnumerator()
        {
            return _row.Controls.OfType<XRTableCell>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class XRTableRow : XRControl
    {
        public XRTableRow()
        {
            Cells = new XRTableCellCollection(this);
        }

        public XRTableCellCollection Cells { get; }
        public XRTable Table => Parent as XRTable;
        public int Index => Table == null ? -1 : Table.Controls.IndexOf(this);
    }

    public class XRTable : XRControl, ISupportInitialize
    {
        public XRTable()
        {
            Rows = new XRTableRowCollection(this);
        }

        public XRTableRowCollection Rows { get; }

        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. In DevExpress they pause the table's
        /// layout updates and then recalculate the layout.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>A named set of looks that controls take through StyleName, OddStyleName and EvenStyleName.</summary>
    public class XRControlStyle
    {
        public string Name { get; set; }
        public DXFont Font { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public PaddingInfo Padding { get; set; }
        public TextAlignment TextAlignment { get; set; }
    }

    public class XRControlStyleSheet : Collection<XRControlStyle>
    {
        public XRControlStyle this[string name] => this.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));

        public void AddRange(XRControlStyle[] styles)
        {
            foreach (XRControlStyle style in styles)
                Add(style);
        }
    }

    public class XRWatermark : Watermark
    {
    }

    public class XRWatermarkCollection : Collection<Watermark>
    {
        public void AddRange(Watermark[] watermarks)
        {
            foreach (Watermark watermark in watermarks)
                Add(watermark);
        }
    }

    public class XRSummary
    {
        public XRSummary()
        {
        }

        public XRSummary(SummaryRunning running, SummaryFunc func, string formatString)
        {
            Running = running;
            Func = func;
            FormatString = formatString;
        }

        public SummaryRunning Running { get; set; }
        public SummaryFunc Func { get; set; }
        public string FormatString { get; set; }
        public bool IgnoreNullValues { get; set; }
    }

    /// <summary>Sets a control property from an expression when the event (BeforePrint) is raised.</summary>
    public class ExpressionBinding : DevExpress.XtraReports.Expressions.BasicExpressionBinding
    {
        public ExpressionBinding()
        {
        }

        public ExpressionBinding(string propertyName, string expression)
            : this("BeforePrint", propertyName, expression)
        {
        }

        public ExpressionBinding(string eventName, string propertyName, string expression)
            : base(propertyName, expression)
        {
            EventName = eventName;
        }

        public string EventName { get; set; } = "BeforePrint";
    }

    public class ExpressionBindingCollection : Collection<ExpressionBinding>
    {
        public void AddRange(ExpressionBinding[] bindings)
        {
            foreach (ExpressionBinding binding in bindings)
                Add(binding);
        }
    }
}

namespace DevExpress.XtraReports.Expressions
{
    public class BasicExpressionBinding
    {
        public BasicExpressionBinding()
        {
        }

        public BasicExpressionBinding(string propertyName, string expression)
        {
            PropertyName = propertyName;
            Expression = expression;
        }

        public string PropertyName { get; set; }
        public string Expression { get; set; }
    }
}
