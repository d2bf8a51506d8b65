/*
 * Holds the dashboard's attendance counts by status as display strings. All of them default to
 * "0", so an instance that is never filled shows zeros rather than empty text.
 */
namespace track.application.ViewModels
{
    public sealed class DashboardStatisticsCountsViewModel
    {
        public string EmployeesIn { get; set; } = "0";
        public string EmployeesLate { get; set; } = "0";
        public string EmployeesLateOut { get; set; } = "0";
        public string EmployeesOnBreak { get; set; } = "0";
        public string EmployeesFault { get; set; } = "0";
        public string EmployeesVacation { get; set; } = "0";
        public string EmployeesAbsences { get; set; } = "0";
        public string EmployeesExtraHours { get; set; } = "0";
        public string EmployeesOthers { get; set; } = "0";
    }
}
