<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_TaskManagementMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" ValueField="Year" TextField="Name" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" AllowFocusedNode="true" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="day" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" OnPreRender="ASPxGridView1_PreRender">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="id" Name="id" />
            <dx:GridViewDataTextColumn FieldName="day" Name="day" />
            <dx:GridViewDataTextColumn FieldName="mov1" Name="mov1" />
            <dx:GridViewDataTextColumn FieldName="mov2" Name="mov2" />
            <dx:GridViewDataTextColumn FieldName="mov3" Name="mov3" />
            <dx:GridViewDataTextColumn FieldName="mov4" Name="mov4" />
            <dx:GridViewDataTextColumn FieldName="mov5" Name="mov5" />
            <dx:GridViewDataTextColumn FieldName="mov6" Name="mov6" />
            <dx:GridViewDataTextColumn FieldName="mov7" Name="mov7" />
            <dx:GridViewDataTextColumn FieldName="mov8" Name="mov8" />
            <dx:GridViewDataTextColumn FieldName="mov9" Name="mov9" />
            <dx:GridViewDataTextColumn FieldName="mov10" Name="mov10" />
            <dx:GridViewDataTextColumn Name="T12"><DataItemTemplate><asp:ImageButton ID="ImageButtonEditPanel" runat="server" OnCommand="ImageButtonEditPanel_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel6" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonConsult_Click" />
    <dx:ASPxButton ID="ButtonRecalc" runat="server" OnClick="ButtonRecalc_Click" />
    <dx:ASPxComboBox ID="ASPxComboBoxDepartments" runat="server" OnSelectedIndexChanged="ASPxComboBoxDepartments_SelectedIndexChanged" />
    <script type="text/javascript">
        // A day's edit and New open the movements panels on IdEmployeeToPanel and DateMovimentToPanel.
        function showPanel() { window.open('../Attendance/PanelEditMoviments.aspx', 'PanelEditMoviments'); }
        function showPanelNew() { window.open('../Attendance/PanelAddMoviments.aspx', 'PanelAddMoviments'); }
    </script>
</asp:Content>
