/*
 * Tagged for the ExpenseApprovals table, this class records one approval step for an expense: who,
 * at which level, when and whether it passed.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("ExpenseApprovals")]
    public class ExpenseApprovalDto
    {
        [Key]
        public Guid IdExpenseApprovals { get; set; }
        /// <summary>
        /// Starts at the GetMinimunDate value, so an unset date is not null.
        /// </summary>
        public DateTime ApprovalDate { get; set; } = AppConstants.GetMinimunDate();
        /// <summary>
        /// Plain int level with no range check here.
        /// </summary>
        public int ApprovalLevel { get; set; }
        /// <summary>
        /// A bool, so only approved or not; false by default.
        /// </summary>
        public bool ApprovalStatus { get; set; }
        public Guid IdEmployees { get; set; }
        /// <summary>
        /// Points at the expense being approved, beside IdEmployees for the approver.
        /// </summary>
        public Guid IdExpenses { get; set; }
    }
}
