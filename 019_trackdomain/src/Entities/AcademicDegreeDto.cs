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
    }
}
