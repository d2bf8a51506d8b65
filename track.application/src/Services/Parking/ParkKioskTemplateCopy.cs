/*
 * Rewrites image references in a copied kiosk template. Every old image id in the map is replaced
 * in the XML text by its new id, matching both the 32-digit and the hyphenated Guid spellings
 * without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace track.application.Services.Parking
{
    public static class ParkKioskTemplateCopy
    {
        public static string RemapImageIds(string xml, IReadOnlyDictionary<Guid, Guid> imageIdMap)
        {
            // Null XML returns an empty string; an empty or missing map returns the input as it
            // is.
            if (string.IsNullOrEmpty(xml) || imageIdMap == null || imageIdMap.Count == 0)
                return xml ?? string.Empty;

            var result = xml;
            foreach (var pair in imageIdMap)
            {
                // Each pair works on the output of the pair before it, and the new ids are written
                // in lowercase, as Guid.ToString produces them.
                result = ReplaceIgnoreCase(result, pair.Key.ToString("N"), pair.Value.ToString("N"));
                result = ReplaceIgnoreCase(result, pair.Key.ToString("D"), pair.Value.ToString("D"));
            }

            return result;
        }

        private static string ReplaceIgnoreCase(string source, string oldValue, string newValue)
        {
            // An empty search string would match at every position without advancing, so the
            // source is returned unchanged.
            if (string.IsNullOrEmpty(oldValue))
                return source;

            var builder = new StringBuilder(source.Length);
            var startIndex = 0;
            while (true)
            {
                var index = source.IndexOf(oldValue, startIndex, StringComparison.OrdinalIgnoreCase);
                if (index < 0)
                {
                    builder.Append(source, startIndex, source.Length - startIndex);
                    break;
                }

                builder.Append(source, startIndex, index - startIndex);
                builder.Append(newValue);
                // Scanning resumes after the replaced match, so inserted text is never searched
                // again and matches never overlap.
                startIndex = index + oldValue.Length;
            }

            return builder.ToString();
        }
    }
}
