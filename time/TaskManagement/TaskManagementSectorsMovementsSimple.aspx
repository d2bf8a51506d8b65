<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_TaskManagementSectorsMovementsSimple" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelSectors" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelobservations" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoobservations" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" KeyFieldName="id">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="taskName" Name="taskName" />
            <dx:GridViewDataTextColumn FieldName="sectorName" Name="sectorName" />
            <dx:GridViewDataTextColumn FieldName="employeeName" Name="employeeName" />
            <dx:GridViewDataTextColumn FieldName="startDate" Name="startDate" />
            <dx:GridViewDataTextColumn FieldName="Editar" Name="Editar"><DataItemTemplate><asp:ImageButton ID="ImageButtonEntryMovement" runat="server" OnCommand="ImageButtonEntryMovement_Command" CommandArgument='<%# Eval("idSectors") + ";" + Eval("idTaskManagement") + ";" + Eval("id") + ";" + Eval("idEmployees") + ";" + Eval("type") %>' /><asp:ImageButton ID="ImageButtonExitMovement" runat="server" OnCommand="ImageButtonExitMovement_Command" CommandArgument='<%# Eval("idSectors") + ";" + Eval("idTaskManagement") + ";" + Eval("id") + ";" + Eval("idEmployees") + ";" + Eval("startDate") %>' /><asp:ImageButton ID="ImageButtonBreakMovement" runat="server" OnCommand="ImageButtonBreakMovement_Command" CommandArgument='<%# Eval("idSectors") + ";" + Eval("idTaskManagement") + ";" + Eval("id") + ";" + Eval("idEmployees") + ";" + Eval("startDate") %>' /><asp:ImageButton ID="ImageButtonEndTask" runat="server" OnCommand="ImageButtonEndTask_Command" CommandArgument='<%# Eval("idSectors") + ";" + Eval("idTaskManagement") + ";" + Eval("id") + ";" + Eval("idEmployees") + ";" + Eval("type") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // A row's entry on a sector with free machines opens the machines panel on idSectorsMovements and idTaskManagementSectors.
        function showPanel() { window.open('PanelAddSectorsMovementsSimple.aspx', 'PanelAddSectorsMovementsSimple'); }
    </script>
</asp:Content>
