/*
 * Holds one row of a movement-by-zone report: the employee's id, number, name and department, the
 * movement's name, the zone's name, and the date as text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class PortalReportingMovementByZoneRowViewModel
    {
        public string DateText { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public string MovementName { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int Number { get; set; }
        public string ZoneName { get; set; } = string.Empty;
    }
}
