/*
 * A panel entry of a role's dashboard layout: the same position and size fields as
 * DashboardResolvedPanel but no MinSizeY, plus a Visible flag.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardRoleLayoutPanel
    {
        public int Column { get; set; }
        public string Id { get; set; } = string.Empty;
        public int Row { get; set; }
        public int SizeX { get; set; }
        public int SizeY { get; set; }
        public bool Visible { get; set; }
    }
}
