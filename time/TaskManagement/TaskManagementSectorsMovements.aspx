<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_TaskManagementSectorsMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" KeyFieldName="idTaskManagementEmployeesOrMachinesMovements">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="taskName" Name="taskName" />
            <dx:GridViewDataTextColumn FieldName="sectorName" Name="sectorName" />
            <dx:GridViewDataTextColumn FieldName="machineName" Name="machineName" />
            <dx:GridViewDataTextColumn FieldName="employeeName" Name="employeeName" />
            <dx:GridViewDataTextColumn FieldName="startDate" Name="startDate" />
            <dx:GridViewDataTextColumn FieldName="endDate" Name="endDate" />
            <dx:GridViewDataTextColumn FieldName="duration" Name="duration" />
            <dx:GridViewDataTextColumn FieldName="EmployeesThatStarted" Name="EmployeesThatStarted" />
            <dx:GridViewDataTextColumn Name="T0"><DataItemTemplate><asp:Image ID="ImageNotApproved" runat="server" /><asp:Image ID="ImageApproved" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="alterarEstado" Name="alterarEstado"><DataItemTemplate><asp:ImageButton ID="ButtonAprovar" runat="server" OnCommand="ButtonAprovar_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ButtonRecusar" runat="server" OnCommand="ButtonRecusar_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T2"><DataItemTemplate><asp:ImageButton ID="ImageButtonEditPanel" runat="server" OnCommand="ImageButtonEditPanel_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonConsult_Click" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <script type="text/javascript">
        // A row's edit opens the movement panel on idTaskManagementEmployeesOrMachinesMovements; New the add panel.
        function showPanel() { window.open('PanelEditTaskManagementEmployeesOrMachinesMovements.aspx', 'PanelEditTaskManagementEmployeesOrMachinesMovements'); }
        function showPanelNew() { window.open('PanelAddTaskManagementEmployeesOrMachinesMovements.aspx', 'PanelAddTaskManagementEmployeesOrMachinesMovements'); }
    </script>
</asp:Content>
