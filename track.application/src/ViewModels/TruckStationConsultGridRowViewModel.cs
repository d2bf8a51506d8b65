/*
 * Holds one row of a truck-station consult grid: the employee's display fields (number, name,
 * photo URL, department), the record's id, and the year and month, with the month also as display
 * text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class TruckStationConsultGridRowViewModel : track.application.Interfaces.IHasEmployeeDisplayInfo
    {
        public int Number { get; set; }
        public Guid IdEmployee { get; set; }
        public Guid IdTruckStation { get; set; }
        public int Month { get; set; }
        public string Name { get; set; } = string.Empty;
        public string MonthDisplay { get; set; } = string.Empty;
        public int Year { get; set; }
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
