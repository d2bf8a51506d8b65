using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AppsVersion")]
    public class AppVersionDto
    {
        public string App { get; set; }
        /// <summary>The key its callers pass (CrudService.Get with the hardware ID); idAppsVersion is the table's own default.</summary>
        [Key]
        public string HardwareID { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Version { get; set; }
    }
}
