using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ConfigurationDto
    {
        public bool AllowEmployeesChangeBackVacations { get; set; }
        public bool HasClock { get; set; }
        public int VacationsMinConsecutiveDays { get; set; }
    }
}
