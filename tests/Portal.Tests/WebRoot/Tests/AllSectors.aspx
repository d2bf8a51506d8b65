<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // gives the signed-in user every sector, as the user page's "all sectors available" box does
    // (the first run's administrator has none); the next sign-in loads it. User settings are another page's job.
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var user = TimeTrackLogic.Logic.EmployeeDetails.User;
        user.AllSectorsAvailable = true;
        TimeTrackLogic.Logic.CrudService.Update(user);
        Response.Write("ok");
    }
</script>
