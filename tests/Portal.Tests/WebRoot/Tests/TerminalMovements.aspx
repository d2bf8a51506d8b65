<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // stores a punch read from a terminal as the terminals' imports store it (Core.AddMovementDto from the time clock, on
    // that device; an access punch when access=true); reading terminals is the service's and push server's job.
    // GET ?employee=id&device=id&date=2026-12-01T09:00&type=entry|exit[&access=true] -> ok
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        bool access = Request.QueryString["access"] == "true";
        var result = TimeTrackLogic.Logic.Core.AddMovementDto(
            DateTime.ParseExact(Request.QueryString["date"], "yyyy-MM-ddTHH:mm", System.Globalization.CultureInfo.InvariantCulture),
            Guid.Parse(Request.QueryString["employee"]), track.domain.Enums.MovementSource.Timeclock,
            Request.QueryString["type"] == "exit" ? track.domain.AppIdentifiers.idMovimentsTypeExitWork : track.domain.AppIdentifiers.idMovimentsTypeEntryWork,
            Guid.Parse(Request.QueryString["device"]), isTimeMoviment: !access, isAccessMoviment: access);
        Response.ContentType = "text/plain";
        Response.Write(result.Success ? "ok" : "refused");
    }
</script>
