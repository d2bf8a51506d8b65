/*
 * Holds the criteria for a performance survey dashboard query, including a period, survey and
 * subject-employee id lists, a recurrence type, a status filter and an alert horizon.
 */
using System;
using System.Collections.Generic;
using track.domain.Enums;

namespace track.application.Models
{
    public class PerformanceSurveyDashboardFilter
    {
        public DateTime PeriodFilterStart { get; set; }
        public DateTime PeriodFilterEnd { get; set; }
        /// <summary>
        /// The id lists start as empty arrays, not null, so callers can enumerate them without a
        /// null check.
        /// </summary>
        public IReadOnlyList<Guid> SurveyIds { get; set; } = Array.Empty<Guid>();
        public int? RecurrenceType { get; set; }
        public IReadOnlyList<Guid> SubjectEmployeeIds { get; set; } = Array.Empty<Guid>();
        public MySurveyAssignmentFilter StatusFilter { get; set; }
        public int AlertExpiringWithinDays { get; set; } = 3;
    }
}
