<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_TaskManagementSectors" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowInserting="ASPxGridView1_RowInserting" KeyFieldName="idTaskManagementSectors">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="taskName" Name="taskName" />
            <dx:GridViewDataTextColumn FieldName="sectorName" Name="sectorName" />
            <dx:GridViewDataTextColumn FieldName="done" Name="done" />
            <dx:GridViewDataTextColumn Name="T1"><DataItemTemplate><asp:ImageButton ID="ImageButtonEditPanel" runat="server" OnCommand="ImageButtonEditPanel_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonConsult_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="CostCenterTask" />
    <script type="text/javascript">
        // A row's edit opens the movement panel on idTaskManagementEmployeesOrMachinesMovements.
        function showPanel() { window.open('PanelEditTaskManagementEmployeesOrMachinesMovements.aspx', 'PanelEditTaskManagementEmployeesOrMachinesMovements'); }
    </script>
</asp:Content>
