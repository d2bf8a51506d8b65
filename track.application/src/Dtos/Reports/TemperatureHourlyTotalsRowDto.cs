using System;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class TemperatureHourlyTotalsRowDto
    {
        public int Total { get; set; }
        public int Hour0 { get; set; }
        public int Hour1 { get; set; }
        public int Hour2 { get; set; }
        public int Hour3 { get; set; }
        public int Hour4 { get; set; }
        public int Hour5 { get; set; }
        public int Hour6 { get; set; }
        public int Hour7 { get; set; }
        public int Hour8 { get; set; }
        public int Hour9 { get; set; }
        public int Hour10 { get; set; }
        public int Hour11 { get; set; }
        public int Hour12 { get; set; }
        public int Hour13 { get; set; }
        public int Hour14 { get; set; }
        public int Hour15 { get; set; }
        public int Hour16 { get; set; }
        public int Hour17 { get; set; }
        public int Hour18 { get; set; }
        public int Hour19 { get; set; }
        public int Hour20 { get; set; }
        public int Hour21 { get; set; }
        public int Hour22 { get; set; }
        public int Hour23 { get; set; }
        public DateTime ReportDate { get; set; }
        public string RowType { get; set; } = string.Empty;
    }
}
