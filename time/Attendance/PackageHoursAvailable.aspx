<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="PackageHoursAvailable" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="Balance" Name="Balance" />
            <dx:GridViewDataTextColumn FieldName="BalanceHoursFormat" Name="BalanceHoursFormat" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
