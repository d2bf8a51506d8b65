<%@ Page Language="C#" Inherits="BasePageExtended" %>
<script runat="server">
    // Test helper, dropped into the tests' copy of the web root only (never in 009, the host or web.config):
    // sets the signed-in session's parameters as the Configuration page would have saved them (approval rules).
    // GET ?ApprovalMovimentsRequired=true&RequiredNumberOfApprovals=true&NumberOfApprovals=1 (ParametersDto property names)
    void Page_Load(object sender, EventArgs e)
    {
        var parameters = TimeTrackLogic.Logic.Parameters.ParametersDto;
        foreach (string key in Request.QueryString.AllKeys)
        {
            var property = parameters.GetType().GetProperty(key);
            property.SetValue(parameters, Convert.ChangeType(Request.QueryString[key], property.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
        }
        Response.Write("ok");
    }
</script>
