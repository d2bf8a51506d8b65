/*
 * Row of the DashboardRoleLayout table: a layout kept as JSON text for one role and one dashboard
 * key, with an AllowUserChange flag and CreatedAt preset from AppConstants.GetMinimunDate.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("DashboardRoleLayout")]
    public class DashboardRoleLayoutDto
    {
        [Key]
        public Guid IdDashboardRoleLayout { get; set; }
        public bool AllowUserChange { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public string DashboardKey { get; set; }
        public Guid IdRoles { get; set; }
        public string LayoutJson { get; set; }
        public DateTime? UpdatedAt { get; set; }
    }
}
