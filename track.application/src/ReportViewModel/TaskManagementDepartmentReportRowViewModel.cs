/*
 * Declares a class with no members, so an instance carries no data.
 */
namespace track.application.ReportViewModel
{
    public class TaskManagementDepartmentReportRowViewModel
    {
    }
}
