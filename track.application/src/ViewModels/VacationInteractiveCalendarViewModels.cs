using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;
using track.domain.Entities;

namespace track.application.ViewModels
{
    public sealed class VacationInteractiveCalendarMonth
    {
        /// <summary>
        /// Month number; Name is the display label. Both are init-only, so they are fixed after
        /// construction.
        /// </summary>
        public int Month { get; init; }

        public string Name { get; init; } = string.Empty;

        public List<VacationInteractiveCalendarDay> Days { get; init; } = new List<VacationInteractiveCalendarDay>();
    }

    public sealed class VacationInteractiveCalendarDay
    {
        public DateTime Date { get; init; }

        public int Day { get; init; }

        /// <summary>
        /// Kind as loaded. Kind may be changed by user interaction, and IsPending compares the two.
        /// </summary>
        public VacationCalendarDayKind OriginalKind { get; set; }

        public VacationCalendarDayKind Kind { get; set; }

        public VacationDto? Vacation { get; set; }

        public AbsenceWithReasonDto? ShowInVacationsAbsence { get; set; }

        public bool HasSchedule { get; set; }

        public bool IsHoliday { get; set; }

        /// <summary>
        /// Dia em que outro funcionário do mesmo departamento pediu férias que ultrapassaram o limite (ou estão por
        /// aprovar) — o próprio dia aparece a tracejado no visual interativo.
        /// </summary>
        public bool HasDepartmentVacationConflict { get; set; }

        /// <summary>
        /// True once Kind differs from the kind loaded, including an edit that has not been saved
        /// yet.
        /// </summary>
        public bool IsPending => OriginalKind != Kind;

        /// <summary>
        /// The three half-day kinds count as 0.5. Every other kind, including ones that are not
        /// vacation days, counts as 1, so callers should only sum days that hold a vacation.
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

        public string DayOfWeekText { get; init; } = string.Empty;

        /// <summary>
        /// Defaults to true, so a day allows interaction unless the builder clears it.
        /// </summary>
        public bool CanInteract { get; set; } = true;

        /// <summary>
        /// No calendário interativo o click pode fazer toggle imediato sem popup quando esta flag é false.
        /// </summary>
        public bool CanMarkBySchedule { get; set; } = true;

        /// <summary>
        /// Nomes dos funcionários do mesmo departamento com conflito neste dia (ou textos informativos), para preencher a caixa aparecida ao sobrepor o ecrã.
        /// </summary>
        public string DepartmentVacationConflictText { get; set; } = string.Empty;
    }
}
