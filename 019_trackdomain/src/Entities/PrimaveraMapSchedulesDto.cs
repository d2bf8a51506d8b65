using System;
using System.Collections.Generic;
using System.Data;

namespace track.domain.Entities
{
    public class PrimaveraMapSchedulesDto
    {
        public DateTime Date { get; set; }
        public string MovType { get; set; }
        public DataRow Number { get; set; }
        public string TaskManagementCode { get; set; }
    }
}
