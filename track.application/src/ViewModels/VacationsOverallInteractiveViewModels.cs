/*
 * Models the overall vacations grid: each month holds rows and each row holds its days. A row can
 * be an employee row or a total row, marked by IsTotalRow and TotalKind. A day carries its
 * calendar state and can also be flagged as a read-only aggregate with its own display text.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public sealed class VacationsOverallInteractiveMonth
    {
        public int Month { get; set; }

        public string Name { get; set; } = string.Empty;

        public List<VacationsOverallInteractiveRow> Rows { get; set; } = new List<VacationsOverallInteractiveRow>();
    }

    public sealed class VacationsOverallInteractiveRow : IHasEmployeeDisplayInfo
    {
        public Guid IdEmployee { get; set; }

        public int Number { get; set; }

        public string Name { get; set; } = string.Empty;

        public string PhotoUrl { get; set; } = string.Empty;

        public string DepartmentName { get; set; } = string.Empty;

        /// <summary>
        /// IsTotalRow and TotalKind are set independently; nothing here keeps TotalKind null on
        /// employee rows.
        /// </summary>
        public bool IsTotalRow { get; set; }

        public VacationsOverallTotalRowKind? TotalKind { get; set; }

        public List<VacationsOverallInteractiveDay> Days { get; set; } = new List<VacationsOverallInteractiveDay>();
    }

    public sealed class VacationsOverallInteractiveDay
    {
        public int Day { get; set; }

        public DateTime Date { get; set; }

        public VacationCalendarDayKind OriginalKind { get; set; }

        public VacationCalendarDayKind Kind { get; set; }

        public VacationDto? Vacation { get; set; }

        public AbsenceWithReasonDto? ShowInVacationsAbsence { get; set; }

        public bool IsHoliday { get; set; }

        public bool HasSchedule { get; set; }

        public string DayOfWeekText { get; set; } = string.Empty;

        /// <summary>
        /// Both interaction flags default to true, so a day stays editable unless the builder turns
        /// them off.
        /// </summary>
        public bool CanInteract { get; set; } = true;

        public bool CanMarkBySchedule { get; set; } = true;

        public bool IsReadOnlyAggregate { get; set; }

        public string AggregateDisplay { get; set; } = string.Empty;

        /// <summary>
        /// A day counts as pending whenever its current Kind differs from the Kind it was loaded
        /// with.
        /// </summary>
        public bool IsPending => OriginalKind != Kind;

        /// <summary>
        /// Each of the three half-day kinds counts 0.5, and every other kind, including
        /// non-vacation ones, counts 1, so the days must be filtered by kind before they are
        /// summed.
        /// </summary>
        public double NumberDays
        {
            get
            {
                switch (Kind)
                {
                    case VacationCalendarDayKind.MarkedHalfDay:
                    case VacationCalendarDayKind.ApprovedHalfDay:
                    case VacationCalendarDayKind.InApprovalHalfDay:
                        return 0.5;
                    default:
                        return 1;
                }
            }
        }
    }
}
