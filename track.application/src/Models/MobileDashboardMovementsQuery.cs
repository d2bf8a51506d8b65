namespace track.application.Models;

/// <summary>
/// Pages the mobile dashboard's movements within a date range, taking 20 per page unless set.
/// </summary>
public sealed record MobileDashboardMovementsQuery
{
    public DateTime StartDate { get; init; }
    public DateTime EndDate { get; init; }
    public int Skip { get; init; }
    public int NumberOfMovements { get; init; } = 20;
    public Guid? SelectedEmployeeId { get; init; }
}
