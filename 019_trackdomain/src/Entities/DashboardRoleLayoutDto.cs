using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("DashboardRoleLayout")]
    public class DashboardRoleLayoutDto
    {
        [Key]
        public Guid IdDashboardRoleLayout { get; set; }
        public bool AllowUserChange { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DashboardKey { get; set; }
        public Guid IdRoles { get; set; }
        public string LayoutJson { get; set; }
        public DateTime UpdatedAt { get; set; }
    }
}
