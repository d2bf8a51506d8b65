/*
 * A row linking one user to one cost center by their two ids, tagged with the UsersCostCenter
 * table.
 */
using System;
using System.Collections.Generic;

using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("UsersCostCenter")]
    public class UserCostCenterDto
    {
        [Key]
        public Guid IdUsersCostCenter { get; set; }
        public Guid IdCostCenter { get; set; }
        public Guid IdUsers { get; set; }
    }
}
