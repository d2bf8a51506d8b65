using System;
using System.Collections.Generic;

namespace track.application.Helpers
{
    public class ClientAuditContext
    {
        public string Browser { get; set; } = string.Empty;
        public string Device { get; set; } = string.Empty;
        public string IpAddress { get; set; } = string.Empty;
    }
}
