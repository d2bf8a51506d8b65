// Stand-in for DevExpress.Utils.AppearanceObject, ImageCollection, DXMouseEventArgs and the drawing
// arguments of custom-draw events (DevExpress WinForms). Appearances are kept as set; the grid's
// RowCellStyle and header drawing pass theirs to the DataGridView.
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();

        public Font GetFont() => Font ?? System.Windows.Forms.Control.DefaultFont;

        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            BackColor = source.BackColor;
            ForeColor = source.ForeColor;
            BorderColor = source.BorderColor;
            Font = source.Font;
            TextOptions.HAlignment = source.TextOptions.HAlignment;
        }

        public object Clone()
        {
            var copy = new AppearanceObject();
            copy.Assign(this);
            return copy;
        }

        /// <summary>Fills the bounds with the back colour.</summary>
        public void DrawBackground(Drawing.GraphicsCache cache, Rectangle bounds)
        {
            if (BackColor.IsEmpty) return;
            using (var brush = new SolidBrush(BackColor))
                cache.Graphics.FillRectangle(brush, bounds);
        }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Stand-in for DevExpress.Utils.ImageCollection: a named list of images.</summary>
    public class ImageCollection : System.ComponentModel.Component
    {
        public ImageCollection() { }
        public ImageCollection(System.ComponentModel.IContainer container) { container?.Add(this); }

        public System.Windows.Forms.ImageList.ImageCollection Images => List.Images;
        public Size ImageSize { get => List.ImageSize; set => List.ImageSize = value; }

        /// <summary>The WinForms image list holding the images, for controls that take one.</summary>
        public System.Windows.Forms.ImageList List { get; } = new System.Windows.Forms.ImageList { ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit };
    }

    /// <summary>Stand-in for DevExpress.Utils.DXMouseEventArgs: mouse arguments that a handler can mark handled.</summary>
    public class DXMouseEventArgs : System.Windows.Forms.MouseEventArgs
    {
        public DXMouseEventArgs(System.Windows.Forms.MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Stand-in for DevExpress.Utils.Drawing.GraphicsCache: a Graphics with text measuring.</summary>
    public class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; }

        public SizeF CalcTextSize(string text, Font font, int width) => Graphics.MeasureString(text ?? "", font, width);
    }

    /// <summary>Stand-in for DevExpress.Utils.Drawing.HeaderObjectInfoArgs: a column header being painted.</summary>
    public class HeaderObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }
}
