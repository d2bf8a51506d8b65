/*
 * Carries the period, display flags, logic context, section and requested employee ids from the
 * data provider to the mapper. Every property is init-only, so values are fixed once the object is
 * built.
 */
namespace track.application.Reporting.Advanced
{
    using System;
    using System.Collections.Generic;
    using track.application.Interfaces;

    public sealed class AdvancedDailySummaryMapOptions
    {
        public DateTime StartDate { get; init; }

        public DateTime EndDate { get; init; }

        public bool FillAllDaysInPeriod { get; init; }

        public bool ShowAbsencesColor { get; init; }

        public ILogicContext Logic { get; init; }

        public AdvancedDailySummarySection Section { get; init; }

        public IReadOnlyList<Guid> RequestedEmployeeIds { get; init; } = Array.Empty<Guid>();
    }
}
