using System;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// Outlook renders a body best as a whole HTML document that states its character set: a
    /// fragment is wrapped in one; a whole document is left as it is.
    /// </summary>
    public static class OutlookHtmlNormalizer
    {
        public static string Normalize(string html)
        {
            if (string.IsNullOrWhiteSpace(html))
            {
                return html ?? string.Empty;
            }

            if (html.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return html;
            }

            return "<!DOCTYPE html>\r\n<html>\r\n<head>\r\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\r\n</head>\r\n<body>\r\n"
                + html
                + "\r\n</body>\r\n</html>";
        }
    }
}
