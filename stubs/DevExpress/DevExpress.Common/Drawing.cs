// Stand-in for DevExpress.Drawing and DevExpress.Drawing.Printing (DevExpress Drawing library): fonts,
// margins, dash styles and paper kinds as the reports' designer code writes them.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Drawing
{
    [Flags]
    public enum DXFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }

    public enum DXGraphicsUnit
    {
        World,
        Display,
        Pixel,
        Point,
        Inch,
        Document,
        Millimeter
    }

    public enum DXDashStyle
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot,
        Custom
    }

    public class DXFontAdditionalProperty
    {
        public DXFontAdditionalProperty(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }
        public object Value { get; }
    }

    public class DXFont
    {
        public DXFont(string name, float size)
            : this(name, size, DXFontStyle.Regular, DXGraphicsUnit.Point)
        {
        }

        public DXFont(string name, float size, DXFontStyle style)
            : this(name, size, style, DXGraphicsUnit.Point)
        {
        }

        public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit)
            : this(name, size, style, unit, null)
        {
        }

        public DXFont(string name, float size, DXFontStyle style, DXGraphicsUnit unit, DXFontAdditionalProperty[] additionalProperties)
        {
            Name = name;
            Size = size;
            Style = style;
            Unit = unit;
            AdditionalProperties = additionalProperties ?? new DXFontAdditionalProperty[0];
        }

        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }
        public DXGraphicsUnit Unit { get; }
        public IList<DXFontAdditionalProperty> AdditionalProperties { get; }

        public bool Bold => (Style & DXFontStyle.Bold) != 0;
        public bool Italic => (Style & DXFontStyle.Italic) != 0;
        public bool Underline => (Style & DXFontStyle.Underline) != 0;
        public bool Strikeout => (Style & DXFontStyle.Strikeout) != 0;

        /// <summary>Size in points, whatever unit the font was given in.</summary>
        public float SizeInPoints
        {
            get
            {
                switch (Unit)
                {
                    case DXGraphicsUnit.Pixel:
                    case DXGraphicsUnit.Display:
                        return Size * 72f / 96f;
                    case DXGraphicsUnit.Inch:
                        return Size * 72f;
                    case DXGraphicsUnit.Document:
                        return Size * 72f / 300f;
                    case DXGraphicsUnit.Millimeter:
                        return Size * 72f / 25.4f;
                    default:
                        return Size;
                }
            }
        }

        public static implicit operator DXFont(Font font)
        {
            return font == null ? null : new DXFont(font.Name, font.SizeInPoints, (DXFontStyle)(int)font.Style);
        }
    }

    public class DXMargins
    {
        public DXMargins()
        {
        }

        public DXMargins(float left, float right, float top, float bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }

        public static implicit operator DXMargins(System.Drawing.Printing.Margins margins)
        {
            return margins == null ? null : new DXMargins(margins.Left, margins.Right, margins.Top, margins.Bottom);
        }
    }

    /// <summary>Font files added for the reports; they are kept by path.</summary>
    public class DXFontRepository
    {
        private readonly List<string> _files = new List<string>();

        public static DXFontRepository Instance { get; } = new DXFontRepository();

        public IReadOnlyList<string> Files => _files;

        public void AddFont(string path)
        {
            lock (_files)
            {
                if (!_files.Contains(path))
                    _files.Add(path);
            }
        }
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind
    {
        Custom = 0,
        Letter = 1,
        Legal = 5,
        A3 = 8,
        A4 = 9,
        A5 = 11
    }
}
