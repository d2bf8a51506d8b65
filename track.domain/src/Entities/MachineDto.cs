/*
 * Keys one Machines row by IdMachines; its Active field is an int, not a bool.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;

namespace track.domain.Entities
{
    [TableName("Machines")]
    public class MachineDto
    {
        public int Active { get; set; }
        [Key]
        public Guid IdMachines { get; set; }
    }
}
