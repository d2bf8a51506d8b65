/*
 * Holds one employee's vacation-approval totals for a summary grid, plus the display fields of
 * IHasEmployeeDisplayInfo.
 */
using System;
using track.application.Interfaces;
using System.ComponentModel.DataAnnotations;

namespace track.application.ViewModels
{
    public class VacationApprovalSummaryViewModel : IHasEmployeeDisplayInfo
    {
        [Key]
        public Guid IdEmployee { get; set; }

        public int Number { get; set; }

        public float TotalVacationDays { get; set; }

        public float ApprovedVacationDays { get; set; }

        public float PendingVacationDays { get; set; }

        /// <summary>
        /// A stored flag, not computed from PendingVacationDays, so whoever fills the row must keep
        /// the two consistent.
        /// </summary>
        public bool IsFullyApproved { get; set; }

        public string Name { get; set; } = string.Empty;
        public string PhotoUrl { get; set; } = string.Empty;
        public string DepartmentName { get; set; } = string.Empty;
    }
}
