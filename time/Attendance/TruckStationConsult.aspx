<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TruckStationConsult" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMonthFrom" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditMonthFrom" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMonthTo" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditMonthTo" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewTruckStation" runat="server" KeyFieldName="IdTruckStation">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdTruckStation" Name="IdTruckStation" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="MonthDisplay" Name="MonthDisplay" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
