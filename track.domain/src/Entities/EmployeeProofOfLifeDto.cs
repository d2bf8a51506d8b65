/*
 * Tagged for the EmployeesProofOfLife table, this class records one proof-of-life entry for an
 * employee: scheduled, actual and next dates, a validity flag and notes.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("EmployeesProofOfLife")]
    public class EmployeeProofOfLifeDto
    {
        /// <summary>
        /// The key is named Id rather than following the IdTableName pattern of most siblings.
        /// </summary>
        [Key]
        public Guid Id { get; set; }
        /// <summary>
        /// All three dates start at the GetMinimunDate value, so an unset date never reads as null.
        /// </summary>
        public DateTime DateNextProofOfLife { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateProofOfLife { get; set; } = AppConstants.GetMinimunDate();
        public DateTime DateRealProofOfLife { get; set; } = AppConstants.GetMinimunDate();
        public DateTime? DeletedAt { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// Free text; null when unset.
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// Defaults to false until a caller sets it.
        /// </summary>
        public bool Valid { get; set; }
    }
}
