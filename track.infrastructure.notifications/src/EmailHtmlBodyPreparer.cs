using System;
using System.Text;
using System.Text.RegularExpressions;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// Prepares rendered HTML e-mail bodies: template image references are made absolute
    /// against the portal URL and the result is normalized for Outlook.
    /// </summary>
    public static class EmailHtmlBodyPreparer
    {
        /// <summary>
        /// Prefix used for HTTP-served branded banner images.
        /// </summary>
        public const string EmailTemplateImagePathPrefix = "/images/email-templates/";

        /// <summary>
        /// Any opening or closing tag that starts with a letter counts, so text such as "a &lt; b"
        /// is not mistaken for HTML.
        /// </summary>
        private static readonly Regex HtmlTagRegex = new Regex(
            "<\\/?[a-zA-Z][^>]*>",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static bool LooksLikeHtml(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && HtmlTagRegex.IsMatch(text);
        }

        /// <summary>
        /// Makes template image URLs absolute and applies the Outlook-oriented normalization.
        /// </summary>
        public static string Prepare(string renderedHtml, string portalUrl)
        {
            // URLs are made absolute before normalization, so the normalizer sees the final image
            // references.
            return OutlookHtmlNormalizer.Normalize(
                MakeEmailTemplateImageUrlsAbsolute(renderedHtml, portalUrl));
        }

        public static string PrepareIfHtml(string body, string portalUrl)
        {
            if (!LooksLikeHtml(body))
            {
                // Plain text is returned untouched apart from turning null into an empty string.
                return body ?? string.Empty;
            }

            return Prepare(body, portalUrl);
        }

        /// <summary>
        /// Rewrites HTML that references images from the portal's API so they become
        /// absolute URLs Outlook can fetch (e.g. <c>/images/email-templates/logo.png</c> becomes
        /// <c>https://server/images/email-templates/logo.png</c>).
        /// </summary>
        public static string MakeEmailTemplateImageUrlsAbsolute(string html, string portalUrl)
        {
            // Without a portal URL the HTML is left as it is, because relative paths cannot be
            // resolved.
            if (string.IsNullOrWhiteSpace(html) || string.IsNullOrWhiteSpace(portalUrl))
            {
                return html ?? string.Empty;
            }

            string root = portalUrl.Trim().TrimEnd('/');
            string rootPath = root + EmailTemplateImagePathPrefix;

            // Both double- and single-quoted src attributes are rewritten; unquoted ones and other
            // attributes are not.
            return ReplaceIgnoreCase(
                ReplaceIgnoreCase(
                    html,
                    "src=\"" + EmailTemplateImagePathPrefix,
                    "src=\"" + rootPath),
                "src='" + EmailTemplateImagePathPrefix,
                "src='" + rootPath);
        }

        /// <summary>
        /// Ordinal case-insensitive replacement of every occurrence, scanning from after each match
        /// so inserted text is never matched again.
        /// </summary>
        private static string ReplaceIgnoreCase(string value, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(oldValue))
            {
                return value ?? string.Empty;
            }

            int index = value.IndexOf(oldValue, StringComparison.OrdinalIgnoreCase);
            if (index < 0)
            {
                return value;
            }

            var builder = new StringBuilder(value.Length + newValue.Length);
            int copied = 0;
            while (index >= 0)
            {
                builder.Append(value, copied, index - copied);
                builder.Append(newValue);
                copied = index + oldValue.Length;
                index = value.IndexOf(oldValue, copied, StringComparison.OrdinalIgnoreCase);
            }

            builder.Append(value, copied, value.Length - copied);
            return builder.ToString();
        }
    }
}
