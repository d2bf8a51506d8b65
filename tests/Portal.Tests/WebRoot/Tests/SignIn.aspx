<%@ Page Language="C#" Inherits="BasePageExtended" %>
<%@ Import Namespace="System.Web.Security" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // signs a user in as Common/FormLogin.aspx does once its licence checks have passed, with the same calls
    // (LoadTimeTrack, GetByCredentials, LoadEmployeeDetails, LoadParameters, the Forms ticket), so that the
    // tests can drive the pages behind the licence. GET ?login=...&password=...
    void Page_Load(object sender, EventArgs e)
    {
        if (!LoadTimeTrack(true, string.Empty))
            return;
        string login = Request.QueryString["login"];
        var userDto = TimeTrackLogic.Logic.UserService.GetByCredentials(login, Request.QueryString["password"]);
        if (userDto == null)
        {
            Response.StatusCode = 403;
            Response.Write("refused");
            return;
        }
        TimeTrackLogic.Logic.LoadEmployeeDetails("Portal", userDto, null, true);
        TimeTrackLogic.LoadParameters(true);
        FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, login, DateTime.Now, DateTime.Now.AddMonths(1), true,
            TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), FormsAuthentication.FormsCookiePath);
        HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, FormsAuthentication.Encrypt(ticket));
        cookie.Expires = ticket.Expiration;
        Response.Cookies.Add(cookie);
        Response.Redirect(TimeTrackLogic.AccessBrand ? TimeTrackLogic.Logic.EmployeeDetails.HomeUrlAccess : TimeTrackLogic.Logic.EmployeeDetails.HomeUrl, false);
    }
</script>
