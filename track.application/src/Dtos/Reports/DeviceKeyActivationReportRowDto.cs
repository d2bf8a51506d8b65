using System;

namespace track.application.Dtos.Reports
{
    /// <summary>
    /// A row read by name from the SQL of its repository query.
    /// </summary>
    public class DeviceKeyActivationReportRowDto
    {
        public DateTime Date { get; set; }
        public string Description { get; set; } = string.Empty;
        public string DeviceName { get; set; } = string.Empty;
    }
}
