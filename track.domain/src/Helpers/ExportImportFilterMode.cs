namespace track.domain.Helpers
{
    /// <summary>What a payroll export writes: everything, or one kind of record.</summary>
    public enum ExportImportFilterMode
    {
        All = 0,
        ExtraHours = 1,
        Absences = 2,
        Vacations = 3
    }
}
