/// <summary>
/// Column ordinals of a Machines row as DataLayer.getAllMachinesEnabled returns it (SELECT * FROM
/// Machines, the columns of 016's schema in their order).
/// </summary>
public enum SearchMachineResult
{
    idMachines,
    active,
    canWorkWithoutEmployee,
    card,
    code,
    createdAt,
    deletedAt,
    done,
    iconBytes,
    iconName,
    idEmployeesThatStarted,
    idSectors,
    idTaskManagement,
    name,
    nameDevice,
    price,
    serialNumber,
    updatedAt
}
