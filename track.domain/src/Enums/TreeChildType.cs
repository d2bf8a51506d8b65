namespace track.domain.Enums
{
    public enum TreeChildType
    {
        All,
        department,
        employee,
        costcenter,
        tasks,
        CanteenPlateType,
        CanteenPlate,
        Food = CanteenPlate,
        Department = department,
        Departments = department,
        Employee = employee,
        Task = tasks
    }
}
