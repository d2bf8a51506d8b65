<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportEmployeesCustomExport" %>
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
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Gender" Name="Gender" />
            <dx:GridViewDataTextColumn FieldName="MaritalStatus" Name="MaritalStatus" />
            <dx:GridViewDataTextColumn FieldName="DateBirth" Name="DateBirth" />
            <dx:GridViewDataDateColumn FieldName="DateBirthDecrypt" Name="DateBirthDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Age" Name="Age" />
            <dx:GridViewDataTextColumn FieldName="JoinDate" Name="JoinDate" />
            <dx:GridViewDataDateColumn FieldName="JoinDateDecrypt" Name="JoinDateDecrypt" />
            <dx:GridViewDataTextColumn FieldName="YearsService" Name="YearsService" />
            <dx:GridViewDataTextColumn FieldName="RhEmployeeNumber" Name="RhEmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="Department" Name="Department" />
            <dx:GridViewDataTextColumn FieldName="IdentityTicket" Name="IdentityTicket" />
            <dx:GridViewDataTextColumn FieldName="IdentityTicketDecrypt" Name="IdentityTicketDecrypt" />
            <dx:GridViewDataTextColumn FieldName="IdentityTicketDate" Name="IdentityTicketDate" />
            <dx:GridViewDataDateColumn FieldName="IdentityTicketDateDecrypt" Name="IdentityTicketDateDecrypt" />
            <dx:GridViewDataTextColumn FieldName="FiscalNumber" Name="FiscalNumber" />
            <dx:GridViewDataTextColumn FieldName="FiscalNumberDecrypt" Name="FiscalNumberDecrypt" />
            <dx:GridViewDataTextColumn FieldName="SocialSecurity" Name="SocialSecurity" />
            <dx:GridViewDataTextColumn FieldName="SocialSecurityDecrypt" Name="SocialSecurityDecrypt" />
            <dx:GridViewDataTextColumn FieldName="AcademicDegreeName" Name="AcademicDegreeName" />
            <dx:GridViewDataTextColumn FieldName="NationalityName" Name="NationalityName" />
            <dx:GridViewDataTextColumn FieldName="Address" Name="Address" />
            <dx:GridViewDataTextColumn FieldName="AddressDecrypt" Name="AddressDecrypt" />
            <dx:GridViewDataTextColumn FieldName="PostalCode" Name="PostalCode" />
            <dx:GridViewDataTextColumn FieldName="PostalCodeDecrypt" Name="PostalCodeDecrypt" />
            <dx:GridViewDataTextColumn FieldName="CityName" Name="CityName" />
            <dx:GridViewDataTextColumn FieldName="CompanyMobilePhone" Name="CompanyMobilePhone" />
            <dx:GridViewDataTextColumn FieldName="CompanyMobilePhoneDecrypt" Name="CompanyMobilePhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="CompanyEmail" Name="CompanyEmail" />
            <dx:GridViewDataTextColumn FieldName="CompanyEmailDecrypt" Name="CompanyEmailDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Training" Name="Training" />
            <dx:GridViewDataTextColumn FieldName="ContractName" Name="ContractName" />
            <dx:GridViewDataTextColumn FieldName="ContractDate" Name="ContractDate" />
            <dx:GridViewDataTextColumn FieldName="Category" Name="Category" />
            <dx:GridViewDataTextColumn FieldName="ExitDate" Name="ExitDate" />
            <dx:GridViewDataDateColumn FieldName="ExitDateDecrypt" Name="ExitDateDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Vacations" Name="Vacations" />
            <dx:GridViewDataTextColumn FieldName="HoursPackage" Name="HoursPackage" />
            <dx:GridViewDataTextColumn FieldName="Salary" Name="Salary" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
