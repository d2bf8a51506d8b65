/*
 * Both public methods send a CSS string through TryParseCss and copy the red, green and blue of
 * the resulting System.Drawing colour into a ClosedXML or MigraDoc colour, dropping any alpha. A
 * failed parse gives the caller's default instead. Parsing tries the rgb/rgba pattern first and
 * otherwise hands the text to ColorTranslator.FromHtml.
 */
using ClosedXML.Excel;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using PdfColor = MigraDocCore.DocumentObjectModel.Color;

namespace track.infrastructure.export.Helpers
{
    /// <summary>
    /// Turns the CSS colours the grids carry ("#rrggbb", "#rgb", colour names, "rgb(r, g, b)",
    /// "rgba(...)") into Excel and PDF colours; an empty, "transparent" or unreadable value gives
    /// the caller's default.
    /// </summary>
    public static class ExportCssColorHelper
    {
        /// <summary>
        /// Captures three channels of one to three digits; an optional fourth comma part, such as
        /// the alpha in "rgba(0, 128, 255, 0.5)", is matched but ignored.
        /// </summary>
        private static readonly Regex RgbRegex = new Regex(
            @"^rgba?\(\s*(\d{1,3})\s*,\s*(\d{1,3})\s*,\s*(\d{1,3})\s*(,[^)]*)?\)$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

        public static void ApplyExcelCellColors(IXLCell cell, string backCss, string textCss, XLColor defaultBack, XLColor defaultText)
        {
            cell.Style.Fill.BackgroundColor = TryParseCss(backCss, out var back) ? XLColor.FromArgb(back.R, back.G, back.B) : defaultBack;
            cell.Style.Font.FontColor = TryParseCss(textCss, out var text) ? XLColor.FromArgb(text.R, text.G, text.B) : defaultText;
        }

        public static PdfColor ParsePdfColor(string css, PdfColor defaultColor)
        {
            return TryParseCss(css, out var color) ? new PdfColor(color.R, color.G, color.B) : defaultColor;
        }

        private static bool TryParseCss(string css, out System.Drawing.Color color)
        {
            color = System.Drawing.Color.Empty;
            string value = (css ?? string.Empty).Trim();
            if (value.Length == 0 || value.Equals("transparent", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            var rgb = RgbRegex.Match(value);
            if (rgb.Success)
            {
                // Three digits allow values up to 999, so each channel is clamped before
                // Color.FromArgb, which rejects values above 255; "rgb(300, 0, 0)" gives red 255.
                color = System.Drawing.Color.FromArgb(
                    Math.Min(255, int.Parse(rgb.Groups[1].Value, CultureInfo.InvariantCulture)),
                    Math.Min(255, int.Parse(rgb.Groups[2].Value, CultureInfo.InvariantCulture)),
                    Math.Min(255, int.Parse(rgb.Groups[3].Value, CultureInfo.InvariantCulture)));
                return true;
            }

            // FromHtml reads hex and named colours and can throw on text it cannot read; that is
            // reported as no colour rather than passed on.
            try
            {
                color = System.Drawing.ColorTranslator.FromHtml(value);
                return !color.IsEmpty;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
