<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportCanteenMenuReservationCheckIn" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelMenu" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMenu" runat="server" OnSelectedIndexChanged="ASPxComboBoxMonth_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
</asp:Content>
