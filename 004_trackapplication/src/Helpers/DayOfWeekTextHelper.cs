using System;
using resources = track.resources.Resources;

namespace track.application.Helpers
{
    public static class DayOfWeekTextHelper
    {
        /// <summary>
        /// all = false returns the short resource names (the "3" variants); true returns the full
        /// names.
        /// </summary>
        public static string GetDayOfWeekText(DayOfWeek dayOfWeek, bool all = false)
        {
            switch (dayOfWeek)
            {
                case DayOfWeek.Monday:
                    if (!all)
                    {
                        return track.resources.Resources.Localization.Resx.Monday3;
                    }
                    return track.resources.Resources.Localization.Resx.Monday;
                case DayOfWeek.Tuesday:
                    if (!all)
                    {
                        return track.resources.Resources.Localization.Resx.Tuesday3;
                    }
                    return track.resources.Resources.Localization.Resx.Tuesday;
                case DayOfWeek.Wednesday:
                    if (!all)
                    {
                        return track.resources.Resources.Localization.Resx.Wednesday3;
                    }
                    return track.resources.Resources.Localization.Resx.Wednesday;
                case DayOfWeek.Thursday:
                    if (!all)
                    {
                        return track.resources.Resources.Localization.Resx.Thursday3;
                    }
                    return track.resources.Resources.Localization.Resx.Thursday;
                case DayOfWeek.Friday:
                    if (!all)
                    {
                        return track.resources.Resources.Localization.Resx.Friday3;
                    }
                    return track.resources.Resources.Localization.Resx.Friday;
                case DayOfWeek.Saturday:
                    if (!all)
                    {
                        return track.resources.Resources.Localization.Resx.Saturday3;
                    }
                    return track.resources.Resources.Localization.Resx.Saturday;
                case DayOfWeek.Sunday:
                    if (!all)
                    {
                        return track.resources.Resources.Localization.Resx.Sunday3;
                    }
                    return track.resources.Resources.Localization.Resx.Sunday;
                default:
                    // Not reachable for a defined DayOfWeek value; only out-of-range casts land
                    // here.
                    return string.Empty;
            }
        }
    }
}
