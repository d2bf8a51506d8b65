/*
 * Carries a single flag also present on EmployeeParameterSettings under the same name.
 */
using System;
using System.Collections.Generic;

namespace track.domain.Entities
{
    public class EmployeeParametersDto
    {
        public bool RejectedMovementsOutsideScheduleCreateMovementOnSchedule { get; set; }
    }
}
