<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Schedules_ChangeWorkPlane" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonCancelar_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonChange_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployee" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="ASPxLabelDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <asp:Label ID="Label12" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelOldSchedule" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxOldSchedule" runat="server" />
    <dx:ASPxTextBox ID="tbIdOldSchedule" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNewSchedule" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxNewSchedule" runat="server" />
    <dx:ASPxButton ID="ButtonAddSchedule" runat="server" OnClick="ButtonAddSchedule_Click" />
    <dx:ASPxButton ID="ButtonChange" runat="server" OnClick="ButtonChange_Click" />
    <dx:ASPxButton ID="ButtonCancelar" runat="server" OnClick="ButtonCancelar_Click" />
</asp:Content>
