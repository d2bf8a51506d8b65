<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportAccessVisitorsMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxLabel ID="ASPxLabelVisitors" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" ValueField="IdVisitors" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
