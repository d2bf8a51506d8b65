using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace track.infrastructure.export.Helpers
{
    /// <summary>
    /// Picture helpers of the portal: pictures to and from the bytes stored in the database, the
    /// size pictures are kept at, and colours as HTML text.
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// Longest side, in pixels, of a stored picture.
        /// </summary>
        public const int MaxImageSize = 600;

        /// <summary>
        /// The bytes of a picture stored in the database, in BMP format.
        /// </summary>
        public static byte[] Bitmap2Bytes(this Bitmap bmp)
        {
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Bmp);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Null for no bytes. GDI+ reads from the stream for the whole life of the Bitmap, so the
        /// stream is left open.
        /// </summary>
        public static Bitmap Bytes2Bitmap(this byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            return new Bitmap(new MemoryStream(bytes));
        }

        /// <summary>
        /// A new bitmap whose longest side is at most MaxImageSize, keeping the proportions;
        /// imageMaximumSize tells whether the picture was larger and was scaled down. The original
        /// is left to the caller.
        /// </summary>
        public static Bitmap ScaleImage(Bitmap image, out bool imageMaximumSize)
        {
            int longest = Math.Max(image.Width, image.Height);
            imageMaximumSize = longest > MaxImageSize;
            if (!imageMaximumSize)
            {
                return new Bitmap(image);
            }

            int width = Math.Max(1, image.Width * MaxImageSize / longest);
            int height = Math.Max(1, image.Height * MaxImageSize / longest);
            var scaled = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(scaled))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }

            return scaled;
        }

        /// <summary>
        /// "#RRGGBB" for a colour, e.g. "#FF8000".
        /// </summary>
        public static string HexConverter(Color color)
        {
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        /// <summary>
        /// Loads a picture without keeping its file open, so the file can be replaced or deleted
        /// afterwards.
        /// </summary>
        public static Image LoadImageFromFileEx(string fileName)
        {
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            using (var image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
