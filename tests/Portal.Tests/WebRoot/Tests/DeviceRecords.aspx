<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // stores a temperature reading as the temperature terminals store theirs (nothing in the portal writes one), half
    // an hour ago (in the day's first half hour a second past midnight: within today, and inside the temperature
    // report's hour 0, which leaves 00:00:00 out), on the install's first device: ?id=<idEmployees>&value=37.9
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var when = DateTime.Now.AddMinutes(-30).Date == DateTime.Today ? DateTime.Now.AddMinutes(-30) : DateTime.Today.AddSeconds(1);
        var culture = System.Globalization.CultureInfo.InvariantCulture;
        using (var connection = new System.Data.SqlClient.SqlConnection(TimeTrackLogic.Logic.ConnectionString))
        {
            connection.Open();
            var sql = @"INSERT INTO TemperatureRecord (idTemperatureRecord, date, idDevices, idEmployees, temperature)
                VALUES (NEWID(), @date, (SELECT TOP 1 idDevices FROM Devices WHERE deletedAt IS NULL), @employee, @value)";
            using (var command = new System.Data.SqlClient.SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@date", when);
                command.Parameters.AddWithValue("@employee", Guid.Parse(Request.QueryString["id"]));
                command.Parameters.AddWithValue("@value", double.Parse(Request.QueryString["value"], culture));
                Response.Write(command.ExecuteNonQuery() == 1 ? "ok" : "none");
            }
        }
    }
</script>
