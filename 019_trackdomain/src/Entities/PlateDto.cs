using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Plates")]
    public class PlateDto
    {
        [Key]
        public Guid IdPlates { get; set; }
        public DateTime CreatedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public Guid IdVisitors { get; set; }
        public string Plate { get; set; }
    }
}
