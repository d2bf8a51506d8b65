/*
 * Tagged for the Expenses table, this class stores one employee expense request: type,
 * description, requested and approved amounts, status, approval level, paid flag and dates.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;

namespace track.domain.Entities
{
    [TableName("Expenses")]
    public class ExpenseDto
    {
        [Key]
        public Guid Id { get; set; }
        public int ApprovalLevel { get; set; }
        /// <summary>
        /// Decimal, kept apart from RequestedValue; nothing here caps it at the requested amount.
        /// </summary>
        public decimal ApprovedValue { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable yet initialised to the GetMinimunDate value, so a new instance is not null
        /// until a caller sets it to null.
        /// </summary>
        public DateTime? ExpectedPaymentDate { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdEmployees { get; set; }
        public Guid IdExpenseTypes { get; set; }
        /// <summary>
        /// Independent of Status; neither is derived from the other here.
        /// </summary>
        public bool Paid { get; set; }
        public DateTime RequestDate { get; set; } = AppConstants.GetMinimunDate();
        public decimal RequestedValue { get; set; }
        /// <summary>
        /// Plain int code with no range check.
        /// </summary>
        public int Status { get; set; }
    }
}
