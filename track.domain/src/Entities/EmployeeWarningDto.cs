using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeWarnings")]
    public class EmployeeWarningDto
    {
        [Key]
        public Guid IdEmployeeWarnings { get; set; }
        // When the notice was given to the employee (the reading report lists a period's notices by it).
        public DateTime? CreatedAt { get; set; }
        public DateTime DateReaded { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdWarnings { get; set; }
        public bool Readed { get; set; }
    }
}
