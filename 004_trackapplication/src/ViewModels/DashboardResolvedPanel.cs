using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardResolvedPanel
    {
        public string Column { get; set; } = string.Empty;
        public Guid Id { get; set; }
        public string MinSizeY { get; set; } = string.Empty;
        public string Row { get; set; } = string.Empty;
        public string SizeX { get; set; } = string.Empty;
        public string SizeY { get; set; } = string.Empty;
    }
}
