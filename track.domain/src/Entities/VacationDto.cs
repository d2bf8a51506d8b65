using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Vacations")]
    public class VacationDto
    {
        [Key]
        public Guid IdVacations { get; set; }
        public bool Approved { get; set; }
        public bool ApprovedByAdmin { get; set; }
        public bool ApprovedBySuperior { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateOfProccess { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public DateTime EndDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime EndDay { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        public int IdLicenseTypes { get; set; }
        public int IdMovementReason { get; set; }
        public Guid? IdVacationsType { get; set; }
        /// <summary>A row built in memory and not yet added; not stored (a stored true made every later save add it again).</summary>
        [NotMapped]
        public bool IsNew { get; set; }
        public float NumberDays { get; set; }
        public string Observations { get; set; }
        public bool Old { get; set; }
        public DateTime StartDate { get; set; } = AppConstants.GetMinimunDate();
        public DateTime StartDay { get; set; } = AppConstants.GetMinimunDate();
        public Guid TypeVacation { get; set; }
        public DateTime? UpdatedAt { get; set; }
        /// <summary>The approval filter of the vacation queries: 1 keeps the approved ones.</summary>
        public enum VacationStatuses
        {
            Approved = 1
        }
    }
}
