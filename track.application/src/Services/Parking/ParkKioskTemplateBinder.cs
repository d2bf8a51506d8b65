/*
 * Binds runtime values into kiosk screen templates, which reference values through the "${...}"
 * tokens listed in Tokens. PickResultScreen chooses which screen shows a result, and GetScreen
 * fetches that screen from the template document, creating it if absent. Resolve then swaps each
 * token for its value from ParkKioskTemplateValues.
 */
using System;
using System.Globalization;
using track.application.ViewModels.Parking;

namespace track.application.Services.Parking
{
    public static class ParkKioskTemplateBinder
    {
        public const string TokenMessage = "${message}";
        public const string TokenMessageType = "${messageType}";
        public const string TokenDueAmount = "${dueAmount}";
        public const string TokenKioskName = "${kioskName}";
        public const string TokenDirection = "${direction}";
        public const string TokenTicketNumber = "${ticketNumber}";

        /// <summary>
        /// The same six tokens in one array, for code that needs to enumerate them.
        /// </summary>
        public static readonly string[] Tokens =
        {
            TokenMessage,
            TokenMessageType,
            TokenDueAmount,
            TokenKioskName,
            TokenDirection,
            TokenTicketNumber
        };

        /// <summary>
        /// Matching is trimmed and case-insensitive: "denied" and "error" show the error screen,
        /// and anything else, null included, shows success.
        /// </summary>
        public static string PickResultScreen(string messageType)
        {
            switch ((messageType ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "denied":
                case "error":
                    return "error";
                default:
                    return "success";
            }
        }

        /// <summary>
        /// Fills in a missing Screens object and the requested screen on the document itself, so
        /// the returned screen stays attached and edits to it persist. A null document gives a new,
        /// detached screen. Names other than "success" and "error" select Idle.
        /// </summary>
        public static ParkKioskTemplateScreen GetScreen(ParkKioskTemplateDocument document, string screenName)
        {
            if (document == null)
                return new ParkKioskTemplateScreen();

            document.Screens = document.Screens ?? new ParkKioskTemplateScreens();

            switch (screenName)
            {
                case "success":
                    document.Screens.Success = document.Screens.Success ?? new ParkKioskTemplateScreen();
                    return document.Screens.Success;
                case "error":
                    document.Screens.Error = document.Screens.Error ?? new ParkKioskTemplateScreen();
                    return document.Screens.Error;
                default:
                    document.Screens.Idle = document.Screens.Idle ?? new ParkKioskTemplateScreen();
                    return document.Screens.Idle;
            }
        }

        public static string Resolve(string token, ParkKioskTemplateValues values)
        {
            var resolved = values ?? new ParkKioskTemplateValues();
            // Tokens match after trimming but case-sensitively; text that is not a token comes
            // back unchanged and untrimmed, so literal template text passes through.
            switch ((token ?? string.Empty).Trim())
            {
                case TokenMessage:
                    return resolved.Message ?? string.Empty;
                case TokenMessageType:
                    return resolved.MessageType ?? string.Empty;
                case TokenDueAmount:
                    return resolved.DueAmount ?? string.Empty;
                case TokenKioskName:
                    return resolved.KioskName ?? string.Empty;
                case TokenDirection:
                    return resolved.Direction ?? string.Empty;
                case TokenTicketNumber:
                    return resolved.TicketNumber ?? string.Empty;
                default:
                    return token ?? string.Empty;
            }
        }

        public static string FormatDueAmount(decimal? amount)
        {
            if (amount == null)
                return string.Empty;
            // Formats with two decimals in Portuguese (Portugal) number style plus a euro sign, so
            // 12.5 gives "12,50 €"; null gives an empty string.
            return amount.Value.ToString("N2", CultureInfo.GetCultureInfo("pt-PT")) + " €";
        }
    }

    /// <summary>
    /// Every value defaults to an empty string, so unset fields bind as empty text.
    /// </summary>
    public sealed class ParkKioskTemplateValues
    {
        public string Message { get; set; } = string.Empty;
        public string MessageType { get; set; } = string.Empty;
        public string DueAmount { get; set; } = string.Empty;
        public string KioskName { get; set; } = string.Empty;
        public string Direction { get; set; } = string.Empty;
        public string TicketNumber { get; set; } = string.Empty;
    }
}
