/*
 * Entity tagged for the Contracts table. Its key is IdContracts, and IdContract is a separate Guid
 * column, which is the name that EmployeeContractDto uses for its contract link.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Contracts")]
    public class ContractDto
    {
        [Key]
        public Guid IdContracts { get; set; }
        public string ContractType { get; set; }
        public DateTime? DeletedAt { get; set; }
        public Guid IdContract { get; set; }
        public string Name { get; set; }
    }
}
