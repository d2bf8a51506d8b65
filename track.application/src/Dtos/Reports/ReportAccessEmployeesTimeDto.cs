/*
 * Carries one employee's stay at a device: entry time, optional exit time and the total time as
 * text.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class ReportAccessEmployeesTimeDto
    {
        public int Number { get; set; }
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public string DepartmentName { get; set; } = "";
        public string DeviceName { get; set; } = "";
        public DateTime EntryMovement { get; set; } = DateTime.Now;
        /// <summary>
        /// ExitMovement is nullable but starts at the construction time, so it is null only when
        /// explicitly set to null.
        /// </summary>
        public DateTime? ExitMovement { get; set; } = DateTime.Now;
        public string TotalTime { get; set; } = "";
    }
}
