<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.VisitorList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDisable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDisable_CheckedChanged" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" OnCustomButtonInitialize="ASPxGridView1_CustomButtonInitialize" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback" KeyFieldName="IdVisitors">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerCustomButtonEnable" Text="Enable" />
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerCustomButtonDisable" Text="Disable" />
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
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
            <dx:GridViewDataTextColumn Name="EnableDisable"><DataItemTemplate><asp:ImageButton ID="ImageButtonEnable" runat="server" /><asp:ImageButton ID="ImageButtonDisable" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // A row's edit button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key; enable and disable are the server's.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
            else e.processOnServer = true;
        }
    </script>
</asp:Content>
