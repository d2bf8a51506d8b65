using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("VacationType")]
    public class VacationTypeDto
    {
        [Key]
        public Guid IdVacationType { get; set; }
        public string VacationsDescription { get; set; }
    }
}
