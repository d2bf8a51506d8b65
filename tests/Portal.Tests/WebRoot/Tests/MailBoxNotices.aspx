<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // gives the signed-in user's employee the mailbox notices an approval writes (Core.MailBox with the vacations'
    // approval type, as the approval pages call it), one per date. Approving is other pages' job; MailBox lists the notices.
    // GET ?dates=2026-12-01,2026-12-02
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        foreach (var date in Request.QueryString["dates"].Split(','))
            TimeTrackLogic.Logic.Core.MailBox(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, track.domain.AppIdentifiers.idAlertsTypeApproveVacations,
                DateTime.ParseExact(date, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture), "aprovado");
        Response.ContentType = "text/plain";
        Response.Write("ok");
    }
</script>
