/*
 * Carries one visitor's stay at a device: entry time, optional exit time and total time as text.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class ReportAccessVisitorsTimeDto
    {
        public int Number { get; set; }
        public Guid IdVisitors { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public string DeviceName { get; set; } = "";
        public DateTime EntryMovement { get; set; } = DateTime.Now;
        /// <summary>
        /// ExitMovement starts at the construction time, so it is null only when explicitly
        /// assigned null.
        /// </summary>
        public DateTime? ExitMovement { get; set; } = DateTime.Now;
        public string TotalTime { get; set; } = "";
    }
}
