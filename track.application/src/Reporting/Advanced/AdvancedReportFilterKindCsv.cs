/*
 * Converts a list of filter kinds to and from comma-separated text made of the enum member names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.domain.Enums;

namespace track.application.Reporting.Advanced
{
    public static class AdvancedReportFilterKindCsv
    {
        public static string Format(IEnumerable<AdvancedReportFilterKind> kinds)
        {
            // Distinct keeps the first occurrence of each kind, so [A, B, A] is written as "A,B".
            return string.Join(",", kinds.Distinct());
        }

        public static List<AdvancedReportFilterKind> Parse(string csv)
        {
            var list = new List<AdvancedReportFilterKind>();
            if (string.IsNullOrWhiteSpace(csv))
            {
                return list;
            }

            foreach (var part in csv.Split(','))
            {
                var trimmed = part.Trim();
                if (trimmed.Length == 0)
                {
                    continue;
                }

                // Matching ignores case, blank pieces and names that do not parse are dropped
                // without error, repeats are kept, and Enum.TryParse also accepts a numeric piece.
                if (Enum.TryParse(trimmed, true, out AdvancedReportFilterKind kind))
                {
                    list.Add(kind);
                }
            }

            return list;
        }
    }
}
