using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class GroupVisitorDto
    {
        public Guid IdGroups { get; set; }
        public Guid IdVisitors { get; set; }
    }
}
