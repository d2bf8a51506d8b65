using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("TimeZones")]
    public class TimeZoneDto
    {
        [Key]
        public Guid IdTimeZones { get; set; }
        public bool Active { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
        /// <summary>Numbered by the database when the time zone is stored (identity): read, never written.</summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Number { get; set; }
    }
}
