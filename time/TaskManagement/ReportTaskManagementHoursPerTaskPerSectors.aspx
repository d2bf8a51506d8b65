<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportTaskManagementHoursPerTaskPerSectors" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxLabel ID="ASPxLabelDep" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="CostCenterTask" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="task" Name="task" />
            <dx:GridViewDataTextColumn FieldName="sector" Name="sector" />
            <dx:GridViewDataTextColumn FieldName="employeeNumber" Name="employeeNumber" />
            <dx:GridViewDataTextColumn FieldName="employee" Name="employee" />
            <dx:GridViewDataTextColumn FieldName="machine" Name="machine" />
            <dx:GridViewDataTextColumn FieldName="totalMinutes" Name="totalMinutes" />
            <dx:GridViewDataTextColumn FieldName="cost" Name="cost" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
