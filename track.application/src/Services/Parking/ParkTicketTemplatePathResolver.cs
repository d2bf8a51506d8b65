/*
 * Builds file-system locations and names for ticket template files. ResolveDirectory chooses a
 * base folder under the content root, then appends a segment. The segment is "local", or "cloud_"
 * followed by a cleaned client id. The sanitize methods reduce supplied names to a bare file name,
 * with invalid characters replaced by underscores.
 */
using System;
using System.IO;
using System.Linq;

namespace track.application.Services.Parking
{
    public static class ParkTicketTemplatePathResolver
    {
        public const string LocalSegment = "local";
        public const string DefaultFileName = "Default.json";

        public static string ResolveDirectory(string contentRoot, bool useCloud, string clientId)
        {
            var segment = ResolveSegment(useCloud, clientId);
            var root = Path.Combine(contentRoot ?? string.Empty, "sharedFiles", "TemplateTickets");
            var parentRoot = Path.GetFullPath(Path.Combine(contentRoot ?? string.Empty, "..", "sharedFiles", "TemplateTickets"));
            // The first existing folder wins: sharedFiles under the content root, then sharedFiles
            // under its parent. The App_Data fallback is used without checking that it exists.
            var baseRoot = Directory.Exists(root)
                ? root
                : (Directory.Exists(parentRoot) ? parentRoot : Path.Combine(contentRoot ?? string.Empty, "App_Data", "TemplateTickets"));
            return Path.Combine(baseRoot, segment);
        }

        public static string ResolveSegment(bool useCloud, string clientId)
        {
            if (!useCloud)
            {
                return LocalSegment;
            }
            return "cloud_" + ToSafeSegment(clientId);
        }

        public static string ToSafeSegment(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "default";
            }

            // Each invalid file-name character becomes '_', so "a/b" becomes "a_b". Blank input or
            // a blank result gives "default".
            var safe = new string(value.Trim()
                .Select(character => Path.GetInvalidFileNameChars().Contains(character) ? '_' : character)
                .ToArray());
            return string.IsNullOrWhiteSpace(safe) ? "default" : safe;
        }

        public static string SanitizeFileName(string fileName)
        {
            // Path.GetFileName drops any directory part, so "x/y/Ticket" ends up as "Ticket.json".
            var safe = Path.GetFileName(fileName ?? string.Empty).Trim();
            if (string.IsNullOrWhiteSpace(safe))
            {
                return string.Empty;
            }

            // The extension is added before invalid characters are replaced, and blank input gives
            // an empty string.
            if (!safe.EndsWith(".json", StringComparison.OrdinalIgnoreCase))
            {
                safe += ".json";
            }

            foreach (var invalid in Path.GetInvalidFileNameChars())
            {
                safe = safe.Replace(invalid, '_');
            }

            return safe;
        }

        public static string SanitizeImageFileName(string fileName)
        {
            // Works like SanitizeFileName but keeps whatever extension the name has.
            var safe = Path.GetFileName(fileName ?? string.Empty).Trim();
            if (string.IsNullOrWhiteSpace(safe))
            {
                return string.Empty;
            }

            foreach (var invalid in Path.GetInvalidFileNameChars())
            {
                safe = safe.Replace(invalid, '_');
            }

            return safe;
        }
    }
}
