/*
 * Carries one per-day row of the accumulated per-device report, filled column by column by
 * MapAccumulatedPerDeviceRows.
 */
using System;

namespace track.application.Dtos.Reports
{
    public  sealed class ReportAccumulatedPerDeviceRowDto
    {
        public Guid IdDevices { get; set; }
        /// <summary>
        /// PhotoUrl is not read by that mapper, so it keeps its empty default unless it is assigned
        /// afterwards.
        /// </summary>
        public string PhotoUrl { get; set; } = "";
        public string DeviceName { get; set; } = "";
        public string Name { get; set; } = "";
        public string DepName { get; set; } = "";
        public string EfectiveHours { get; set; } = "";
        public Guid IdEmployees { get; set; }
        public int Number { get; set; }
        public string Date { get; set; } = "";
        public string WeekDayName { get; set; } = "";
        public int WeekCalc { get; set; }
        public string MovEntry1 { get; set; } = "";
        public string MovExit1 { get; set; } = "";
        public string ExtraInfo { get; set; } = "";
        public float EfectiveMinutes { get; set; } 
    }
}
