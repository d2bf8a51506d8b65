/*
 * Holds one dated entry with a MovType string, an integer Number and a TaskManagementCode, with no
 * table attributes.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class PrimaveraMapSchedulesDto
    {
        public DateTime Date { get; set; }
        public string MovType { get; set; }
        public int Number { get; set; }
        public string TaskManagementCode { get; set; }
    }
}
