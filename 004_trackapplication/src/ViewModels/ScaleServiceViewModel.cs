using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class ScaleServiceViewModel
    {
        public string Balance { get; set; } = string.Empty;
        public string ExpectedHours { get; set; } = string.Empty;
        public Guid IdEmployee { get; set; }
        public Guid IdSchedules { get; set; }
        public TimeSpan MonthHours { get; set; }
        public string NHoras { get; set; } = string.Empty;
        public string NTurnos { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public string NegativeHours { get; set; } = string.Empty;
        public int Number { get; set; }
        public string NumberOfHoursCompensation { get; set; } = string.Empty;
        public string NumberVacations { get; set; } = string.Empty;
        public string PositiveHours { get; set; } = string.Empty;
        public string RhEmployeeNumber { get; set; } = string.Empty;
        public string SundayDayOff { get; set; } = string.Empty;
        public string Tipo { get; set; } = string.Empty;
    }
}
