<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Schedules_SchedulesChangesBetweenEmployees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDate" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" />
    <uc:SelectionTree ID="SelectionTree1" runat="server" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="ASPxLabelEmployee1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit" runat="server" />
    <uc:SelectionTree ID="SelectionTree2" runat="server" Type="DepartmentsEmployeesOfTheDepartment" AllowFocusedNode="true" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmployee1IdSchedule" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmployee1Schedule" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmployee2IdSchedule" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmployee2Schedule" runat="server" />
    <dx:ASPxButton ID="ButtonAddSchedule" runat="server" OnClick="ButtonAddSchedule_Click" />
    <dx:ASPxButton ID="ButtonChange" runat="server" OnClick="ButtonChange_Click" />
    <dx:ASPxButton ID="ButtonCancelar" runat="server" OnClick="ButtonCancelar_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
</asp:Content>
