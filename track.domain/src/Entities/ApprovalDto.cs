/*
 * Holds one row of the Approval table for the record named by IdGeneral. It holds whether that
 * record is approved, the employees who approved it packed into one string, two integer approval
 * counters and the approval type as text.
 */
using System;
using System.Collections.Generic;
using track.domain.Attributes;
using track.domain.Constants;
using track.domain.Enums;

namespace track.domain.Entities
{
    [TableName("Approval")]
    public class ApprovalDto
    {
        [Key]
        public Guid IdApproval { get; set; }
        public bool Approved { get; set; }
        public DateTime CreatedAt { get; set; } = AppConstants.GetMinimunDate();
        public Guid IdApprovals { get; set; }
        public string IdEmployeesWhoApproved { get; set; }
        public Guid IdGeneral { get; set; }
        public int LevelOfApproval { get; set; }
        public int NumberOfApprovals { get; set; }
        public string TypeOfApproval { get; set; }
    }
}
