/*
 * Holds one NewsType row keyed by IdNewsType, with a name and a nullable deletion time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("NewsType")]
    public class NewTypeDto
    {
        [Key]
        public Guid IdNewsType { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
