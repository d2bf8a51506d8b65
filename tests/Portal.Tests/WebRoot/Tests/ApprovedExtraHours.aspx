<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // approves the extra hours of an employee's recalculated days as the overtime summary's Save stores an approval
    // (WorkResume.ExtraHoursAproved); approving overtime is that page's job, the truck-station pages read the result.
    // GET ?employee=id&from=2026-12-01&to=2026-12-05 -> the number of days approved
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var from = DateTime.ParseExact(Request.QueryString["from"], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        var to = DateTime.ParseExact(Request.QueryString["to"], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        var days = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(new System.Collections.Generic.List<Guid> { Guid.Parse(Request.QueryString["employee"]) }, from, track.domain.Constants.AppConstants.GetEndDay(to));
        var approved = 0;
        foreach (var day in days)
        {
            var workResume = TimeTrackLogic.Logic.CrudService.Get<track.domain.Entities.WorkResumeDto>(day.WorkResume.IdWorkResume);
            workResume.ExtraHoursAproved = true;
            TimeTrackLogic.Logic.CrudService.Update(workResume);
            approved++;
        }
        Response.ContentType = "text/plain";
        Response.Write(approved);
    }
</script>
