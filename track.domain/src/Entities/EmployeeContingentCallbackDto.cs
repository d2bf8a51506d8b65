/*
 * Carries a contingent key with a start and end date; it maps to no table.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeContingentCallbackDto
    {
        public Guid ContingentId { get; set; }
        public DateTime EndDate { get; set; }
        public DateTime StartDate { get; set; }
    }
}
