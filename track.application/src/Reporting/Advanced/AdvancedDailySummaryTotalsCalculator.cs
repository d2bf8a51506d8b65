/*
 * Adds up each daily row's expected, effective, late, extra and absence time, which arrive as text
 * cells, into TimeSpan totals. It then formats each total as hours and minutes for the footer.
 * Each kind of cell has its own parser. A blank or unreadable cell adds zero rather than failing
 * the whole total.
 */
using System;
using System.Globalization;
using track.application.ViewModels.Reporting.Advanced;

namespace track.application.Reporting.Advanced;

/// <summary>
/// Computes footer totals for an employee period master from its daily work resume rows.
/// </summary>
internal static class AdvancedDailySummaryTotalsCalculator
{
    public static AdvancedDailySummaryTotalsViewModel Compute(AdvancedDailySummaryEmployeeReportViewModel master)
    {
        var expectedHours = TimeSpan.Zero;
        var effectiveHours = TimeSpan.Zero;
        var extraHours = TimeSpan.Zero;
        var late = TimeSpan.Zero;
        var absenceInfo = TimeSpan.Zero;

        foreach (var row in master.WorkResumes)
        {
            // Each column is parsed and added on its own, so one malformed cell only leaves out
            // its own value.
            expectedHours = expectedHours.Add(ParseHourValue(row.Hours.ExpectedHours));
            effectiveHours = effectiveHours.Add(ParseHourValue(row.Hours.EffectiveHours));
            extraHours = extraHours.Add(ParseExtraHourValue(row.ExtraHours.ExtraHours));
            late = late.Add(ParseHourValue(row.Hours.Late));
            absenceInfo = absenceInfo.Add(ParseAbsenceInfoValue(row.AbsenceInfo));
        }

        return new AdvancedDailySummaryTotalsViewModel
        {
            ExpectedHours = FormatTimeSpan(expectedHours),
            EffectiveHours = FormatTimeSpan(effectiveHours),
            Late = FormatTimeSpan(late),
            ExtraHours = FormatTimeSpan(extraHours),
            AbsenceInfo = FormatTimeSpan(absenceInfo)
        };
    }

    /// <summary>
    /// Parses an "HH:MM" work resume cell.
    /// </summary>
    private static TimeSpan ParseHourValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return TimeSpan.Zero;
        }

        // A valid time of day such as "08:30" parses here and only its clock part is kept. A value
        // such as "25:00" fails this parse and goes to the token parser.
        if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateValue))
        {
            return new TimeSpan(dateValue.Hour, dateValue.Minute, dateValue.Second);
        }

        return ParseHourMinuteToken(value);
    }

    /// <summary>
    /// Parses an "HH:mm" extra hours cell. Unlike the work resume parser, an extras HH of 24 or above wraps
    /// to days (e.g. "25:00" = 1d 1h).
    /// </summary>
    private static TimeSpan ParseExtraHourValue(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return TimeSpan.Zero;
        }

        var separator = value.IndexOf(':');
        if (separator < 0)
        {
            return TimeSpan.Zero;
        }

        // Minutes are read as exactly the two characters after the colon. So "07:45" gives 7h 45m,
        // and the cell must have at least two characters there.
        if (!int.TryParse(value.Substring(0, separator), NumberStyles.Integer, CultureInfo.InvariantCulture, out var hours)
            || !int.TryParse(value.Substring(separator + 1, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out var minutes))
        {
            return TimeSpan.Zero;
        }

        // Taking off one day keeps the same total. "25:00" becomes 1d 1h, which is 25h. "49:00"
        // becomes 1 day plus 25 hours, which TimeSpan normalises to 2d 1h, still 49h.
        if (hours >= 24)
        {
            return new TimeSpan(1, hours - 24, minutes, 0);
        }

        return new TimeSpan(hours, minutes, 0);
    }

    /// <summary>
    /// Parses an absence info string (segments joined by '|', time token is the last "-" piece per segment).
    /// </summary>
    private static TimeSpan ParseAbsenceInfoValue(string? absenceInfo)
    {
        if (string.IsNullOrWhiteSpace(absenceInfo) || absenceInfo.Trim() == " ")
        {
            return TimeSpan.Zero;
        }

        var total = TimeSpan.Zero;
        var segments = absenceInfo.Split('|');
        foreach (var segment in segments)
        {
            // For a segment like "Medical - 02:00", the last dash piece "02:00" adds 2h. A last
            // piece that is not a valid time of day adds nothing, including hours above 23.
            var tokens = segment.Split('-');
            if (tokens.Length == 0)
            {
                continue;
            }

            var lastToken = tokens[tokens.Length - 1].Trim();
            if (DateTime.TryParse(lastToken, CultureInfo.InvariantCulture, DateTimeStyles.None, out var timeOfDay))
            {
                total = total.Add(new TimeSpan(timeOfDay.Hour, timeOfDay.Minute, timeOfDay.Second));
            }
        }

        return total;
    }

    /// <summary>
    /// Fallback parser for "HH:mm" tokens that are not a valid time of day (e.g. hours above 23).
    /// </summary>
    private static TimeSpan ParseHourMinuteToken(string value)
    {
        var separator = value.IndexOf(':');
        if (separator < 0)
        {
            return TimeSpan.Zero;
        }

        if (!int.TryParse(value.Substring(0, separator), NumberStyles.Integer, CultureInfo.InvariantCulture, out var hours)
            || !int.TryParse(value.Substring(separator + 1, 2), NumberStyles.Integer, CultureInfo.InvariantCulture, out var minutes))
        {
            return TimeSpan.Zero;
        }

        // Hours are not capped here, so "30:15" yields 30h 15m.
        return new TimeSpan(hours, minutes, 0);
    }

    /// <summary>
    /// Days are folded into the hour count and seconds are dropped. So 1d 2h 5m 40s formats as
    /// "26:05", and zero formats as "00:00".
    /// </summary>
    private static string FormatTimeSpan(TimeSpan timeSpan)
    {
        var hours = timeSpan.Hours;
        if (timeSpan.Days > 0)
        {
            hours += timeSpan.Days * 24;
        }

        return hours.ToString("00", CultureInfo.InvariantCulture) + ":" + timeSpan.Minutes.ToString("00", CultureInfo.InvariantCulture);
    }
}
