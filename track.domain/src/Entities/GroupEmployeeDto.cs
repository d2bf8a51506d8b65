/*
 * Links one employee to one group as a GroupsEmployees row, which has its own key besides both
 * ids.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("GroupsEmployees")]
    public class GroupEmployeeDto
    {
        [Key]
        public Guid IdGroupsEmployees { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdGroups { get; set; }
    }
}
