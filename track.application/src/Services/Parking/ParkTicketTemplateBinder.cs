/*
 * Fills ${name} placeholders in ticket template text with values from a print job. Names are
 * letters, digits and underscores, and unrecognized names are left in the text unchanged. Preview
 * runs the same substitution over fixed sample values.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using track.application.ViewModels.Parking.TicketTemplate;

namespace track.application.Services.Parking
{
    public static class ParkTicketTemplateBinder
    {
        private static readonly Regex TokenRegex = new Regex(@"\$\{([a-zA-Z0-9_]+)\}", RegexOptions.Compiled);

        public static string Resolve(string value, ParkTicketPrintValues values)
        {
            // A null value gives an empty string, and with no values object the text is returned
            // as is.
            if (string.IsNullOrEmpty(value) || values == null)
            {
                return value ?? string.Empty;
            }

            return TokenRegex.Replace(value, match =>
            {
                var token = match.Groups[1].Value;
                // A null from ResolveToken keeps the original ${...} text.
                return ResolveToken(token, values) ?? match.Value;
            });
        }

        public static string Preview(string value)
        {
            var sample = new ParkTicketPrintValues
            {
                TicketNumber = "1001",
                QrPayload = "1001",
                KioskName = "Norte",
                Image1 = "logo.png",
                IssuedAt = new DateTime(2026, 8, 18, 14, 30, 0)
            };

            return Resolve(value, sample);
        }

        private static string ResolveToken(string key, ParkTicketPrintValues values)
        {
            switch (key)
            {
                case "ticket_number":
                case "service_ticket_no":
                    return values.TicketNumber ?? string.Empty;
                case "qrcode":
                    // Falls back to the ticket number when the payload is blank. If the ticket
                    // number is also null, the placeholder stays in the text.
                    return !string.IsNullOrWhiteSpace(values.QrPayload) ? values.QrPayload : values.TicketNumber;
                case "ticket_header":
                case "kiosk_name":
                    return values.KioskName ?? string.Empty;
                case "datetime":
                    // Invariant culture keeps digits and separators the same whatever the
                    // machine's culture.
                    return values.IssuedAt.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case "date":
                    return values.IssuedAt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case "time":
                    return values.IssuedAt.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                case "image1":
                    return values.Image1 ?? string.Empty;
                default:
                    return null;
            }
        }
    }
}
