/*
 * Record with a TableName attribute for Scale: assigns a schedule to an employee on a date within
 * a scales service; the date starts at AppConstants.GetMinimunDate().
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Scale")]
    public class ScaleDto
    {
        [Key]
        public Guid IdScale { get; set; }
        public DateTime Date { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdSchedules { get; set; }
    }
}
