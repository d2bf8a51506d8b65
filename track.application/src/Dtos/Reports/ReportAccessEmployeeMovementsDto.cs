/*
 * Carries one access movement of an employee, with the same members as the device movement row:
 * identity, department, movement type and direction, device, location and timestamp.
 */
using System;

namespace track.application.Dtos.Reports
{
    public sealed class ReportAccessEmployeeMovementsDto
    {
        public int Number { get; set; }
        public Guid IdEmployees { get; set; } = Guid.Empty;
        public string Name { get; set; } = "";
        public string DepartmentName { get; set; } = "";
        public string MovimentsType { get; set; } = "";
        /// <summary>
        /// Date defaults to DateTime.Now, in local time, when the object is constructed.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;
        public string DeviceName { get; set; } = "";
        public string MovimentDirection { get; set; } = "";
        public string Location { get; set; } = "";
    }
}
