using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("EmployeesProofOfLife")]
    public class EmployeeProofOfLifeDto
    {
        [Key]
        public Guid Id { get; set; }
        public DateTime DateNextProofOfLife { get; set; }
        public DateTime DateProofOfLife { get; set; }
        public DateTime DateRealProofOfLife { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        public string Notes { get; set; }
        public bool Valid { get; set; }
    }
}
