/*
 * Keys one FaceVisibleLight row by IdFaceVisibleLight and carries its nullable DeletedAt time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("FaceVisibleLight")]
    public class FaceVisibleLightDto
    {
        [Key]
        public Guid IdFaceVisibleLight { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
