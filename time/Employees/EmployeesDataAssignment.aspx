<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeesDataAssignment" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonApply" runat="server" OnClick="ButtonSync_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartments" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxAction" runat="server" ValueField="Number" TextField="Name" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployees">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataCheckColumn FieldName="EmployeeMine" Name="EmployeeMine" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="UserNewPassword" Name="UserNewPassword" />
            <dx:GridViewDataTextColumn FieldName="UserConfirmPassword" Name="UserConfirmPassword" />
            <dx:GridViewDataTextColumn FieldName="ScaleServiceName" Name="ScaleServiceName" />
            <dx:GridViewDataTextColumn FieldName="IdEmployees" Name="IdEmployees" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Initials" Name="Initials" />
            <dx:GridViewDataTextColumn FieldName="RhEmployeeNumber" Name="RhEmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="CompanyMobilePhoneDecrypt" Name="CompanyMobilePhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="CompanyPhoneDecrypt" Name="CompanyPhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="CompanyEmailDecrypt" Name="CompanyEmailDecrypt" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="NotesDecrypt" Name="NotesDecrypt" />
            <dx:GridViewDataTextColumn FieldName="GenderDisplay" Name="GenderDisplay" />
            <dx:GridViewDataTextColumn FieldName="MaritalStatusDisplay" Name="MaritalStatusDisplay" />
            <dx:GridViewDataTextColumn FieldName="DateBirthDisplay" Name="DateBirthDisplay" />
            <dx:GridViewDataTextColumn FieldName="Age" Name="Age" />
            <dx:GridViewDataTextColumn FieldName="JoinDateDisplay" Name="JoinDateDisplay" />
            <dx:GridViewDataTextColumn FieldName="CompanyWorkYears" Name="CompanyWorkYears" />
            <dx:GridViewDataTextColumn FieldName="AddressDecrypt" Name="AddressDecrypt" />
            <dx:GridViewDataTextColumn FieldName="PostalCodeDecrypt" Name="PostalCodeDecrypt" />
            <dx:GridViewDataTextColumn FieldName="PersonalHousePhoneDecrypt" Name="PersonalHousePhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="PersonalMobilePhoneDecrypt" Name="PersonalMobilePhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="PersonalEmailDecrypt" Name="PersonalEmailDecrypt" />
            <dx:GridViewDataTextColumn FieldName="FiscalNumberDecrypt" Name="FiscalNumberDecrypt" />
            <dx:GridViewDataTextColumn FieldName="IdentityTicketDecrypt" Name="IdentityTicketDecrypt" />
            <dx:GridViewDataTextColumn FieldName="IdentityTicketDateDisplay" Name="IdentityTicketDateDisplay" />
            <dx:GridViewDataTextColumn FieldName="PassportNumberDecrypt" Name="PassportNumberDecrypt" />
            <dx:GridViewDataTextColumn FieldName="EnableDisplay" Name="EnableDisplay" />
            <dx:GridViewDataTextColumn FieldName="PasswordAvailability" Name="PasswordAvailability" />
            <dx:GridViewDataTextColumn FieldName="RfidCardAvailability" Name="RfidCardAvailability" />
            <dx:GridViewDataTextColumn FieldName="FingerPrintAvailability" Name="FingerPrintAvailability" />
            <dx:GridViewDataTextColumn FieldName="BloodTypeDecrypt" Name="BloodTypeDecrypt" />
            <dx:GridViewDataTextColumn FieldName="EmergencyName1Decrypt" Name="EmergencyName1Decrypt" />
            <dx:GridViewDataTextColumn FieldName="EmergencyPhone1Decrypt" Name="EmergencyPhone1Decrypt" />
            <dx:GridViewDataTextColumn FieldName="EmergencyName2Decrypt" Name="EmergencyName2Decrypt" />
            <dx:GridViewDataTextColumn FieldName="EmergencyPhone2Decrypt" Name="EmergencyPhone2Decrypt" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="CityName" Name="CityName" />
            <dx:GridViewDataTextColumn FieldName="NationalityName" Name="NationalityName" />
            <dx:GridViewDataTextColumn FieldName="CountryName" Name="CountryName" />
            <dx:GridViewDataTextColumn FieldName="IdentityTicketCityName" Name="IdentityTicketCityName" />
            <dx:GridViewDataTextColumn FieldName="PassportCountryName" Name="PassportCountryName" />
            <dx:GridViewDataCheckColumn FieldName="HasAutomaticScale" Name="HasAutomaticScale" />
            <dx:GridViewDataTextColumn FieldName="ProfileName" Name="ProfileName" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The popups the code-behind opens with RegisterStartupScript, one per action.
        function showPanelDepartment() { window.open('PanelDepartments.aspx', 'PanelDepartment'); }
        function showPanelSchedule() { window.open('PanelSchedules.aspx', 'PanelSchedule'); }
        function showPanelAutomaticInOut() { window.open('PanelAutomaticInOut.aspx', 'PanelAutomaticInOut'); }
        function showPanelLeaders() { window.open('PanelLeaders.aspx', 'PanelLeaders'); }
        function showPanelVacations() { window.open('PanelVacations.aspx', 'PanelVacations'); }
        function showPanelParameters() { window.open('PanelParameters.aspx', 'PanelParameters'); }
        function showPanelPackageHours() { window.open('PanelPackageHours.aspx', 'PanelPackageHours'); }
        function showPanelProfessionalCategory() { window.open('PanelProfessionalCategory.aspx', 'PanelProfessionalCategory'); }
        function showPanelCompetences() { window.open('PanelCompetences.aspx', 'PanelCompetences'); }
        function showPanelTraining() { window.open('PanelTraining.aspx', 'PanelTraining'); }
        function showPanelMaritalStatus() { window.open('PanelMaritalStatus.aspx', 'PanelMaritalStatus'); }
        function showPanelGender() { window.open('PanelGender.aspx', 'PanelGender'); }
        function showPanelZones() { window.open('PanelZones.aspx', 'PanelZones'); }
        function showPanelTasks() { window.open('PanelTasks.aspx', 'PanelTasks'); }
        function showPanelEmployeesTypeExtraHours() { window.open('PanelEmployeesTypeExtraHours.aspx', 'PanelEmployeesTypeExtraHours'); }
        function showPanelWorkCity() { window.open('PanelWorkCity.aspx', 'PanelWorkCity'); }
        function showPanelProofOfLife() { window.open('PanelProofOfLife.aspx', 'PanelProofOfLife'); }
        function showPanelDocumentsType() { window.open('PanelDocumentsType.aspx', 'PanelDocumentsType'); }
        function showPanelScalesServices() { window.open('PanelScalesServices.aspx', 'PanelScalesServices'); }
        function showPanelMovements() { window.open('../Attendance/PanelAddMovimentsMultipleEmployees.aspx?dataassignment=true', 'PanelMovements'); }
        function showPanelVacationsCreate() { window.open('PanelVacationsCreate.aspx', 'PanelVacationsCreate'); }
        function showPanelVacationsNotAllowed() { window.open('PanelVacationsNotAllowed.aspx', 'PanelVacationsNotAllowed'); }
        function showPanelAiSchedule() { window.open('PanelAiSchedule.aspx', 'PanelAiSchedule'); }
    </script>
</asp:Content>
