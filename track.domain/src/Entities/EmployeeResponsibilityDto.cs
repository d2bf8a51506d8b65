/*
 * Tagged for the EmployeeResponsibility table, this class links one employee to one responsibility
 * and records when the link was created.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeeResponsibility")]
    public class EmployeeResponsibilityDto
    {
        [Key]
        public Guid IdEmployeeResponsibility { get; set; }
        /// <summary>
        /// Starts at the GetMinimunDate value rather than the current time.
        /// </summary>
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Singular IdEmployee, like EmployeePictureDto.
        /// </summary>
        public Guid IdEmployee { get; set; }
        public Guid IdResponsibility { get; set; }
    }
}
