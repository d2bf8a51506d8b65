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
        /// <summary>The service's id as the portal's pages name it: the key (the table also keeps it in its own column).</summary>
        public Guid Id_ScalesServices { get => IdScalesServices; set => IdScalesServices = value; }
        public Guid IdService { get; set; }
        public int MaxEmpQuant { get; set; }
        public int MinEmpQuant { get; set; }
        public string Name { get; set; }
        public int NumberOfHoursPerWorkingDay { get; set; }
        public bool UserScales { get; set; }
    }
}
