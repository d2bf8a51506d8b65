using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace track.application.Helpers
{
    /// <summary>
    /// Text helpers shared by the exports, the reports and the portal.
    /// </summary>
    public static class StringHelper
    {
        private const string RandomChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly Random Random = new Random();

        /// <summary>
        /// Letters and digits, for temporary folder and file names.
        /// </summary>
        public static string RandomString(int length)
        {
            var chars = new char[length];
            lock (Random)
            {
                for (int i = 0; i < length; i++)
                    chars[i] = RandomChars[Random.Next(RandomChars.Length)];
            }

            return new string(chars);
        }

        /// <summary>
        /// A quantity written with a decimal comma, given two decimals: "1,5" gives "1,50", "2"
        /// gives "2,00". Text that is not a number is returned as it is.
        /// </summary>
        public static string FormatQuantity(string quantity)
        {
            var text = (quantity ?? string.Empty).Trim().Replace('.', ',');
            if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.GetCultureInfo("pt-PT"), out var value))
                return quantity;

            return value.ToString("0.00", CultureInfo.GetCultureInfo("pt-PT"));
        }

        /// <summary>
        /// The ids of a list as one text, separated by ";".
        /// </summary>
        public static string PutIdEmployeesOnString(IEnumerable ids)
        {
            if (ids == null)
                return string.Empty;

            return string.Join(";", ids.Cast<object>().Where(x => x != null).Select(x => x.ToString()));
        }

        /// <summary>
        /// The digits of a text, in order, without anything else.
        /// </summary>
        public static string GetNumbers(string text)
        {
            return new string((text ?? string.Empty).Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// "1", "true", "S" and "Y" read as true, "0", "false", "N" as false; anything else gives
        /// the default.
        /// </summary>
        public static bool GetBoolFromString(string value, bool defaultValue)
        {
            switch ((value ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "1":
                case "TRUE":
                case "S":
                case "Y":
                    return true;
                case "0":
                case "FALSE":
                case "N":
                    return false;
                default:
                    return defaultValue;
            }
        }

        /// <summary>
        /// Appends the EAN check digit to a barcode of digits: the digits from the right are
        /// weighted 3, 1, 3, ... and the check digit brings the sum to a multiple of ten. A code
        /// that holds anything but digits is returned as it is.
        /// </summary>
        public static string CalculateBarcodeCheckDigit(string barcode)
        {
            if (string.IsNullOrEmpty(barcode) || !barcode.All(char.IsDigit))
                return barcode;

            int sum = 0;
            for (int i = 0; i < barcode.Length; i++)
            {
                int digit = barcode[barcode.Length - 1 - i] - '0';
                sum += i % 2 == 0 ? digit * 3 : digit;
            }

            return barcode + ((10 - sum % 10) % 10).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A colour as ColorTranslator.FromHtml reads it: hex digits without "#" get one, names
        /// and "#" values are kept.
        /// </summary>
        public static string NormalizeDrawingColorName(string color)
        {
            var text = (color ?? string.Empty).Trim();
            if ((text.Length == 6 || text.Length == 8) && text.All(Uri.IsHexDigit))
                return "#" + text;

            return text;
        }

        /// <summary>
        /// The named colours (System.Drawing's known colours less the system ones), for the colour
        /// pickers; each name is what Color.FromName reads back.
        /// </summary>
        public static List<ColorDto> FinalColorList()
        {
            return Enum.GetValues(typeof(System.Drawing.KnownColor)).Cast<System.Drawing.KnownColor>()
                .Select(System.Drawing.Color.FromKnownColor).Where(color => !color.IsSystemColor)
                .Select(color => new ColorDto { Name = color.Name }).ToList();
        }

        /// <summary>
        /// The localised text whose resource key is the given name, or the name when no text has
        /// that key.
        /// </summary>
        public static string GetTranslatedName(this string name)
        {
            if (string.IsNullOrEmpty(name))
                return name ?? string.Empty;

            return Resx.ResourceManager.GetString(name, Resx.Culture) ?? name;
        }
    }
}
