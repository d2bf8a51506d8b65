<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.Employees.PanelAddTaskManagementEmployeesOrMachinesMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxComboBox ID="ASPxComboBoxTasks" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxTasks_ValueChanged" />
    <dx:ASPxDateEdit ID="ASPxDateEditEntry" runat="server" EditFormat="DateTime" />
    <dx:ASPxDateEdit ID="ASPxDateEditExit" runat="server" EditFormat="DateTime" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxComboBox ID="ASPxComboBoxSector" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxSector_ValueChanged" />
    <dx:ASPxComboBox ID="ASPxComboBoxEmployees" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMachines" runat="server" />
</asp:Content>
