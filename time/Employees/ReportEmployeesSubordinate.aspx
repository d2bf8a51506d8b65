<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportEmployeesSubordinate" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Department" Name="Department" />
            <dx:GridViewDataTextColumn FieldName="RhEmployeeNumber" Name="RhEmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="NumberSup" Name="NumberSup" />
            <dx:GridViewDataTextColumn FieldName="NameSup" Name="NameSup" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
</asp:Content>
