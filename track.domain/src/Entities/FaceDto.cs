/*
 * Keys one Face row by IdFace and carries its nullable DeletedAt time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Face")]
    public class FaceDto
    {
        [Key]
        public Guid IdFace { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
