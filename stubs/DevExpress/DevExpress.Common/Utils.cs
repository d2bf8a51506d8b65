// Stand-in for DevExpress.Utils (DevExpress Utils library): the value types the reports and the
// controls use.
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }

    /// <summary>A point in report units (hundredths of an inch).</summary>
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }

        public PointF ToPointF()
        {
            return new PointF(X, Y);
        }

        public override string ToString()
        {
            return X + ", " + Y;
        }
    }
}

namespace DevExpress.Utils.Controls
{
    public static class ImageHelper
    {
        /// <summary>Loads an image from a file without keeping the file open.</summary>
        public static Image LoadImageFromFileEx(string fileName)
        {
            return Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(fileName)));
        }
    }
}
