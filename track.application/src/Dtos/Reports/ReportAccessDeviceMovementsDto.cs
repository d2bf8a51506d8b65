/*
 * Carries one access movement row for a device report: employee number, id and name, department,
 * movement type and direction, device name, location and timestamp.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class ReportAccessDeviceMovementsDto
    {
        public int Number { get; set; }
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public string DepartmentName { get; set; } = "";
        public string MovimentsType { get; set; } = "";
        /// <summary>
        /// Date defaults to the local time at construction, so an unset Date still holds a
        /// plausible timestamp.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;
        public string DeviceName { get; set; } = "";
        public string MovimentDirection { get; set; } = "";
        public string Location { get; set; } = "";
    }
}
