namespace track.domain.Enums
{
    /// <summary>
    /// What the portal's SelectionTree control lists (its Type, set in the markup); the first is the default.
    /// </summary>
    public enum TreeType
    {
        DepartmentsEmployees,
        DepartmentsAll,
        DepartmentsEmployeesAll,
        DepartmentsEmployeesOfTheDepartment,
        CostCenter,
        CostCenterTask,
        WarningsEmployees,
        SectorsMovements,
        CanteenPlatesType,
        CanteenPlates,
        RemovalsCanteen
    }
}
