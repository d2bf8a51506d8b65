namespace track.application.Models;

/// <summary>
/// The kinds of employee data that EmployeeDataTransferRepository previews and moves.
/// </summary>
public enum EmployeeDataTransferKind
{
    Movements,
    Card,
    Face,
    Faciall,
    FingerPrint,
    Palm,
    Bio
}
