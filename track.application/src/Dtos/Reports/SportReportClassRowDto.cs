using System;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// A sport class row of the classes report, read by name from its SQL; the report prints the
    /// start and stop times through the display members.
    /// </summary>
    public class SportReportClassRowDto
    {
        public Guid IdSportClasses { get; set; }
        public string Name { get; set; } = string.Empty;
        public DateTime? Start { get; set; }
        public DateTime? Stop { get; set; }
        public string DaysWeek { get; set; } = string.Empty;
        public int MaxUsers { get; set; }
        public int Users { get; set; }

        public string StartTimeDisplay => Start?.ToString("HH:mm") ?? string.Empty;
        public string StopTimeDisplay => Stop?.ToString("HH:mm") ?? string.Empty;
    }
}
