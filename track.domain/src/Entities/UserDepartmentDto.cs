/*
 * A row linking one user to one department by their ids, tagged with the UsersDepartment table,
 * with a nullable DeletedAt time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersDepartment")]
    public class UserDepartmentDto
    {
        [Key]
        public Guid IdUsersDepartment { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdDepartment { get; set; }
        public Guid IdUsers { get; set; }
    }
}
