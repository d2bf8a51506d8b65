<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // gives a terminal the cost centre its punches are allocated to (Devices.idCostCenterAffectation, which the time
    // engine and the cost-centre exports read and which no page or screen of the code base sets).
    // GET ?device=<device name>&costCenter=<cost centre code> -> ok (sign in again for the session's tables to show it)
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var crud = TimeTrackLogic.Logic.CrudService;
        var device = crud.GetByColumn<track.domain.Entities.DeviceDto>(Request.QueryString["device"], "Name")[0];
        device.IdCostCenterAffectation = crud.GetByColumn<track.domain.Entities.CostCenterDto>(Request.QueryString["costCenter"], "Code")[0].IdCostCenter;
        Response.ContentType = "text/plain";
        Response.Write(crud.Update(device) ? "ok" : "refused");
    }
</script>
