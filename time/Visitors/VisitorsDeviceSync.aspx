<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.VisitorsDeviceSync" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="Button1" runat="server" OnClick="ButtonSync_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxDelete" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowUpdating="ASPxGridView1_RowUpdating" KeyFieldName="IdVisitors">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdVisitors" Name="IdVisitors" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataTextColumn FieldName="Address" Name="Address" />
            <dx:GridViewDataTextColumn FieldName="AddressDecrypt" Name="AddressDecrypt" />
            <dx:GridViewDataCheckColumn FieldName="AllowAcess" Name="AllowAcess" />
            <dx:GridViewDataCheckColumn FieldName="AllowMasterAssociation" Name="AllowMasterAssociation" />
            <dx:GridViewDataCheckColumn FieldName="AllowNegativeBalance" Name="AllowNegativeBalance" />
            <dx:GridViewDataTextColumn FieldName="Annuity" Name="Annuity" />
            <dx:GridViewDataDateColumn FieldName="AnnuityDecrypt" Name="AnnuityDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Cellphone" Name="Cellphone" />
            <dx:GridViewDataTextColumn FieldName="CellphoneDecrypt" Name="CellphoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Company" Name="Company" />
            <dx:GridViewDataTextColumn FieldName="CompanyDecrypt" Name="CompanyDecrypt" />
            <dx:GridViewDataTextColumn FieldName="DateBirth" Name="DateBirth" />
            <dx:GridViewDataDateColumn FieldName="DateBirthDecrypt" Name="DateBirthDecrypt" />
            <dx:GridViewDataTextColumn FieldName="DateRegistration" Name="DateRegistration" />
            <dx:GridViewDataDateColumn FieldName="DateRegistrationDecrypt" Name="DateRegistrationDecrypt" />
            <dx:GridViewDataTextColumn FieldName="DocNumber" Name="DocNumber" />
            <dx:GridViewDataTextColumn FieldName="DocNumberDecrypt" Name="DocNumberDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Email" Name="Email" />
            <dx:GridViewDataTextColumn FieldName="EmailDecrypt" Name="EmailDecrypt" />
            <dx:GridViewDataTextColumn FieldName="EmergencyName" Name="EmergencyName" />
            <dx:GridViewDataTextColumn FieldName="EmergencyNameDecrypt" Name="EmergencyNameDecrypt" />
            <dx:GridViewDataTextColumn FieldName="EmergencyPhone" Name="EmergencyPhone" />
            <dx:GridViewDataTextColumn FieldName="EmergencyPhoneDecrypt" Name="EmergencyPhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Family" Name="Family" />
            <dx:GridViewDataTextColumn FieldName="FamilyDecrypt" Name="FamilyDecrypt" />
            <dx:GridViewDataTextColumn FieldName="FiscalNumber" Name="FiscalNumber" />
            <dx:GridViewDataTextColumn FieldName="FiscalNumberDecrypt" Name="FiscalNumberDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Gender" Name="Gender" />
            <dx:GridViewDataCheckColumn FieldName="GenerateRandomQrcode" Name="GenerateRandomQrcode" />
            <dx:GridViewDataTextColumn FieldName="Goals" Name="Goals" />
            <dx:GridViewDataTextColumn FieldName="GoalsDecrypt" Name="GoalsDecrypt" />
            <dx:GridViewDataTextColumn FieldName="HealthObservations" Name="HealthObservations" />
            <dx:GridViewDataTextColumn FieldName="HealthObservationsDecrypt" Name="HealthObservationsDecrypt" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="LastPayment" Name="LastPayment" />
            <dx:GridViewDataDateColumn FieldName="LastPaymentDecrypt" Name="LastPaymentDecrypt" />
            <dx:GridViewDataTextColumn FieldName="MaritalStatus" Name="MaritalStatus" />
            <dx:GridViewDataTextColumn FieldName="MaritalStatusDecrypt" Name="MaritalStatusDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Master" Name="Master" />
            <dx:GridViewDataTextColumn FieldName="MonthlyPayment" Name="MonthlyPayment" />
            <dx:GridViewDataDateColumn FieldName="MonthlyPaymentDecrypt" Name="MonthlyPaymentDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Observations" Name="Observations" />
            <dx:GridViewDataTextColumn FieldName="ObservationsDecrypt" Name="ObservationsDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Package" Name="Package" />
            <dx:GridViewDataTextColumn FieldName="PackageDecrypt" Name="PackageDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Password" Name="Password" />
            <dx:GridViewDataTextColumn FieldName="PersonalTrainerName" Name="PersonalTrainerName" />
            <dx:GridViewDataTextColumn FieldName="PersonalTrainerNameDecrypt" Name="PersonalTrainerNameDecrypt" />
            <dx:GridViewDataTextColumn FieldName="PersonalTrainerSchedule" Name="PersonalTrainerSchedule" />
            <dx:GridViewDataTextColumn FieldName="PersonalTrainerScheduleDecrypt" Name="PersonalTrainerScheduleDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Phone" Name="Phone" />
            <dx:GridViewDataTextColumn FieldName="PhoneDecrypt" Name="PhoneDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Preferences" Name="Preferences" />
            <dx:GridViewDataTextColumn FieldName="PreferencesDecrypt" Name="PreferencesDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Profession" Name="Profession" />
            <dx:GridViewDataTextColumn FieldName="ProfessionDecrypt" Name="ProfessionDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Protocol" Name="Protocol" />
            <dx:GridViewDataTextColumn FieldName="ProtocolDecrypt" Name="ProtocolDecrypt" />
            <dx:GridViewDataTextColumn FieldName="RegisterDate" Name="RegisterDate" />
            <dx:GridViewDataDateColumn FieldName="RegisterDateDecrypt" Name="RegisterDateDecrypt" />
            <dx:GridViewDataTextColumn FieldName="Weight" Name="Weight" />
            <dx:GridViewDataTextColumn FieldName="WeightDecrypt" Name="WeightDecrypt" />
            <dx:GridViewDataTextColumn FieldName="idEmployees" Name="idEmployees" />
            <dx:GridViewDataTextColumn FieldName="privilege" Name="privilege" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
