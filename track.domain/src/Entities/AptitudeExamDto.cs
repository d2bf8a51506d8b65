/*
 * Holds one row of the AptitudeExams table: a named exam kind with a nullable deletion stamp.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AptitudeExams")]
    public class AptitudeExamDto
    {
        [Key]
        public Guid IdAptitudeExams { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Name { get; set; }
    }
}
