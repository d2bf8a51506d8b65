<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // checks in the employees' open canteen reservations as a canteen terminal does (the canteen repository's
    // ConfirmReservations; nothing in the portal checks in).
    // GET ?ids=<idEmployees>,<idEmployees> -> the number checked in.
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var reservations = new System.Collections.Generic.List<Guid>();
        using (var connection = new System.Data.SqlClient.SqlConnection(TimeTrackLogic.Logic.ConnectionString))
        {
            connection.Open();
            foreach (var id in Request.QueryString["ids"].Split(','))
                using (var command = new System.Data.SqlClient.SqlCommand("SELECT id FROM CanteenMenuReservations WHERE deletedAt IS NULL AND canceled = 0 AND idEmployees = @employee", connection))
                {
                    command.Parameters.AddWithValue("@employee", Guid.Parse(id));
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            reservations.Add(reader.GetGuid(0));
                }
        }
        Response.ContentType = "text/plain";
        Response.Write(TimeTrackLogic.Logic.CanteenRepository.ConfirmReservations(reservations).ToString());
    }
</script>
