/*
 * Converts colour strings between the forms the parking screens use: CSS hex (#RGB, #RRGGBB),
 * rgba(...) text, "transparent", and eight-digit #AARRGGBB values with alpha first.
 * TryParseRgbaComponents reads strict rgba(...) text and TryParseRgb reads the hex and rgb forms,
 * and the public converters build on these two parsers and the shared regexes. Unreadable input
 * never throws; each method falls back to white, to opaque, or to the trimmed input.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace track.application.Services.Parking
{
    public static class CssColorHelper
    {
        /// <summary>
        /// Fallback colour for blank input in NormalizeFromXml and ToHexOrKeep, and the base colour
        /// of the transparent case.
        /// </summary>
        private const string DefaultHex = "#FFFFFF";

        private static readonly Regex Hex8Regex = new Regex(
            @"^#[0-9A-Fa-f]{8}$",
            RegexOptions.Compiled);

        private static readonly Regex Hex6Regex = new Regex(
            @"^#[0-9A-Fa-f]{6}$",
            RegexOptions.Compiled);

        private static readonly Regex Hex3Regex = new Regex(
            @"^#[0-9A-Fa-f]{3}$",
            RegexOptions.Compiled);

        /// <summary>
        /// Not anchored, so it finds "rgb(" or "rgba(" anywhere in the string and captures only the
        /// first three integer channels; any alpha and the closing parenthesis are ignored.
        /// </summary>
        private static readonly Regex RgbRegex = new Regex(
            @"rgba?\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)",
            RegexOptions.Compiled);

        /// <summary>
        /// Turns a stored colour into CSS text: opaque colours become #RRGGBB, translucent ones
        /// become rgba(r,g,b,a) with a two-decimal alpha, and forms it does not recognise come back
        /// trimmed.
        /// </summary>
        public static string NormalizeFromXml(string color)
        {
            if (string.IsNullOrWhiteSpace(color))
                return DefaultHex;

            var s = color.Trim();

            if (s.Equals("transparent", StringComparison.OrdinalIgnoreCase))
                return BuildRgba(DefaultHex, 0);

            // Eight hex digits are read as #AARRGGBB, so "#80FF0000" gives alpha 128/255 ≈ 0.502,
            // written "0.50", and returns "rgba(255,0,0,0.50)"; with alpha FF only the colour part
            // "#FF0000" is kept.
            if (s.StartsWith("#") && s.Length == 9 && Hex8Regex.IsMatch(s))
            {
                var a = s.Substring(1, 2);
                var r = s.Substring(3, 2);
                var g = s.Substring(5, 2);
                var b = s.Substring(7, 2);
                if (string.Equals(a, "FF", StringComparison.OrdinalIgnoreCase))
                    return "#" + r + g + b;
                var alpha = Convert.ToInt32(a, 16) / 255.0;
                var red = Convert.ToInt32(r, 16);
                var green = Convert.ToInt32(g, 16);
                var blue = Convert.ToInt32(b, 16);
                // Invariant culture keeps the decimal separator a dot whatever the thread culture,
                // as CSS needs.
                return "rgba(" + red + "," + green + "," + blue + "," + alpha.ToString("F2", CultureInfo.InvariantCulture) + ")";
            }

            if (TryParseRgbaComponents(s, out var rr, out var gg, out var bb, out var aa))
            {
                // Alpha of 0.999 or more counts as opaque and is reduced to hex; lower values are
                // re-emitted through BuildRgba, which clamps alpha to 0..1 and fixes two decimals.
                if (aa >= 0.999)
                    return ToHex(rr, gg, bb);
                return BuildRgba(ToHex(rr, gg, bb), aa);
            }

            // Only the length is checked here, so any '#' string of seven or more characters is
            // cut to its first seven; shorter ones such as "#abc" fall through unchanged.
            if (s.StartsWith("#") && s.Length >= 7)
                return s.Length == 7 ? s : s.Substring(0, 7);

            return s;
        }

        /// <summary>
        /// Produces an upper-case #AARRGGBB string with alpha first; blank input and "transparent"
        /// give fully transparent white, and unrecognised input gives opaque white "#FFFFFFFF".
        /// </summary>
        public static string ToWpfColor(string cssColor)
        {
            if (string.IsNullOrWhiteSpace(cssColor))
                return "#00FFFFFF";

            var s = cssColor.Trim();

            if (s.Equals("transparent", StringComparison.OrdinalIgnoreCase))
                return "#00FFFFFF";

            if (s.StartsWith("#") && s.Length == 9 && Hex8Regex.IsMatch(s))
                return s.ToUpperInvariant();

            // Six digits get an opaque FF alpha prefix.
            if (s.StartsWith("#") && s.Length == 7 && Hex6Regex.IsMatch(s))
                return ("#FF" + s.Substring(1)).ToUpperInvariant();

            // Each short digit is doubled, so "#1a3" becomes "#FF11AA33".
            if (s.StartsWith("#") && s.Length == 4 && Hex3Regex.IsMatch(s))
            {
                var r = s[1];
                var g = s[2];
                var b = s[3];
                return ("#FF" + r + r + g + g + b + b).ToUpperInvariant();
            }

            if (TryParseRgbaComponents(s, out var r8, out var g8, out var b8, out var a8))
            {
                // Alpha is clamped, then scaled to a byte; 0.5 gives 127.5, which Math.Round's
                // default to-even rounding makes 128 ("80").
                var aByte = (int)Math.Round(Clamp(a8, 0, 1) * 255);
                return "#" + aByte.ToString("X2") + ClampByte(r8).ToString("X2") + ClampByte(g8).ToString("X2") + ClampByte(b8).ToString("X2");
            }

            // Reached for rgb(...) text and for '#' strings longer than seven characters whose
            // first seven are valid hex; for example, "#112233xyz" gives "#FF112233".
            if (TryParseRgb(s, out var r6, out var g6, out var b6))
                return "#FF" + ClampByte(r6).ToString("X2") + ClampByte(g6).ToString("X2") + ClampByte(b6).ToString("X2");

            return "#FFFFFFFF";
        }

        /// <summary>
        /// Reads only the red, green and blue channels from hex or rgb/rgba text; any alpha is
        /// dropped.
        /// </summary>
        public static bool TryParseRgb(string cssColor, out int r, out int g, out int b)
        {
            r = g = b = 0;
            if (string.IsNullOrWhiteSpace(cssColor))
                return false;

            var s = cssColor.Trim();
            if (s.Equals("transparent", StringComparison.OrdinalIgnoreCase))
                return false;

            if (s.StartsWith("#"))
            {
                // Eight digits are taken as #AARRGGBB, so the first pair is skipped: "#80112233"
                // yields 17, 34, 51.
                if (s.Length == 9 && Hex8Regex.IsMatch(s))
                {
                    r = Convert.ToInt32(s.Substring(3, 2), 16);
                    g = Convert.ToInt32(s.Substring(5, 2), 16);
                    b = Convert.ToInt32(s.Substring(7, 2), 16);
                    return true;
                }

                // Only the first seven characters must be hex, so trailing text after a six-digit
                // colour is tolerated.
                if (s.Length >= 7 && Hex6Regex.IsMatch(s.Substring(0, 7)))
                {
                    r = Convert.ToInt32(s.Substring(1, 2), 16);
                    g = Convert.ToInt32(s.Substring(3, 2), 16);
                    b = Convert.ToInt32(s.Substring(5, 2), 16);
                    return true;
                }

                if (s.Length == 4 && Hex3Regex.IsMatch(s))
                {
                    r = Convert.ToInt32(new string(s[1], 2), 16);
                    g = Convert.ToInt32(new string(s[2], 2), 16);
                    b = Convert.ToInt32(new string(s[3], 2), 16);
                    return true;
                }

                // A '#' string in none of the accepted hex forms is rejected without trying the
                // rgb patterns.
                return false;
            }

            // Strict rgba(...) parsing is tried first; the looser regex below then accepts
            // rgb(...) text and rgba text that the strict parser refused.
            if (TryParseRgbaComponents(s, out r, out g, out b, out _))
                return true;

            var m = RgbRegex.Match(s);
            if (!m.Success)
                return false;

            // ParseInt gives 0 for digit runs too large for an int, and ClampByte caps the rest,
            // so "rgb(300,12,5)" yields 255, 12, 5.
            r = ClampByte(ParseInt(m.Groups[1].Value));
            g = ClampByte(ParseInt(m.Groups[2].Value));
            b = ClampByte(ParseInt(m.Groups[3].Value));
            return true;
        }

        /// <summary>
        /// Channels are clamped to 0..255 before formatting, so out-of-range values never widen the
        /// string.
        /// </summary>
        public static string ToHex(int r, int g, int b)
        {
            return "#" + ClampByte(r).ToString("X2") + ClampByte(g).ToString("X2") + ClampByte(b).ToString("X2");
        }

        /// <summary>
        /// Returns #RRGGBB when the input parses, dropping any alpha; otherwise it returns the
        /// trimmed input, or white when the input is blank.
        /// </summary>
        public static string ToHexOrKeep(string cssColor)
        {
            if (!TryParseRgb(cssColor, out var r, out var g, out var b))
                return string.IsNullOrWhiteSpace(cssColor) ? DefaultHex : cssColor.Trim();
            return ToHex(r, g, b);
        }

        /// <summary>
        /// Returns alpha in 0..1: 0 for "transparent", the first pair of an eight-digit hex, or the
        /// rgba alpha; any other input, blank included, counts as opaque 1.
        /// </summary>
        public static double GetAlpha(string cssColor)
        {
            if (string.IsNullOrWhiteSpace(cssColor))
                return 1;

            var s = cssColor.Trim();
            if (s.Equals("transparent", StringComparison.OrdinalIgnoreCase))
                return 0;

            if (s.StartsWith("#") && s.Length == 9 && Hex8Regex.IsMatch(s))
                return Clamp(Convert.ToInt32(s.Substring(1, 2), 16) / 255.0, 0, 1);

            if (TryParseRgbaComponents(s, out _, out _, out _, out var alpha))
                return Clamp(alpha, 0, 1);

            return 1;
        }

        public static int GetAlphaPercent(string cssColor)
        {
            // For example, "#80000000" gives 128/255 ≈ 0.502, so 50.
            return (int)Math.Round(GetAlpha(cssColor) * 100);
        }

        /// <summary>
        /// Any colour TryParseRgb rejects becomes white; for example, BuildRgba("#123", 1.7)
        /// returns "rgba(17,34,51,1.00)".
        /// </summary>
        public static string BuildRgba(string hex, double alpha)
        {
            if (!TryParseRgb(hex, out var r, out var g, out var b))
            {
                r = g = b = 255;
            }

            var a = Clamp(alpha, 0, 1).ToString("F2", CultureInfo.InvariantCulture);
            return "rgba(" + ClampByte(r) + "," + ClampByte(g) + "," + ClampByte(b) + "," + a + ")";
        }

        /// <summary>
        /// Accepts only text that starts with "rgba(" in any case and ends with ')'; "rgb(" is not
        /// handled here. The parsed alpha is not clamped, so each caller clamps or compares it
        /// itself.
        /// </summary>
        private static bool TryParseRgbaComponents(string s, out int r, out int g, out int b, out double a)
        {
            r = g = b = 0;
            a = 1;

            if (!s.StartsWith("rgba(", StringComparison.OrdinalIgnoreCase) || !s.EndsWith(")"))
                return false;

            // Cuts off "rgba(" and the final ')', leaving the comma-separated list.
            var inner = s.Substring(5, s.Length - 6);
            var parts = inner.Split(',');
            if (parts.Length < 4)
                return false;

            if (!int.TryParse(parts[0].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out r) ||
                !int.TryParse(parts[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out g) ||
                !int.TryParse(parts[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out b))
                return false;

            // Four parts is the plain form; with more, the fourth and fifth are joined by a dot,
            // so an alpha written with a decimal comma, as in "rgba(10,20,30,0,5)", reads as 0.5.
            if (parts.Length == 4)
            {
                if (!TryParseAlphaToken(parts[3].Trim(), out a))
                    return false;
            }
            else
            {
                var alphaToken = parts[3].Trim() + "." + parts[4].Trim();
                if (!TryParseAlphaToken(alphaToken, out a))
                    return false;
            }

            // Channels are clamped only after the whole string has parsed, so values such as -4 or
            // 400 become 0 and 255.
            r = ClampByte(r);
            g = ClampByte(g);
            b = ClampByte(b);
            return true;
        }

        private static bool TryParseAlphaToken(string token, out double a)
        {
            a = 1;
            // Strips a ')' still left on the token, as in "rgba(1,2,3,0.5))", before parsing with
            // invariant culture.
            token = token.Trim().TrimEnd(')');
            if (double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out a))
                return true;
            return double.TryParse(token.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out a);
        }

        private static int ClampByte(int value)
        {
            if (value < 0) return 0;
            if (value > 255) return 255;
            return value;
        }

        /// <summary>
        /// Returns 0 for anything int.TryParse rejects, including digit runs beyond the int range.
        /// </summary>
        private static int ParseInt(string value)
        {
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed))
                return 0;
            return parsed;
        }

        private static double Clamp(double value, double min, double max)
        {
            if (value < min) return min;
            if (value > max) return max;
            return value;
        }
    }
}
