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
        public int Port { get; set; }
    }
}
