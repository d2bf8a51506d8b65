<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeesCostCenterAllocation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartments" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="id">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="department" Name="department" />
            <dx:GridViewDataTextColumn FieldName="costCenterCode" Name="costCenterCode" />
            <dx:GridViewDataTextColumn FieldName="costCenter" Name="costCenter" />
            <dx:GridViewDataDateColumn FieldName="startDate" Name="startDate" />
            <dx:GridViewDataDateColumn FieldName="endDate" Name="endDate" />
            <dx:GridViewDataTextColumn FieldName="percentage" Name="percentage" />
            <dx:GridViewDataCheckColumn FieldName="manualChange" Name="manualChange" />
            <dx:GridViewDataCheckColumn FieldName="approved" Name="approved" />
            <dx:GridViewDataTextColumn Name="T0"><DataItemTemplate><dx:ASPxButton ID="ButtonRecusar" runat="server" OnCommand="ButtonRecusar_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
