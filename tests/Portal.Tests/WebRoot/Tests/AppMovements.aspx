<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // stores an employee's punch as the mobile app leaves it (Core.AddMovementDto from the app, insert type 2; a telework
    // punch when telework=true, made inside a geofenced zone when zone=id); nothing in the portal makes one.
    // GET ?employee=id&date=2026-12-01T09:00&type=entry|exit[&telework=true][&zone=id] -> ok
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var result = TimeTrackLogic.Logic.Core.AddMovementDto(
            DateTime.ParseExact(Request.QueryString["date"], "yyyy-MM-ddTHH:mm", System.Globalization.CultureInfo.InvariantCulture),
            Guid.Parse(Request.QueryString["employee"]), track.domain.Enums.MovementSource.App,
            Request.QueryString["type"] == "exit" ? track.domain.AppIdentifiers.idMovimentsTypeExitWork : track.domain.AppIdentifiers.idMovimentsTypeEntryWork,
            track.domain.AppIdentifiers.idDevices, insertType: 2, isTelework: Request.QueryString["telework"] == "true",
            idZones: Request.QueryString["zone"] == null ? (Guid?)null : Guid.Parse(Request.QueryString["zone"]));
        Response.ContentType = "text/plain";
        Response.Write(result.Success ? "ok" : "refused");
    }
</script>
