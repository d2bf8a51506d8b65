/*
 * Abstract base for canvas objects holding position, size, stacking order, selection, four corner
 * radii and a border. Subclasses supply ObjectType and Clone. CopyBaseTo copies the shared values
 * into the clone, with two exceptions: the clone keeps the fresh Guid from its own Id initializer,
 * and its IsSelected is forced to false.
 */
using System.Linq;
using System.Globalization;
using System.Runtime.CompilerServices;
namespace track.application.ViewModels.Parking.Canvas;
public abstract class CanvasObject
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public double X { get; set; }
    public double Y { get; set; }
    public double Width { get; set; }
    public double Height { get; set; }
    public int ZIndex { get; set; }
    public bool IsSelected { get; set; }
    public abstract string ObjectType { get; }

    public bool CornersLinked { get; set; } = true;
    public double CornerTopLeft { get; set; }
    public double CornerTopRight { get; set; }
    public double CornerBottomRight { get; set; }
    public double CornerBottomLeft { get; set; }

    public string BorderColor { get; set; } = "#FFFFFF";
    public double BorderWidth { get; set; }
    public virtual string DisplayName => ObjectType;

    /// <summary>
    /// Only positive radii count, so a set of corners that are all zero or negative produces no CSS
    /// at all.
    /// </summary>
    public bool HasAnyCornerRadius =>
        CornerTopLeft > 0 || CornerTopRight > 0 || CornerBottomRight > 0 || CornerBottomLeft > 0;

    /// <summary>Lista CSS "A B C D" com os raios dos cantos.</summary>
    public string GetBorderRadiusCss(double scale, double insetPx = 0)
    {
        if (!HasAnyCornerRadius)
        {
            return string.Empty;
        }

        // Invariant culture keeps the decimal separator a dot whatever the current locale is.
        var ci = System.Globalization.CultureInfo.InvariantCulture;
        string Corner(double logical)
        {
            // The radius is scaled first and then the inset is subtracted, and both a negative
            // inset and a negative result clamp to zero. Logical 5 at scale 2 with inset 1 gives
            // 9.0px, while logical 3 at scale 2 with inset 10 gives 0.0px.
            var px = Math.Max(0, logical * scale - Math.Max(0, insetPx));
            return px.ToString("F1", ci) + "px";
        }

        return $"{Corner(CornerTopLeft)} {Corner(CornerTopRight)} {Corner(CornerBottomRight)} {Corner(CornerBottomLeft)}";
    }

    protected void CopyBaseTo(CanvasObject target)
    {
        target.X = X;
        target.Y = Y;
        target.Width = Width;
        target.Height = Height;
        target.ZIndex = ZIndex;
        target.IsSelected = false;
        target.CornerTopLeft = CornerTopLeft;
        target.CornerTopRight = CornerTopRight;
        target.CornerBottomRight = CornerBottomRight;
        target.CornerBottomLeft = CornerBottomLeft;
        target.CornersLinked = CornersLinked;
        target.BorderWidth = BorderWidth;
        target.BorderColor = BorderColor;
    }
    public abstract CanvasObject Clone();
}
