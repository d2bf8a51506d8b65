/*
 * Keys one FingerPrint row by IdFingerPrint and carries its nullable DeletedAt time.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("FingerPrint")]
    public class FingerPrintDto
    {
        [Key]
        public Guid IdFingerPrint { get; set; }
        public DateTime? DeletedAt { get; set; }
    }
}
