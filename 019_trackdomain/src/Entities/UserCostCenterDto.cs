using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class UserCostCenterDto
    {
        public Guid IdCostCenter { get; set; }
        public Guid IdUsers { get; set; }
    }
}
