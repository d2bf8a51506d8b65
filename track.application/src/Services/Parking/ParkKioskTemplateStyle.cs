/*
 * Brings the style fields of template items into a complete, canonical form and turns stored
 * colors into CSS strings. Normalize creates any missing screens, then runs NormalizeItem over
 * each item of the idle, success and error screens, changing everything in place. Color and
 * alignment live in paired properties, ForeColor/Color and TextAlign/Align, which NormalizeItem
 * reconciles and then makes equal. ToCssColor, NormalizeHex and TryParseRgb chain to turn a
 * loosely written hex color plus a 0–100 opacity into a hex or rgba() value.
 */
using System;
using System.Globalization;
using track.application.ViewModels.Parking;

namespace track.application.Services.Parking
{
    /// <summary>
    /// Normalizzazione stile testi/sfondi degli elementi del template.
    /// </summary>
    public static class ParkKioskTemplateStyle
    {
        public static void Normalize(ParkKioskTemplateDocument document)
        {
            if (document == null)
            {
                return;
            }
            // After these checks, Screens and its three screens are never null.
            if (document.Screens == null)
            {
                document.Screens = new ParkKioskTemplateScreens();
            }
            if (document.Screens.Idle == null)
            {
                document.Screens.Idle = new ParkKioskTemplateScreen();
            }
            if (document.Screens.Success == null)
            {
                document.Screens.Success = new ParkKioskTemplateScreen();
            }
            if (document.Screens.Error == null)
            {
                document.Screens.Error = new ParkKioskTemplateScreen();
            }
            NormalizeScreen(document.Screens.Idle);
            NormalizeScreen(document.Screens.Success);
            NormalizeScreen(document.Screens.Error);
        }

        public static void NormalizeScreen(ParkKioskTemplateScreen screen)
        {
            // A screen without an Items list is left untouched, and null entries in the list are
            // skipped by NormalizeItem.
            if (screen?.Items == null)
            {
                return;
            }
            foreach (var item in screen.Items)
            {
                NormalizeItem(item);
            }
        }

        public static void NormalizeItem(ParkKioskTemplateItem item)
        {
            if (item == null)
            {
                return;
            }
            // ForeColor is kept unless it is empty, or it is still the default #F5F5F5 while Color
            // holds a non-default value. For example, ForeColor "#F5F5F5" with Color "#FF0000"
            // becomes "#FF0000", while ForeColor "#00FF00" is kept whatever Color says.
            if (string.IsNullOrWhiteSpace(item.ForeColor)
                || (IsDefaultForeColor(item.ForeColor)
                    && !string.IsNullOrWhiteSpace(item.Color)
                    && !IsDefaultForeColor(item.Color)))
            {
                item.ForeColor = item.Color;
            }
            // This runs after the copy because Color may have been empty as well.
            if (string.IsNullOrWhiteSpace(item.ForeColor))
            {
                item.ForeColor = "#F5F5F5";
            }
            // Alignment follows the same precedence, with "center" as the default that an explicit
            // Align can override.
            if (string.IsNullOrWhiteSpace(item.TextAlign)
                || (IsDefaultAlign(item.TextAlign)
                    && !string.IsNullOrWhiteSpace(item.Align)
                    && !IsDefaultAlign(item.Align)))
            {
                item.TextAlign = item.Align;
            }
            if (string.IsNullOrWhiteSpace(item.TextAlign))
            {
                item.TextAlign = "center";
            }
            // Both members of each pair end up identical, so either one can be read afterwards.
            item.Color = item.ForeColor;
            item.Align = item.TextAlign;
            item.Font = string.IsNullOrWhiteSpace(item.Font) ? "Arial" : item.Font;
            // Unrecognized weights, styles and vertical alignments fall back to "normal", "normal"
            // and "middle".
            item.FontWeight = NormalizeWeight(item.FontWeight);
            item.FontStyle = NormalizeStyle(item.FontStyle);
            item.VerticalAlign = NormalizeVertical(item.VerticalAlign);
            item.ForeOpacity = ClampInt(item.ForeOpacity, 0, 100);
            item.BackColor = string.IsNullOrWhiteSpace(item.BackColor) ? "#000000" : item.BackColor;
            item.BackOpacity = ClampInt(item.BackOpacity, 0, 100);
            // Zero or negative sizes and line heights get 24 and 1.2. Positive values are not
            // capped.
            if (item.FontSize <= 0)
            {
                item.FontSize = 24;
            }
            if (item.LineHeight <= 0)
            {
                item.LineHeight = 1.2;
            }
            // Only "long" and "HH:mm:ss", in any case, survive. Anything else, including null,
            // becomes "short" or "HH:mm".
            item.DateFormat = string.Equals(item.DateFormat, "long", StringComparison.OrdinalIgnoreCase) ? "long" : "short";
            item.TimeFormat = string.Equals(item.TimeFormat, "HH:mm:ss", StringComparison.OrdinalIgnoreCase) ? "HH:mm:ss" : "HH:mm";
        }

        /// <summary>
        /// Copies every listed style and layout field but gives the copy a fresh Guid instead of
        /// the source Id. A null source yields a blank item that has not been normalized.
        /// </summary>
        public static ParkKioskTemplateItem Clone(ParkKioskTemplateItem source)
        {
            if (source == null)
            {
                return new ParkKioskTemplateItem();
            }
            return new ParkKioskTemplateItem
            {
                Id = Guid.NewGuid(),
                Type = source.Type,
                X = source.X,
                Y = source.Y,
                W = source.W,
                H = source.H,
                Text = source.Text,
                Token = source.Token,
                ImageId = source.ImageId,
                Color = source.Color,
                FontSize = source.FontSize,
                Align = source.Align,
                Font = source.Font,
                FontWeight = source.FontWeight,
                FontStyle = source.FontStyle,
                TextAlign = source.TextAlign,
                VerticalAlign = source.VerticalAlign,
                ForeColor = source.ForeColor,
                ForeOpacity = source.ForeOpacity,
                BackColor = source.BackColor,
                BackOpacity = source.BackOpacity,
                ZIndex = source.ZIndex,
                LineHeight = source.LineHeight,
                OffsetX = source.OffsetX,
                OffsetY = source.OffsetY,
                DateFormat = source.DateFormat,
                TimeFormat = source.TimeFormat
            };
        }

        /// <summary>
        /// Opacity is clamped first: 0 gives "transparent" and 100 the normalized hex. In between,
        /// "#fa0" at 50 yields "rgba(255,170,0,0.5)", with alpha written with at most two decimals
        /// in invariant culture.
        /// </summary>
        public static string ToCssColor(string hex, int opacity)
        {
            var h = NormalizeHex(hex);
            var op = ClampInt(opacity, 0, 100);
            if (op <= 0)
            {
                return "transparent";
            }
            if (op >= 100)
            {
                return h;
            }
            int r, g, b;
            // Hex that does not parse as three byte pairs is returned as normalized, and the
            // opacity is dropped.
            if (!TryParseRgb(h, out r, out g, out b))
            {
                return h;
            }
            var a = (op / 100.0).ToString("0.##", CultureInfo.InvariantCulture);
            return string.Format(CultureInfo.InvariantCulture, "rgba({0},{1},{2},{3})", r, g, b, a);
        }

        /// <summary>
        /// The result is always seven characters starting with "#". Null, blank, rgba(...) and
        /// "transparent" map to black, a missing "#" is added, and longer values are cut to seven
        /// characters and upper-cased, so "#11223344" becomes "#112233".
        /// </summary>
        public static string NormalizeHex(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "#000000";
            }
            var s = value.Trim();
            if (s.StartsWith("rgba", StringComparison.OrdinalIgnoreCase)
                || string.Equals(s, "transparent", StringComparison.OrdinalIgnoreCase))
            {
                return "#000000";
            }
            if (!s.StartsWith("#", StringComparison.Ordinal))
            {
                s = "#" + s;
            }
            // Three-digit shorthand doubles each digit, turning "#fa0" into "#ffaa00". This branch
            // does not upper-case.
            if (s.Length == 4)
            {
                return "#" + s[1] + s[1] + s[2] + s[2] + s[3] + s[3];
            }
            // Other short forms such as "#12" or "#1234" fall back to black.
            if (s.Length < 7)
            {
                return "#000000";
            }
            return s.Substring(0, 7).ToUpperInvariant();
        }

        /// <summary>
        /// Outputs start at zero, and the input goes through NormalizeHex, so shorthand and a
        /// missing "#" are accepted. The method returns false when any pair is not hexadecimal.
        /// </summary>
        public static bool TryParseRgb(string hex, out int r, out int g, out int b)
        {
            r = 0;
            g = 0;
            b = 0;
            var h = NormalizeHex(hex);
            if (h.Length < 7)
            {
                return false;
            }
            return int.TryParse(h.Substring(1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out r)
                   && int.TryParse(h.Substring(3, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out g)
                   && int.TryParse(h.Substring(5, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b);
        }

        /// <summary>
        /// Both default checks trim and ignore case, so " #f5f5f5 " counts as the default color.
        /// </summary>
        private static bool IsDefaultForeColor(string value) =>
            string.Equals(value?.Trim(), "#F5F5F5", StringComparison.OrdinalIgnoreCase);

        private static bool IsDefaultAlign(string value) =>
            string.Equals(value?.Trim(), "center", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Unlike NormalizeVertical, weight and style are compared without trimming, so " bold "
        /// becomes "normal".
        /// </summary>
        private static string NormalizeWeight(string value) =>
            string.Equals(value, "bold", StringComparison.OrdinalIgnoreCase) ? "bold" : "normal";

        private static string NormalizeStyle(string value) =>
            string.Equals(value, "italic", StringComparison.OrdinalIgnoreCase) ? "italic" : "normal";

        private static string NormalizeVertical(string value)
        {
            var v = (value ?? string.Empty).Trim().ToLowerInvariant();
            if (v == "top")
            {
                return "top";
            }
            if (v == "bottom")
            {
                return "bottom";
            }
            return "middle";
        }

        /// <summary>
        /// Bounds are inclusive: with 0 and 100, -5 gives 0 and 150 gives 100.
        /// </summary>
        private static int ClampInt(int value, int min, int max)
        {
            if (value < min)
            {
                return min;
            }
            if (value > max)
            {
                return max;
            }
            return value;
        }
    }
}
