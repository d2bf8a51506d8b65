<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportAccessZonesCapacity" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="Label28" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxLabel ID="ASPxLabelAccessZones" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxAccessZones" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStart" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStart" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEnd" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEnd" runat="server" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
