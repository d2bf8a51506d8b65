namespace track.domain.Enums
{
    /// <summary>
    /// An employee record's pending approval (Employees.TypeOfApproval), as the approvals page
    /// reads it: 1 new, 2 changed, 3 enabled/disabled, 4 removed; 0 none pending.
    /// </summary>
    public enum EmployeeTypeOfApprovalParameterEnum
    {
        NoApproval = 0,
        PendingNew = 1,
        PendingModification = 2,
        PendingRemove = 4
    }
}
