<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportEmployeeChangeHistory" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
