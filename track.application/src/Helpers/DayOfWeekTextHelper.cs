/*
 * Maps a DayOfWeek value to its day name from the shared localization resources, picking the short
 * or the full text by a flag, and gives an empty string for values outside the enum.
 */
using System;

namespace track.application.Helpers
{
    using resources = track.resources.Resources;
    public static class DayOfWeekTextHelper
    {
        /// <summary>
        /// all = false returns the short resource names (the "3" variants); true returns the full
        /// names.
        /// </summary>
        public static string GetDayOfWeekText(DayOfWeek dayOfWeek, bool all = false)
        {
            // Every day case returns in both branches, so none falls through; listing Monday first
            // has no effect, since .NET numbers Sunday as 0 and the switch matches by value.
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    // The negated check puts the short name first; e.g. Monday with all left at
                    // false returns Monday3, and with true returns Monday.
                    if (!all)
                    {
                        return resources.Localization.Resx.Monday3;
                    }
                    return resources.Localization.Resx.Monday;
                case DayOfWeek.Tuesday:
                    if (!all)
                    {
                        return resources.Localization.Resx.Tuesday3;
                    }
                    return resources.Localization.Resx.Tuesday;
                case DayOfWeek.Wednesday:
                    if (!all)
                    {
                        return resources.Localization.Resx.Wednesday3;
                    }
                    return resources.Localization.Resx.Wednesday;
                case DayOfWeek.Thursday:
                    if (!all)
                    {
                        return resources.Localization.Resx.Thursday3;
                    }
                    return resources.Localization.Resx.Thursday;
                case DayOfWeek.Friday:
                    if (!all)
                    {
                        return resources.Localization.Resx.Friday3;
                    }
                    return resources.Localization.Resx.Friday;
                case DayOfWeek.Saturday:
                    if (!all)
                    {
                        return resources.Localization.Resx.Saturday3;
                    }
                    return resources.Localization.Resx.Saturday;
                // Sunday's enum value is 0, so a default-initialized DayOfWeek lands here and
                // gives Sunday's name rather than the empty string.
                case DayOfWeek.Sunday:
                    if (!all)
                    {
                        return resources.Localization.Resx.Sunday3;
                    }
                    return resources.Localization.Resx.Sunday;
                default:
                    // Not reachable for a defined DayOfWeek value; only out-of-range casts land
                    // here.
                    return string.Empty;
            }
        }
    }
}
