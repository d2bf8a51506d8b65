<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="VisitorDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonBack" runat="server" />
    <dx:ASPxButton ID="ASPxButtonForward" runat="server" OnClick="ASPxButtonForward_Click" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxButton ID="ASPxButtonDeletePhoto" runat="server" OnClick="ASPxButtonDeletePhoto_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNum" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAccessGroup" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditAccessGroup" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxAccessGroup" runat="server" ValueField="IdGroups" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowAccess" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelGender" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonListGender" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowMasterAssociation" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDateBirth" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditDateBirth" runat="server" />
    <dx:ASPxLabel ID="ASPxLabeAge" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAgeShow" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNotas" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoNotes" runat="server" />
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server"><TabPages>
    </TabPages></dx:ASPxPageControl>
    <dx:ContentControl ID="ContentControl1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicketType1" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxIdentityTicketType1" runat="server" ValueField="IdDocuments" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicket" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxIdentityTicket" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFiscalNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxFiscalNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHousePhone" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxHousePhone" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMobilePhone" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMobilePhone" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmail" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmail" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaritalStatus" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMaritalStatus" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmergencyContact" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmergencyContact" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmergencyContactNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmergencyContactNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAddress" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoAddress" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCompany" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCompany" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelProfession" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxProfession" runat="server" />
    <dx:ContentControl ID="ContentControl6" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel12" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPin" runat="server" />
    <asp:Label ID="LabelPortalAccess" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelL" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxL" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelP" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxP" runat="server" />
    <asp:Label ID="LabelSeparatorCard" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCardEnable" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCardMaster" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowNegativeBalance" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCardNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCardNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCardInternalNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCardInternalNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCardExpirationDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditCardExpirationDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCardProfile" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxCardProfile" runat="server" ValueField="IdCardProfile" TextField="Name" />
    <asp:Label ID="LabelSeparatorQrCode" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRandomQrCode" runat="server" />
    <asp:Label ID="LabelPlates" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewPlate" runat="server" OnRowInserting="ASPxGridViewPlate_RowInserting" OnRowDeleting="ASPxGridViewPlate_RowDeleting" OnRowUpdating="ASPxGridViewPlate_RowUpdating" OnRowValidating="ASPxGridViewPlate_RowValidating" KeyFieldName="IdPlates">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deletePlate" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdPlates" Name="IdPlates" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Plate" Name="Plate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeletePlates" runat="server" OnClick="ASPxButtonDeletePlates_Click" />
    <dx:ContentControl ID="ContentControlSport" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelRegisterDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditRegisterDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelProtocol" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxProtocol" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPackage" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPackage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFamily" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxFamily" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelWeight" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxWeight" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHealth" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxHealth" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPersonalTrainerName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPersonalTrainerName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPersonalTrainerSchedule" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPersonalTrainerSchedule" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelGoals" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxGoals" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMonthlyPayment" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditMonthlyPayment" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelLastPayment" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditLastPayment" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAnnuity" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditAnnuity" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPreferences" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPreferences" runat="server" />
    <dx:ContentControl ID="ContentControl13" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewVisitorSportAccessZone" runat="server" OnRowInserting="ASPxGridViewVisitorSportAccessZone_RowInserting" OnRowDeleting="ASPxGridViewVisitorSportAccessZone_RowDeleting" OnRowUpdating="ASPxGridViewVisitorSportAccessZone_RowUpdating" OnRowValidating="ASPxGridViewVisitorSportAccessZone_RowValidating" OnInitNewRow="ASPxGridViewVisitorSportAccessZone_InitNewRow" OnCellEditorInitialize="ASPxGridViewVisitorSportAccessZone_CellEditorInitialize" KeyFieldName="IdVisitorsSportAccessZones">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteAptitudeExam" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Balance" Name="Balance" />
            <dx:GridViewDataTextColumn FieldName="DailyEntries" Name="DailyEntries" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdAccessZones" Name="IdAccessZones" PropertiesComboBox-ValueField="IdAccessZones" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataComboBoxColumn FieldName="IdType" Name="IdType" PropertiesComboBox-ValueField="Id" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" PropertiesComboBox-ClientInstanceName="cmbIdType" />
            <dx:GridViewDataTextColumn FieldName="IdVisitorsSportAccessZones" Name="IdVisitorsSportAccessZones" />
            <dx:GridViewDataTextColumn FieldName="MonthEntries" Name="MonthEntries" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataComboBoxColumn FieldName="Type" Name="Type" PropertiesComboBox-ValueField="Id" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" PropertiesComboBox-ClientSideEvents-SelectedIndexChanged="function(s, e) { cmbIdType.PerformCallback(s.value); }" />
            <dx:GridViewDataTextColumn FieldName="WeekEntries" Name="WeekEntries" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteVisitorSportAccessZone" runat="server" OnClick="ASPxButtonDeleteVisitorSportAccessZone_Click" />
    <dx:ASPxButton ID="ASPxButtonSelectDeps" runat="server" OnClick="ASPxButtonSelectDeps_OnClick" />
    <dx:ASPxButton ID="ButtonLocalizar" runat="server" OnClick="ButtonLocalizar_Click" />
    <dx:ASPxButton ID="ButtonApagar" runat="server" OnClick="ButtonApagar_Click" />
    <dx:ASPxCallbackPanel ID="ASPxCallbackPanel1" runat="server" OnCallback="ASPxCallbackPanel1_Callback">
        <dx:ASPxImage ID="ASPxImagePhoto" runat="server" />
    </dx:ASPxCallbackPanel>
    <dx:ASPxButton ID="ASPxButton34" runat="server" OnClick="ASPxButton34_Click" />
    <script type="text/javascript">
        // A plate's or a sport access zone's Delete button deletes its row, as the grid's Delete does.
        function OnDeleteButtonClick(s, e) {
            if (e.buttonID == 'deletePlate' || e.buttonID == 'deleteAptitudeExam') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
