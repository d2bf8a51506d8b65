using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ConfigurationDto
    {
        public string AlertsWhenMovements { get; set; }
        public bool AllowEmployeesChangeBackVacations { get; set; }
        public string DifferentColorsWhenMovements { get; set; }
        public string DiscountVacationsIfWork { get; set; }
        public bool HasClock { get; set; }
        public string VacationsCantCancelApproved { get; set; }
        public int VacationsMinConsecutiveDays { get; set; }
        public string VacationsWithoutSchedule { get; set; }
    }
}
