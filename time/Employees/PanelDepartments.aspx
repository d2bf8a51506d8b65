<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelDepartments" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="ASPxLabelDepartment" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="DepartmentsAll" AllowFocusedNode="true" />
</asp:Content>
