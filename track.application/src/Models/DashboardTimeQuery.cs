/*
 * Holds the dashboard's time filters, and CreateDefault fills them from the local clock. Both
 * month dates fall on day 1 of the current month, the yearly fields take the current year, and the
 * weekly report takes today's ISO 8601 week.
 */
namespace track.application.Models;

public sealed record DashboardTimeQuery
{
    public Guid? SelectedEmployeeId { get; init; }
    public DateTime MonthlyResumeDate { get; init; }
    public int VacationYear { get; init; }
    public int WeeklyReportWeek { get; init; }
    public int WeeklyReportYear { get; init; }
    public DateTime PerformanceDate { get; init; }
    public int PerformanceChartYear { get; init; }

    public static DashboardTimeQuery CreateDefault()
    {
        var today = DateTime.Now;
        // WeeklyReportYear is the year of the Thursday in today's Monday-based week, so it matches
        // the ISO week; Monday 30 Dec 2024 gives week 1 of 2025.
        return new DashboardTimeQuery
        {
            SelectedEmployeeId = null,
            MonthlyResumeDate = new DateTime(today.Year, today.Month, 1),
            VacationYear = today.Year,
            WeeklyReportWeek = GetIsoWeek(today),
            WeeklyReportYear = today.AddDays(3 - ((int)today.DayOfWeek + 6) % 7).Year,
            PerformanceDate = new DateTime(today.Year, today.Month, 1),
            PerformanceChartYear = today.Year
        };
    }

    private static int GetIsoWeek(DateTime date)
    {
        var culture = System.Globalization.CultureInfo.InvariantCulture;
        var dow = culture.Calendar.GetDayOfWeek(date);
        // Moving Monday to Wednesday forward to Thursday lets GetWeekOfYear return the ISO week
        // number at year boundaries.
        if (dow == DayOfWeek.Monday || dow == DayOfWeek.Tuesday || dow == DayOfWeek.Wednesday)
            date = date.AddDays(3);
        return culture.Calendar.GetWeekOfYear(date, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
    }
}
