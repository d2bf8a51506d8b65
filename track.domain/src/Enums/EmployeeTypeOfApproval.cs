namespace track.domain.Enums
{
    /// <summary>
    /// Employees.typeOfApproval. The SQL of the data layers selects the employees that are
    /// processed with "typeOfApproval IN (0, 3, 4)", the three values below.
    /// </summary>
    public enum EmployeeTypeOfApproval
    {
        WithoutApproval = 0,
        Mandatory = 3,
        HourBankAndByRequest = 4
    }
}
