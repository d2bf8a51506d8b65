<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // stores a salary type (no page of the portal makes one); the next sign-in loads it. GET ?name=Base -> ok
    void Page_Load(object sender, EventArgs e)
    {
        TimeTrackLogic.Logic.CrudService.Add(new track.domain.Entities.SalaryTypeDto { IdSalaryType = Guid.NewGuid(), Name = Request.QueryString["name"] });
        Response.Write("ok");
    }
</script>
