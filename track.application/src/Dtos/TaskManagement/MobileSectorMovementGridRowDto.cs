/*
 * Adds IdEmployeesThatStarted and two icon-name strings to the inherited sector dashboard movement
 * row, each defaulting to empty.
 */
namespace track.application.Dtos.TaskManagement
{
    public class MobileSectorMovementGridRowDto : SectorDashboardMovementRowDto
    {
        public string IdEmployeesThatStarted { get; set; } = string.Empty;
        public string IconNameT { get; set; } = string.Empty;
        public string IconNameM { get; set; } = string.Empty;
    }
}
