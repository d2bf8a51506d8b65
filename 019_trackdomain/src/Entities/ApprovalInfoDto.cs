using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class ApprovalInfoDto
    {
        public bool HasApproved { get; set; }
    }
}
