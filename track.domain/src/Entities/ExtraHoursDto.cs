using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ExtraHoursDto
    {
        public string DepartmentDescription { get; set; }
        public string EmployeeName { get; set; }
        public string ExtraHoursCode { get; set; }
        public string ExtraHoursDescription { get; set; }
        /// <summary>The stored extra hour (ExtraHours) the row shows, and its day: the PHC overtime screen's Id and Date columns.</summary>
        public Guid Id { get; set; }
        public DateTime Date { get; set; }
        public int Number { get; set; }
        public string QtdMinutes { get; set; }
    }
}
