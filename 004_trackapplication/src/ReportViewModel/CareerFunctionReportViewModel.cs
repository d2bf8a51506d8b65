namespace track.application.ReportViewModel
{
    public class CareerFunctionReportViewModel
    {
    }
}
