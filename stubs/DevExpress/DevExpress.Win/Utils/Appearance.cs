// Stand-in for DevExpress.Utils.AppearanceObject and its text options (DevExpress WinForms): the colours
// and font a control, a grid part or a layout item is drawn with. Controls copy these onto their own
// WinForms properties where they have one.
using System.Drawing;

namespace DevExpress.Utils
{
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public Font Font { get; set; }
        public TextOptions TextOptions { get; } = new TextOptions();
        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public Font GetFont() => Font ?? System.Windows.Forms.Control.DefaultFont;

        public void Assign(AppearanceObject source)
        {
            if (source == null) return;
            BackColor = source.BackColor;
            BackColor2 = source.BackColor2;
            ForeColor = source.ForeColor;
            BorderColor = source.BorderColor;
            Font = source.Font;
            TextOptions.HAlignment = source.TextOptions.HAlignment;
            TextOptions.VAlignment = source.TextOptions.VAlignment;
            TextOptions.WordWrap = source.TextOptions.WordWrap;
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

        public void DrawString(Drawing.GraphicsCache cache, string text, Rectangle bounds)
        {
            using (var brush = new SolidBrush(ForeColor.IsEmpty ? Color.Black : ForeColor))
                cache.Graphics.DrawString(text, GetFont(), brush, bounds);
        }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
        public bool UseBorderColor { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
    }

    public enum WordWrap { Default, Wrap, NoWrap }

    /// <summary>Stand-in for DevExpress.Utils.ImageCollection: a named list of images.</summary>
    public class ImageCollection : System.ComponentModel.Component
    {
        public ImageCollection() { }
        public ImageCollection(System.ComponentModel.IContainer container) { container?.Add(this); }

        public System.Windows.Forms.ImageList.ImageCollection Images => List.Images;
        public Size ImageSize { get => List.ImageSize; set => List.ImageSize = value; }

        /// <summary>The WinForms image list holding the images, for controls that take one.</summary>
        public System.Windows.Forms.ImageList List { get; } = new System.Windows.Forms.ImageList { ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit };

        public void AddImage(Image image) => List.Images.Add(image);
        public void AddImage(Image image, string name) => List.Images.Add(name, image);
    }

    /// <summary>Stand-in for DevExpress.Utils.DXMouseEventArgs: mouse arguments that a handler can mark handled.</summary>
    public class DXMouseEventArgs : System.Windows.Forms.MouseEventArgs
    {
        public DXMouseEventArgs(System.Windows.Forms.MouseButtons buttons, int clicks, int x, int y, int delta)
            : base(buttons, clicks, x, y, delta) { }
        public bool Handled { get; set; }

        public static DXMouseEventArgs GetMouseArgs(System.Windows.Forms.MouseEventArgs e)
            => e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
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
        public SizeF CalcTextSize(string text, Font font) => Graphics.MeasureString(text ?? "", font);
    }

    /// <summary>Stand-in for DevExpress.Utils.Drawing.ObjectInfoArgs: what a custom-draw handler paints.</summary>
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public GraphicsCache Cache { get; set; }
        public Graphics Graphics => Cache?.Graphics;
    }

    /// <summary>Stand-in for DevExpress.Utils.Drawing.HeaderObjectInfoArgs: a column header being painted.</summary>
    public class HeaderObjectInfoArgs : ObjectInfoArgs
    {
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
        public string Caption { get; set; }
    }
}
