/*
 * Holds one MovimentsReasons row keyed by IdMovimentsReasons, with a name and a nullable deletion
 * time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("MovimentsReasons")]
    public class MovimentReasonDto
    {
        [Key]
        public Guid IdMovimentsReasons { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
