/*
 * Links one visitor to one group as a GroupsVisitors row, which has its own key besides both ids.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("GroupsVisitors")]
    public class GroupVisitorDto
    {
        [Key]
        public Guid IdGroupsVisitors { get; set; }
        public Guid IdGroups { get; set; }
        public Guid IdVisitors { get; set; }
    }
}
