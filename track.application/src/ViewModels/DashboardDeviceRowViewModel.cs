/*
 * One device row for the dashboard; connection state appears as both the IsConnected flag and
 * ConnectedIconUrl, and the last communication time is display text.
 */
using System;
using System.Collections.Generic;

namespace track.application.ViewModels
{
    public class DashboardDeviceRowViewModel
    {
        public string ConnectedIconUrl { get; set; } = string.Empty;
        public Guid IdDevices { get; set; }
        public string IpAddress { get; set; } = string.Empty;
        public bool IsConnected { get; set; }
        public string LastCommunicationDisplay { get; set; } = string.Empty;
        public string ModelImageUrl { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
    }
}
