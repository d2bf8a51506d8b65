using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("ScalesServices")]
    public class ScaleServiceDto
    {
        [Key]
        public Guid IdScalesServices { get; set; }
        public DateTime? DeletedAt { get; set; }
        public string Description { get; set; }
        public Guid Id_ScalesServices { get; set; }
        public Guid IdService { get; set; }
        public int MaxEmpQuant { get; set; }
        public int MinEmpQuant { get; set; }
        public string Name { get; set; }
        public int NumberOfHoursPerWorkingDay { get; set; }
        public bool UserScales { get; set; }
    }
}
