/*
 * Rewrites each base64 data-URI image src in an HTML string to a cid: reference and adds the
 * decoded bytes to the given BodyBuilder's LinkedResources. The returned HTML and that builder
 * must therefore end up in the same message body. A regex finds the src attributes, the match
 * evaluator decodes and registers each one, and any match it cannot decode is left as it was.
 */
using System;
using System.Text.RegularExpressions;
using MimeKit;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// Converts inline data-URI images in HTML email bodies into real MIME linked resources
    /// so clients such as Outlook can render them after SMTP delivery.
    /// </summary>
    public static class EmailLinkedResourceHelper
    {
        private static readonly Regex DataImageSrcRegex = new Regex(
            "src\\s*=\\s*(?<quote>['\"])data:image/(?<type>[a-zA-Z0-9.+-]+);base64,(?<data>[A-Za-z0-9+/=\\s]+)\\k<quote>",
            RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

        public static string EmbedDataImagesAsLinkedResources(BodyBuilder builder, string html)
        {
            // A cheap substring check skips the regex when no data image is present; a null
            // builder also returns the HTML unchanged.
            if (builder == null || string.IsNullOrWhiteSpace(html) ||
                html.IndexOf("data:image/", StringComparison.OrdinalIgnoreCase) < 0)
            {
                return html ?? string.Empty;
            }

            // The lambda captures this counter and increments it only after a successful decode,
            // so content IDs and file names run img0, img1 and so on within one call.
            int imageIndex = 0;
            return DataImageSrcRegex.Replace(html, match =>
            {
                string mimeSubType = match.Groups["type"].Value.Trim().ToLowerInvariant();
                // Whitespace allowed by the data group is removed before decoding.
                string base64 = Regex.Replace(match.Groups["data"].Value, @"\s+", string.Empty);
                if (string.IsNullOrWhiteSpace(mimeSubType) || string.IsNullOrWhiteSpace(base64))
                {
                    return match.Value;
                }

                byte[] bytes;
                try
                {
                    bytes = Convert.FromBase64String(base64);
                }
                catch (FormatException)
                {
                    return match.Value;
                }

                if (bytes.Length == 0)
                {
                    return match.Value;
                }

                // The file extension drops any suffix after "+": type "svg+xml" gives image0.svg,
                // while the content type stays image/svg+xml.
                string extension = mimeSubType.Contains("+")
                    ? mimeSubType.Split('+')[0]
                    : mimeSubType;
                string contentId = "img" + imageIndex + "@time.track.email";
                string fileName = "image" + imageIndex + "." + extension;
                imageIndex++;

                var contentType = ContentType.Parse("image/" + mimeSubType);
                var attachment = builder.LinkedResources.Add(fileName, bytes, contentType);
                attachment.ContentId = contentId;
                attachment.ContentDisposition = new ContentDisposition("inline");

                string quote = match.Groups["quote"].Value;
                return "src=" + quote + "cid:" + contentId + quote;
            });
        }
    }
}
