/*
 * Holds one day's five text values of a week view row, the unit that GetDayCell returns and
 * ApplyDayCell takes.
 */
namespace track.application.Dtos.TaskManagement
{
    public class TaskManagementWeekViewDayCellDto
    {
        public string Date { get; set; } = string.Empty;
        public string Movements { get; set; } = string.Empty;
        public string Employees { get; set; } = string.Empty;
        public string Hours { get; set; } = string.Empty;
        public string Tasks { get; set; } = string.Empty;
    }
}
