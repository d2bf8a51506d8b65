<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // an enabled access zone of the given capacity with people-counting devices in it, each with the running
    // entry/exit counts it reported (oldest first, minutes apart, the last ten minutes ago), as the counters store them.
    // GET ?zone=Hall&capacity=20&devices=Door A:6/2:10/4,Door B:5/1 -> ok
    // Optional: type=1 stores the counters' per-period counts (the reports' rows) instead of running totals (0), the last at
    // date=yyyy-MM-ddTHH:mm; log=5/20:0,20/20:1 adds the zone's capacity log (inside/maximum:status), a minute apart, from that date.
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        using (var connection = new System.Data.SqlClient.SqlConnection(TimeTrackLogic.Logic.ConnectionString))
        {
            connection.Open();
            var zone = Guid.NewGuid();
            var type = Request.QueryString["type"] == "1" ? 1 : 0;
            var last = Request.QueryString["date"] != null ? DateTime.Parse(Request.QueryString["date"], System.Globalization.CultureInfo.InvariantCulture) : DateTime.Now.AddMinutes(-10);
            Run(connection, "INSERT INTO AccessZones (idAccessZones, name, enable, maxCapacity, createdAt) VALUES (@id, @name, 1, @value, GETDATE())",
                zone, Request.QueryString["zone"], int.Parse(Request.QueryString["capacity"]), 0, DateTime.Now);
            foreach (var device in Request.QueryString["devices"].Split(','))
            {
                var parts = device.Split(':');
                var id = Guid.NewGuid();
                Run(connection, "INSERT INTO Devices (idDevices, name, Enable) VALUES (@id, @name, 1)", id, parts[0], 0, 0, DateTime.Now);
                Run(connection, "INSERT INTO AccessZonesDevices (idAccessZonesDevices, idAccessZones, idDevices) VALUES (NEWID(), @zone, @id)", id, null, 0, 0, DateTime.Now, zone);
                for (var i = 1; i < parts.Length; i++)
                {
                    var counts = parts[i].Split('/');
                    Run(connection, "INSERT INTO CountPeople (idCountPeople, idDevices, entryValue, exitValue, registerDate, typeRegister) VALUES (NEWID(), @id, @value, @exits, @date, " + type + ")",
                        id, null, int.Parse(counts[0]), int.Parse(counts[1]), last.AddMinutes(-(parts.Length - 1 - i)));
                }
            }
            var log = Request.QueryString["log"] != null ? Request.QueryString["log"].Split(',') : new string[0];
            for (var i = 0; i < log.Length; i++)
            {
                var entry = log[i].Split(':', '/');
                Run(connection, "INSERT INTO AccessZonesCapacityLog (idAccessZones, actualCapacity, actualMaxCapacity, status, createdAt) VALUES (@zone, @name, @exits, @value, @date)",
                    Guid.Empty, entry[0], int.Parse(entry[2]), int.Parse(entry[1]), last.AddMinutes(i), zone);
            }
        }
        Response.Write("ok");
    }

    static void Run(System.Data.SqlClient.SqlConnection connection, string sql, Guid id, string name, int value, int exits, DateTime date, Guid zone = default(Guid))
    {
        using (var command = new System.Data.SqlClient.SqlCommand(sql, connection))
        {
            command.Parameters.AddWithValue("@id", id);
            command.Parameters.AddWithValue("@name", (object)name ?? DBNull.Value);
            command.Parameters.AddWithValue("@value", value);
            command.Parameters.AddWithValue("@exits", exits);
            command.Parameters.AddWithValue("@date", date);
            command.Parameters.AddWithValue("@zone", zone);
            command.ExecuteNonQuery();
        }
    }
</script>
