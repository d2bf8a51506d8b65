<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Employees_EmployeeMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" OnClick="ASPxButtonRecalc_Click" />
    <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabel6" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" ValueField="Year" TextField="Name" />
    <dx:ASPxTextBox ID="ASPxTextBox1" runat="server" />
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
            <dx:GridViewDataTextColumn FieldName="sheduleName" Name="sheduleName" />
            <dx:GridViewDataTextColumn FieldName="totHoursScales" Name="totHoursScales" />
            <dx:GridViewDataTextColumn FieldName="nHorasEfe" Name="nHorasEfe" />
            <dx:GridViewDataTextColumn FieldName="justFunc" Name="justFunc" />
            <dx:GridViewDataTextColumn FieldName="justRH" Name="justRH" />
            <dx:GridViewDataTextColumn FieldName="terminal" Name="terminal" />
            <dx:GridViewDataTextColumn FieldName="hasError" Name="hasError" />
            <dx:GridViewDataTextColumn FieldName="isHoliday" Name="isHoliday" />
            <dx:GridViewDataTextColumn FieldName="hasVacations" Name="hasVacations" />
            <dx:GridViewDataTextColumn FieldName="backColor" Name="backColor" />
            <dx:GridViewDataTextColumn FieldName="textColor" Name="textColor" />
            <dx:GridViewDataTextColumn FieldName="closed" Name="closed" />
            <dx:GridViewDataTextColumn FieldName="closedToEmployees" Name="closedToEmployees" />
            <dx:GridViewDataTextColumn Name="T25"><DataItemTemplate><asp:ImageButton ID="ImageButtonEditPanel" runat="server" OnCommand="ImageButtonEditPanel_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonInvalid" runat="server" />
    <dx:ASPxButton ID="ASPxButtonValid" runat="server" />
    <dx:ASPxButton ID="ASPxButtonInvalidToEmployees" runat="server" OnClick="ASPxButtonInvalidToEmployees_Click" />
    <dx:ASPxButton ID="ASPxButtonValidToEmployees" runat="server" OnClick="ASPxButtonValidToEmployees_Click" />
    <dx:ASPxButton ID="ButtonRecalc" runat="server" OnClick="ButtonRecalc_Click" />
    <dx:ASPxComboBox ID="ASPxComboBoxDepartments" runat="server" OnSelectedIndexChanged="ASPxComboBoxDepartments_SelectedIndexChanged" />
    <dx:ASPxButton ID="ButtonValidar" runat="server" OnClick="ButtonValidar_Click" />
    <dx:ASPxButton ID="ButtonDesValidar" runat="server" OnClick="ButtonDesValidar_Click" />
    <script type="text/javascript">
        // The popups the code-behind opens with RegisterStartupScript.
        function showPanelAddMovements() { window.open('PanelAddMoviments.aspx', 'PanelAddMoviments'); }
        function showPanelEditMovements() { window.open('PanelEditMoviments.aspx', 'PanelEditMoviments'); }
    </script>
</asp:Content>
