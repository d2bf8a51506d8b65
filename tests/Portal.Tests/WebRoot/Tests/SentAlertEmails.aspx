<%@ Page Language="C#" Inherits="BasePageExtended" %>
<%@ Import Namespace="System.Linq" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // for each named employee's alert, queues an alert e-mail as the service's alert loop does (Core.AddAlertEmailToEmployee)
    // and stamps it sent as the service's mail loop does once the SMTP server took it (DbMethods.UpdateAlertsEmail).
    // Sending is the service's job (014); AlertExportEmails lists the sent e-mails. GET ?names=Ann,Bob
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var logic = TimeTrackLogic.Logic;
        foreach (var name in Request.QueryString["names"].Split(','))
        {
            var employee = logic.AuxiliarTables.Employees.First(x => x.Name == name);
            var alert = logic.CrudService.GetByFilters<track.domain.Entities.EmployeeAlertDto>(new[] { track.application.Models.CrudFilter.Equal("IdEmployees", employee.IdEmployees) }).First();
            logic.Core.AddAlertEmailToEmployee(alert.IdEmployeesAlerts, "hr@example.test", "Alert for " + name, "Body for " + name, "", false, false, false);
            var queued = logic.CrudService.GetByFilters<track.domain.Entities.AlertsEmailDto>(new[] {
                track.application.Models.CrudFilter.Equal("IdEmployeesAlerts", alert.IdEmployeesAlerts), track.application.Models.CrudFilter.IsNull("DateSend") }).First();
            DbMethods.UpdateAlertsEmail(queued.IdAlertsEmail.ToString(), DateTime.Now);
        }
        Response.ContentType = "text/plain";
        Response.Write("ok");
    }
</script>
