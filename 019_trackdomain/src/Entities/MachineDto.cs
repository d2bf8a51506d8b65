/*
 * Holds only an Active integer, with no table or key attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class MachineDto
    {
        public int Active { get; set; }
    }
}
