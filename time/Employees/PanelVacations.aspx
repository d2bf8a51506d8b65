<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelVacations" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" ValueField="Year" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelNumberDaysActual" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditNumberDaysActual" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelOlder" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditOlder" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNotes" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNotes" runat="server" />
</asp:Content>
