/*
 * Carries two flags, Done and IsAvailable, with no table attribute.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class TaskManagementSectorDto
    {
        public bool Done { get; set; }
        public bool IsAvailable { get; set; }
    }
}
