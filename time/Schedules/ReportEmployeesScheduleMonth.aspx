<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportEmployeesScheduleMonth" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGerar_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" ValueField="Year" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" ValueField="Month" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCustom" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowScheduleOnVacations" runat="server" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
