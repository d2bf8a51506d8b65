/*
 * Row of EmployeesBioPhoto linking an employee to a bio-photo row by key, with a nullable
 * DeletedAt.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesBioPhoto")]
    public class EmployeeBioPhotoDto
    {
        [Key]
        public Guid IdEmployeesBioPhoto { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdBioPhoto { get; set; }
        public Guid IdEmployees { get; set; }
    }
}
