using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("GroupsVisitors")]
    public class GroupVisitorDto
    {
        public Guid IdGroups { get; set; }
        public Guid IdVisitors { get; set; }
    }
}
