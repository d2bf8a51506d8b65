/*
 * Plain pair linking a department to a schedule, with no table attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ScheduleDepartmentDto
    {
        public Guid IdDepartment { get; set; }
        public Guid IdSchedules { get; set; }
    }
}
