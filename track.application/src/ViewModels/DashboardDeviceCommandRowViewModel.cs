/*
 * One device command row for the dashboard: requested and completed times are text, IsDone is a
 * separate flag, and StatusIconUrl is a plain string.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardDeviceCommandRowViewModel
    {
        public string CompletedAt { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
        public Guid IdCommandsDevices { get; set; }
        public bool IsDone { get; set; }
        public string RequestedAt { get; set; } = string.Empty;
        public string StatusIconUrl { get; set; } = string.Empty;
    }
}
