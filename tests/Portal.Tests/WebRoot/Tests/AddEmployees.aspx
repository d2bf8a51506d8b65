<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // adds employees to the signed-in session's company as the portal's employee imports add a new one
    // (the next number, the name, enabled, in the company's root department, with EmployeeDetails' default city), then refreshes the session's
    // employee trees. Employee creation is another page's job; the report and user pages need two employees.
    // GET ?names=Ann,Bob -> the new ids, one a line.
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || TimeTrackLogic.Logic.EmployeeDetails == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var ids = new System.Text.StringBuilder();
        foreach (var name in Request.QueryString["names"].Split(','))
        {
            var employee = new track.domain.Entities.EmployeeDto
            {
                Number = TimeTrackLogic.Logic.EmployeeRepository.GetMaxEmployeeNumber() + 1,
                Name = name,
                Enable = true,
                IgnoreHolidays = false,   // as EmployeeDetails saves its two unticked boxes (the day's recalculation reads both)
                IgnoreExtraHours = false,
                RhEmployeeNumber = "",    // as EmployeeDetails saves its empty HR number box (the exports trim it)
                City = track.domain.AppIdentifiers.idCity,
                IdDepartment = track.domain.AppIdentifiers.idDepartment
            };
            TimeTrackLogic.Logic.CrudService.Add<track.domain.Entities.EmployeeDto>(employee);
            TimeTrackLogic.Logic.AuxiliarTables.Employees.Add(employee);
            ids.AppendLine(employee.IdEmployees.ToString());
        }
        RefreshEmployeesDepartmentsData(true, true);
        Response.ContentType = "text/plain";
        Response.Write(ids.ToString());
    }
</script>
