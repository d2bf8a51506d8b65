<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.Employees.PanelEditTaskManagementEmployeesOrMachinesMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="ASPxLabelNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <div id="divMov1" runat="server"></div>
    <dx:ASPxDateEdit ID="ASPxDateEditEntry" runat="server" EditFormat="DateTime" />
    <div id="divMov2" runat="server"></div>
    <dx:ASPxDateEdit ID="ASPxDateEditExit" runat="server" EditFormat="DateTime" />
    <dx:ASPxLabel ID="ASPxLabelNumberText" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNameText" runat="server" />
    <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxButton ID="ASPxButtonDelete1" runat="server" OnClick="ASPxButtonDelete1_Click" />
    <dx:ASPxButton ID="ASPxButtonDelete2" runat="server" OnClick="ASPxButtonDelete2_Click" />
    <script type="text/javascript">
        // New opens the add panel.
        function showPanelNew() { window.open('PanelAddTaskManagementEmployeesOrMachinesMovements.aspx', 'PanelAddTaskManagementEmployeesOrMachinesMovements'); }
    </script>
</asp:Content>
