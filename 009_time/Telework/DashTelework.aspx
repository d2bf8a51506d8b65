<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Common_DashTelework" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEditDatedashboard" runat="server" OnDateChanged="ASPxDateEditDateDashTelework_DateChanged" />
    <div id="divOnlineTelework" runat="server"></div>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
</asp:Content>
