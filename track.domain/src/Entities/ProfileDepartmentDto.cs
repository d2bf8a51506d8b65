/*
 * Links a profile to a department through IdProfile and IdDepartment, and carries its own
 * IdProfileDepartments id.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ProfileDepartmentDto
    {
        public Guid IdDepartment { get; set; }
        public Guid IdProfile { get; set; }
        public Guid IdProfileDepartments { get; set; }
    }
}
