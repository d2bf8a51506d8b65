<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // stores an employee's request to change one of his fields, as the employee's own app leaves it for approval
    // (nothing in the portal writes one). GET ?employee=id&name=Address&old=A&value=B -> ok
    void Page_Load(object sender, EventArgs e)
    {
        TimeTrackLogic.Logic.CrudService.Add<track.domain.Entities.EmployeeDataChangedDto>(new track.domain.Entities.EmployeeDataChangedDto
        {
            IdEmployeesDataChanged = Guid.NewGuid(),
            IdEmployees = Guid.Parse(Request.QueryString["employee"]),
            Name = Request.QueryString["name"],
            OldValue = Request.QueryString["old"],
            Value = Request.QueryString["value"],
            Approved = false,
            IdUsers = track.domain.AppIdentifiers.idUsers
        });
        Response.Write("ok");
    }
</script>
