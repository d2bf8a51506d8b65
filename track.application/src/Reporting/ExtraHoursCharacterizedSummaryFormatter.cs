using System.Collections.Generic;
using System.Linq;
using track.domain.Entities;
using track.domain.Helpers;

namespace track.application.Reporting
    {
    /// <summary>
    /// Builds display text for extra hours characterized: codes grouped by type and total hours as HH:mm.
    /// </summary>
    public static class ExtraHoursCharacterizedSummaryFormatter
        {
        /// <summary>
        /// Builds a string like "CODE1 - (09:32) | CODE2 - (01:30)" for the given employee and day.
        /// </summary>
        /// <param name="employeeExtraHours">Extra hours for the employee (all dates); filtered by dayDate.</param>
        /// <param name="dayDate">Day to filter extra hours (date only).</param>
        /// <param name="typeExtraHours">Type extra hours catalog (to resolve Code from IdTypeExtraHours).</param>
        /// <param name="includeTypeDescription">If true, format is CODE - Description - (HH:mm).</param>
        /// <returns>Formatted string or empty if no extra hours that day.</returns>
        public static string BuildForDay(
            IEnumerable<ExtraHourDto> employeeExtraHours,
            System.DateTime dayDate,
            IEnumerable<TypeExtraHourDto> typeExtraHours,
            bool includeTypeDescription = false)
            {
            // A null list or null catalog yields an empty string rather than an exception, so
            // callers can concatenate the result directly.
            if (employeeExtraHours == null || typeExtraHours == null)
                return string.Empty;

            // Only the date part is compared on both sides, so a process time of 14:05 still
            // matches a dayDate given at midnight.
            var forDay = employeeExtraHours
                .Where(e => e.DateOfProccess.Date == dayDate.Date)
                .ToList();

            if (forDay.Count == 0)
                return string.Empty;

            var parts = new List<string>();
            foreach (var eh in forDay)
                {
                var typeEh = typeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == eh.IdTypeExtraHours);
                var hours = Conversions.GetDouble(eh.EffectiveQuantity, 0);
                // Entries whose type is missing from the catalog or has a blank code are skipped,
                // so the result can be empty even when forDay is not.
                var code = typeEh?.Code?.Trim();
                if (string.IsNullOrEmpty(code))
                    continue;

                var formattedHours = Conversions.HoursToHourFormat(hours);
                string part;
                if (includeTypeDescription)
                    {
                    var description = typeEh?.Description?.Trim() ?? string.Empty;
                    // A blank description falls back to the short CODE - (HH:mm) form instead of
                    // leaving an empty middle segment.
                    part = string.IsNullOrEmpty(description) ? code + " - (" + formattedHours + ")" : code + " - " + description + " - (" + formattedHours + ")";
                    }
                else
                    part = code + " - (" + formattedHours + ")";

                parts.Add(part);
                }

            // Parts keep the order of the extra hours in the input, for example "CODE1 - (09:32) |
            // CODE2 - (01:30)".
            return parts.Count > 0 ? string.Join(" | ", parts) : string.Empty;
            }
        }
    }
