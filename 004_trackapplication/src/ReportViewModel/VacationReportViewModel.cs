namespace track.application.ReportViewModel
{
    public class VacationReportViewModel
    {
    }
}
