using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MovimentsFromDevice")]
    public class MovimentFromDeviceDto
    {
        [Key]
        public Guid IdMovimentsFromDevice { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime DwDate { get; set; }
    }
}
