using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class PrimaveraMapSchedulesDto
    {
        public DateTime Date { get; set; }
        public int Number { get; set; }
    }
}
