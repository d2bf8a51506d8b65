/*
 * Holds one row of the CardProfile table: a key and a name.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("CardProfile")]
    public class CardProfileDto
    {
        [Key]
        public Guid IdCardProfile { get; set; }
        public string Name { get; set; }
    }
}
