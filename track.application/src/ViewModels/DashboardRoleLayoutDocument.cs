/*
 * Root document listing the panels of a role's dashboard layout.
 */
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public sealed class DashboardRoleLayoutDocument
    {
        public List<DashboardRoleLayoutPanel> Panels { get; set; } = new List<DashboardRoleLayoutPanel>();
    }
}
