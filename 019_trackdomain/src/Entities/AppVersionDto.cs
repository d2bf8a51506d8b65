using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AppsVersion")]
    public class AppVersionDto
    {
        [Key]
        public Guid IdAppsVersion { get; set; }
        public string App { get; set; }
        public string HardwareID { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Version { get; set; }
    }
}
