/*
 * Row of the Contracts table: a named contract kind with type text, keyed by IdContract, with a
 * nullable DeletedAt.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Contracts")]
    public class ContractDto
    {
        public string ContractType { get; set; }
        public DateTime? DeletedAt { get; set; }
        [Key]
        public Guid IdContract { get; set; }
        public string Name { get; set; }
    }
}
