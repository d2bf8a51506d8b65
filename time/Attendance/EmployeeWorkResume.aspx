<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeeWorkResume" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="MinWorkHours" Name="MinWorkHours" />
            <dx:GridViewDataTextColumn FieldName="EfectiveWorkHours" Name="EfectiveWorkHours" />
            <dx:GridViewDataTextColumn FieldName="ExtraHours" Name="ExtraHours" />
            <dx:GridViewDataTextColumn FieldName="BalanceHours" Name="BalanceHours" />
            <dx:GridViewDataCheckColumn FieldName="Closed" Name="Closed" />
            <dx:GridViewDataCheckColumn FieldName="ClosedToEmployees" Name="ClosedToEmployees" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel000" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonLoad_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxYear_SelectedIndexChanged" ValueField="Year" TextField="Name" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxMonth_SelectedIndexChanged" ValueField="Month" TextField="Name" />
</asp:Content>
