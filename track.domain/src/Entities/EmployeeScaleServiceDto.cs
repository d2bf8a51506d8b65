/*
 * Tagged for the EmployeesScalesServices table, this class assigns an employee to a scale service
 * over a date span with a percentage, plus creation, update and deletion times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesScalesServices")]
    public class EmployeeScaleServiceDto
    {
        [Key]
        public Guid IdEmployeesScalesServices { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        /// <summary>
        /// StartDate and EndDate both start at the GetMinimunDate value; nothing here orders them.
        /// </summary>
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Named with an underscore, unlike the other Id properties.
        /// </summary>
        public Guid Id_ScalesServices { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// A string, so any numeric percentage must be parsed by the reader.
        /// </summary>
        public string Percentage { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Nullable, unlike CreatedAt, which is never null.
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
    }
}
