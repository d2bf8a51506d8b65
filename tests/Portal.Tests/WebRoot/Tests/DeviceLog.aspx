<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // keeps a punch in the raw terminal log (MovimentsFromDevice) as the terminals' imports keep it before they import it
    // (013 MovementRepository.AddMovimentFromDeviceDtoWithIf: not imported yet); reading terminals is the service's and push server's job.
    // GET ?device=id&enroll=number&date=2026-12-01T09:00&inout=0|1&verify=1 -> ok
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var added = TimeTrackLogic.Logic.MovementRepository.AddMovimentFromDeviceDtoWithIf(new track.domain.Entities.MovimentFromDeviceDto
        {
            IdMovimentsFromDevice = Guid.NewGuid(), IdDevices = Request.QueryString["device"], DwEnrollNumber = Request.QueryString["enroll"],
            DwVerifyMode = Request.QueryString["verify"], DwInOUTMode = Request.QueryString["inout"], DwWorkCode = "0", DoorID = "0", TnaEvent = "-1", EventType = "0",
            DwDate = DateTime.ParseExact(Request.QueryString["date"], "yyyy-MM-ddTHH:mm", System.Globalization.CultureInfo.InvariantCulture),
            Imported = "0", CreatedAt = DateTime.Now
        });
        Response.ContentType = "text/plain";
        Response.Write(added == 1 ? "ok" : "refused");
    }
</script>
