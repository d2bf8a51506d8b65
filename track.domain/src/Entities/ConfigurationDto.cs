/*
 * Holds configuration switches for the clock, for movement alerts and colors, and for vacation
 * rules. It also holds the minimum number of consecutive vacation days as an int.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ConfigurationDto
    {
        public bool AlertsWhenMovements { get; set; }
        public bool AllowEmployeesChangeBackVacations { get; set; }
        public bool DifferentColorsWhenMovements { get; set; }
        public bool DiscountVacationsIfWork { get; set; }
        public bool HasClock { get; set; }
        public bool VacationsCantCancelApproved { get; set; }
        public int VacationsMinConsecutiveDays { get; set; }
        public bool VacationsWithoutSchedule { get; set; }
    }
}
