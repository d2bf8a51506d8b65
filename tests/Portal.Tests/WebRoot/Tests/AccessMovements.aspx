<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // stores an access terminal's swipe as the access imports hand it to 004 (Core.CheckMovementToAdd from the time clock,
    // access only: access allowed unless denied=true, the door's direction entry|exit); reading terminals is the service's job.
    // GET ?employee=id&device=id&date=2026-12-01T09:00&direction=entry|exit[&denied=true] -> ok
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var result = TimeTrackLogic.Logic.Core.CheckMovementToAdd(Guid.Parse(Request.QueryString["employee"]), track.domain.Enums.MovementSource.Timeclock,
            DateTime.ParseExact(Request.QueryString["date"], "yyyy-MM-ddTHH:mm", System.Globalization.CultureInfo.InvariantCulture),
            movimentType: Request.QueryString["denied"] == "true" ? track.domain.AppIdentifiers.idMovimentsTypeAccessDenied : (Guid?)null,
            device: Guid.Parse(Request.QueryString["device"]), isTimeMoviment: false, isAccessMoviment: true,
            idMovimentsDirection: Request.QueryString["direction"] == "exit" ? track.domain.AppIdentifiers.idMovimentsDirectionExit : track.domain.AppIdentifiers.idMovimentsDirectionEntry);
        Response.ContentType = "text/plain";
        Response.Write(result.Success ? "ok" : "refused " + result.ErrorMessage);
    }
</script>
