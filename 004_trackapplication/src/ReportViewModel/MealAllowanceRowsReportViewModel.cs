namespace track.application.ReportViewModel
{
    public class MealAllowanceRowsReportViewModel
    {
    }
}
