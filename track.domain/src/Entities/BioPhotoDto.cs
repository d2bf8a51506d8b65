/*
 * Holds one row of the BioPhoto table, carrying only its key and a nullable deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("BioPhoto")]
    public class BioPhotoDto
    {
        [Key]
        public Guid IdBioPhoto { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
