<%@ Page Language="C#" Inherits="time.track_portal.Common.About" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>About</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <img id="aboutLogoImage" runat="server" src="~/Content/images/svg/about/time_track.svg" alt="" />
        <h1 id="aboutTitleText" runat="server"></h1>
        <table class="about_limits">
            <tr><td>Users</td><td><dx:ASPxLabel ID="ASPxLabelUsers" runat="server" /></td></tr>
            <tr><td>Logins</td><td><dx:ASPxLabel ID="ASPxLabelLogins" runat="server" /></td></tr>
            <tr><td>Terminals</td><td><dx:ASPxLabel ID="ASPxLabelTerminals" runat="server" /></td></tr>
            <tr><td>SMS</td><td><dx:ASPxLabel ID="ASPxLabelSMSAcquired" runat="server" /></td></tr>
            <tr><td>SMS sent</td><td><dx:ASPxLabel ID="ASPxLabelSMSSent" runat="server" /></td></tr>
            <tr><td>SMS available</td><td><dx:ASPxLabel ID="ASPxLabelSMSAvailable" runat="server" /></td></tr>
        </table>
        <div id="modules_container_time" runat="server">
            <div>CloudService <dx:ASPxLabel ID="modulo_cloudservice" runat="server" /></div>
            <div>Automatic scales <dx:ASPxLabel ID="module_automatic_scales" runat="server" /></div>
            <div>Dashboard BI <dx:ASPxLabel ID="modulo_dashboardbi" runat="server" /></div>
            <div>Telework <dx:ASPxLabel ID="modulo_teletrabalho" runat="server" /></div>
            <div>Task management <dx:ASPxLabel ID="modulo_gestao_tarefas" runat="server" /></div>
            <div>API <dx:ASPxLabel ID="modulo_api" runat="server" /></div>
        </div>
        <div id="modules_container_access" runat="server">
            <div>CloudService <dx:ASPxLabel ID="modulo_cloudservice_access" runat="server" /></div>
            <div>Visitors <dx:ASPxLabel ID="modulo_visitantes" runat="server" /></div>
            <div>Sport <dx:ASPxLabel ID="modulo_desporto" runat="server" /></div>
            <div>People counting <dx:ASPxLabel ID="modulo_contagem_pessoas" runat="server" /></div>
            <div>API <dx:ASPxLabel ID="modulo_api_access" runat="server" /></div>
        </div>
        <a id="companyUrl" runat="server" target="_blank"><span id="companyUrlText" runat="server"></span></a>
        <a id="siteUrl" runat="server" target="_blank"><span id="siteUrlText" runat="server"></span></a>
        <a id="helpdeskUrl" runat="server" target="_blank"><span id="helpdeskUrlText" runat="server"></span></a>
        <dx:ASPxLabel ID="ASPxLabelVersion" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelHardwareID" runat="server" />
        <dx:ASPxLabel ID="ASPxLabelCopyright" runat="server" />
        <a id="appStoreUrl" runat="server" target="_blank">App Store</a>
        <a id="googlePlayUrl" runat="server" target="_blank">Google Play</a>
    </form>
</body>
</html>
