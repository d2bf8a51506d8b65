using System;
using System.Net;
using System.Text.RegularExpressions;

namespace track.application.Helpers
{
    /// <summary>
    /// Converts persisted TrackAlerta templates (may be HTML from rich editor) for Syncfusion RichTextEditor
    /// and for SMS, preserving tokens such as %NomeFuncionario%.
    /// </summary>
    public static class AlertTemplateBodyConverter
    {
        /// <summary>
        /// Matches an opening or closing tag whose name starts with a letter, so text such as "a
        /// &lt; b" is not treated as HTML.
        /// </summary>
        private static readonly Regex HtmlTagRegex = new Regex(
            @"<\/?[a-zA-Z][^>]*>",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static readonly Regex BreakTagRegex = new Regex(
            @"<(br|BR)\s*/?>",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static readonly Regex BlockCloseRegex = new Regex(
            @"</(p|div|P|DIV)\s*>",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        private static readonly Regex AnyTagRegex = new Regex(
            @"<[^>]+>",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static bool LooksLikeHtml(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && HtmlTagRegex.IsMatch(text);
        }

        /// <summary>
        /// Plain text from DB → safe editor value.
        /// </summary>
        public static string ToEditorHtml(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (LooksLikeHtml(text))
            {
                return text;
            }

            // Plain text is turned into editor HTML by converting CRLF and LF line breaks to <br>.
            // The text is not HTML-encoded.
            return text.Replace("\r\n", "\n").Replace("\n", "<br>");
        }

        /// <summary>
        /// HTML from rich editor → plain text for SMS / legacy fields.
        /// </summary>
        public static string ToPlainText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            if (!LooksLikeHtml(text))
            {
                return text;
            }

            // Breaks and closing p/div tags become newlines before every other tag is stripped,
            // which keeps line structure in the SMS text. Entities are decoded only after the tags
            // are removed.
            var plain = BreakTagRegex.Replace(text, "\n");
            plain = BlockCloseRegex.Replace(plain, "\n");
            plain = AnyTagRegex.Replace(plain, string.Empty);
            return WebUtility.HtmlDecode(plain).Trim();
        }

        /// <summary>
        /// A non-blank SMS template wins. Otherwise the email template is converted to plain text.
        /// </summary>
        public static string ResolveSmsTemplate(string smsTemplate, string emailTemplate)
        {
            if (!string.IsNullOrWhiteSpace(smsTemplate))
            {
                return smsTemplate;
            }

            return ToPlainText(emailTemplate);
        }

        /// <summary>
        /// Replaces both %Token% and {{Token}} placeholders with the same value.
        /// </summary>
        public static string Replace(string text, string token, string value)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(token))
            {
                return text ?? string.Empty;
            }

            value = value ?? string.Empty;
            // Both placeholder styles are replaced. A null value removes the token.
            return text.Replace("%" + token + "%", value).Replace("{{" + token + "}}", value);
        }
    }
}
