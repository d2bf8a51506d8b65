<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.Macwin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTypes" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditTypes" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxTypes" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="EmployeeNumber" Name="EmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="EmployeeName" Name="EmployeeName" />
            <dx:GridViewDataTextColumn FieldName="EmployeeDepartmentName" Name="EmployeeDepartmentName" />
            <dx:GridViewDataTextColumn FieldName="EmployeeDepartmentCode" Name="EmployeeDepartmentCode" />
            <dx:GridViewDataTextColumn FieldName="EmployeeCompanyNumber" Name="EmployeeCompanyNumber" />
            <dx:GridViewDataTextColumn FieldName="EmployeeCompanyName" Name="EmployeeCompanyName" />
            <dx:GridViewDataTextColumn FieldName="EntityType" Name="EntityType" />
            <dx:GridViewDataTextColumn FieldName="EntityTypeText" Name="EntityTypeText" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="Abbreviation" Name="Abbreviation" />
            <dx:GridViewDataTextColumn FieldName="AbsenceName" Name="AbsenceName" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataTextColumn FieldName="Quantity" Name="Quantity" />
            <dx:GridViewDataCheckColumn FieldName="ExportedInDays" Name="ExportedInDays" />
            <dx:GridViewDataTextColumn FieldName="AbsenceNumberDays" Name="AbsenceNumberDays" />
            <dx:GridViewDataTextColumn FieldName="ProcessedYear" Name="ProcessedYear" />
            <dx:GridViewDataTextColumn FieldName="AbsenceMealAllowance" Name="AbsenceMealAllowance" />
            <dx:GridViewDataTextColumn FieldName="VacationMealAllowance" Name="VacationMealAllowance" />
            <dx:GridViewDataTextColumn FieldName="VacationPeriod" Name="VacationPeriod" />
            <dx:GridViewDataTextColumn FieldName="EmployeeSuperior" Name="EmployeeSuperior" />
            <dx:GridViewDataDateColumn FieldName="EntryDateTime" Name="EntryDateTime" />
            <dx:GridViewDataDateColumn FieldName="ExitDateTime" Name="ExitDateTime" />
            <dx:GridViewDataTextColumn FieldName="DeviceCode" Name="DeviceCode" />
            <dx:GridViewDataTextColumn FieldName="DeviceNumber" Name="DeviceNumber" />
            <dx:GridViewDataTextColumn FieldName="TaskName" Name="TaskName" />
            <dx:GridViewDataTextColumn FieldName="TaskNumber" Name="TaskNumber" />
            <dx:GridViewDataTextColumn FieldName="MovementTypeSap" Name="MovementTypeSap" />
            <dx:GridViewDataTextColumn FieldName="MovementWorkCode" Name="MovementWorkCode" />
            <dx:GridViewDataTextColumn FieldName="MovementTypeNumeric" Name="MovementTypeNumeric" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
</asp:Content>
