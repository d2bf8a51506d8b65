/*
 * Carries one employee access movement with its device and direction.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class ReportAccessMovementsDto
    {
        public int Number { get; set; }
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public string DepartmentName { get; set; } = "";
        public DateTime Date { get; set; } = DateTime.Now;
        /// <summary>
        /// Date2 is computed from Date on each read and keeps only the calendar day at midnight,
        /// e.g. 14:35 gives 00:00 of that day. It has no setter.
        /// </summary>
        public DateTime Date2 => Date.Date;
        public string DeviceName { get; set; } = "";
        public string MovimentDirection { get; set; } = "";
    }
}
