namespace track.domain.Constants
{
    /// <summary>Row kinds of the hours-by-department report.</summary>
    public enum HoursByDepartmentRowKind
    {
        Employee,
        DepartmentHeader,
        WeekTotal
    }
}
