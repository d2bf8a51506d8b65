<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="DashboardBI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:Panel ID="MainPanel" runat="server" />
    <dx:ASPxDashboard ID="ASPxDashboard1" runat="server" />
</asp:Content>
