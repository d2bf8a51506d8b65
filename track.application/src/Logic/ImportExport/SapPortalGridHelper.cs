/*
 * Splits a date-time string into separate date and time text for portal grid cells, and uses the
 * date part as both ends of a one-day schedule range.
 */
using System;
using System.Globalization;

namespace track.application.Logic.ImportExport
{
    internal static class SapPortalGridHelper
    {
        internal static void ApplyDateTimeGridFields(string dateTimeValue, out string date, out string time)
        {
            // Parsing tries the invariant culture, then the current culture, and formats a match
            // as dd/MM/yyyy and HH:mm:ss.
            if (DateTime.TryParse(dateTimeValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dt) ||
                DateTime.TryParse(dateTimeValue, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt))
            {
                date = dt.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
                time = dt.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                return;
            }

            // Text that cannot be parsed passes through as the date, with null becoming empty, and
            // the time is left empty.
            date = dateTimeValue ?? string.Empty;
            time = string.Empty;
        }

        internal static void ApplyScheduleRange(string dateTimeValue, out string startDate, out string endDate)
        {
            ApplyDateTimeGridFields(dateTimeValue, out startDate, out _);
            endDate = startDate;
        }
    }
}
