<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // gives the signed-in session's licence the limits and modules a licensed install would have been granted
    // by the licence server, so that the tests can begin behind a module or user-limit gate.
    // GET ?UsersLimit=50&ModulePackageHours=true ... (property names of time.track.framework.Licence)
    void Page_Load(object sender, EventArgs e)
    {
        if (TimeTrackLogic == null || TimeTrackLogic.fLicence == null)
        {
            Response.StatusCode = 403;
            Response.Write("not signed in");
            return;
        }
        var licence = TimeTrackLogic.fLicence;
        foreach (string key in Request.QueryString.AllKeys)
        {
            var property = licence.GetType().GetProperty(key);
            property.SetValue(licence, Convert.ChangeType(Request.QueryString[key], property.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
        }
        Response.Write("ok");
    }
</script>
