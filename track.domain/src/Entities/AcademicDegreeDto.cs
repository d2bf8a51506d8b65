/*
 * Maps a row of the AcademicDegree table: a name and description, a nullable DeletedAt, and a key,
 * IdAcademicDegree, that is itself nullable.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("AcademicDegree")]
    public class AcademicDegreeDto
    {
        [Key]
        public Guid? IdAcademicDegree { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
    }
}
