/*
 * Tagged for the EmployeeWorkCity table, this class assigns an employee to a city over a date
 * span, with creation and optional update times.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeWorkCity")]
    public class EmployeeWorkCityDto
    {
        /// <summary>
        /// The key is named Id, not IdEmployeeWorkCity.
        /// </summary>
        [Key]
        public Guid Id { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Not nullable, so an open span still holds the GetMinimunDate value unless set.
        /// </summary>
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdCity { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// Nothing here orders StartDate before EndDate.
        /// </summary>
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Nullable, unlike CreatedAt.
        /// </summary>
        public DateTime? UpdatedAt { get; set; }
    }
}
