<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeeDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonBack" runat="server" />
    <dx:ASPxButton ID="ASPxButtonForward" runat="server" OnClick="ASPxButtonForward_Click" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <asp:Button ID="ButtonAddNewSchedule" runat="server" OnClick="ButtonAddNewSchedule_Click" />
    <dx:ASPxButton ID="ASPxButtonDeletePhoto" runat="server" OnClick="ASPxButtonDeletePhoto_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNum" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="DepartmentsAll" AllowFocusedNode="true" />
    <div id="access_group_div" runat="server"></div>
    <dx:ASPxLabel ID="ASPxLabelAccessGroup" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditAccessGroup" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxAccessGroup" runat="server" ValueField="IdGroups" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelGender" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonListGender" runat="server"><Items><dx:ListEditItem Text="0" Value="0" /><dx:ListEditItem Text="1" Value="1" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabelDef" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonListDeficient" runat="server"><Items><dx:ListEditItem Text="0" Value="0" /><dx:ListEditItem Text="1" Value="1" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabelMaritalStatus" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonListMaritalStatus" runat="server"><Items><dx:ListEditItem Text="0" Value="0" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /><dx:ListEditItem Text="3" Value="3" /><dx:ListEditItem Text="4" Value="4" /><dx:ListEditItem Text="5" Value="5" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabelDateBirth" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditDateBirth" runat="server" />
    <dx:ASPxLabel ID="ASPxLabeAge" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAgeShow" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEntryDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEntryDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelExitDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditExitDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel40" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelServiceShow" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNotas" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoNotes" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel5" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel43" runat="server" />
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server"><TabPages>
        <dx:TabPage Name="DadosFunc" Text="DadosFunc" />
        <dx:TabPage Name="Leader" Text="Leader" />
        <dx:TabPage Name="Ferias" Text="Ferias" />
        <dx:TabPage Name="Horarios" Text="Horarios" />
        <dx:TabPage Name="AiSchedule" Text="AiSchedule" />
        <dx:TabPage Name="DadosUser" Text="DadosUser" />
        <dx:TabPage Name="Contats" Text="Contats" />
        <dx:TabPage Name="Company" Text="Company" />
        <dx:TabPage Name="Career" Text="Career" />
        <dx:TabPage Name="accessMethods" Text="accessMethods" />
        <dx:TabPage Name="PackageHours" Text="PackageHours" />
        <dx:TabPage Name="PackageHoursConfigs" Text="PackageHoursConfigs" />
        <dx:TabPage Name="contingents" Text="contingents" />
        <dx:TabPage Name="Documents" Text="Documents" />
        <dx:TabPage Name="AptitudeExams" Text="AptitudeExams" />
        <dx:TabPage Name="OperationReq" Text="OperationReq" />
        <dx:TabPage Name="Skills" Text="Skills" />
        <dx:TabPage Name="Contract" Text="Contract" />
        <dx:TabPage Name="Training" Text="Training" />
        <dx:TabPage Name="AutomaticInsOuts" Text="AutomaticInsOuts" />
        <dx:TabPage Name="Parameters" Text="Parameters" />
        <dx:TabPage Name="Zones" Text="Zones" />
        <dx:TabPage Name="Tasks" Text="Tasks" />
        <dx:TabPage Name="Salary" Text="Salary" />
        <dx:TabPage Name="DocumentsType" Text="DocumentsType" />
        <dx:TabPage Name="TypeExtraHours" Text="TypeExtraHours" />
    </TabPages></dx:ASPxPageControl>
    <dx:ContentControl ID="ContentControl1" runat="server" />
    <asp:Label ID="LabelPersonalData" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicketType1" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxIdentityTicketType1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicket" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxIdentityTicket" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicketPlace" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxIdentityTicketPlace" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicketDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditIdentityTicketDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicketType2" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxIdentityTicketType2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIdentityTicket2" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxIdentityTicket2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFiscalNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxFiscalNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSocialSecurity" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSocialSecurity" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAcademicDegree" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxAcademicDegree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNationality" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxNationality" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPassportCountry" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxPassportCountry" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPrimaveraCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPrimaverCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel15" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNib" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel29" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNib2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel30" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNib3" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelChilds" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditChilds" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDependenceNumber" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditDependenceNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel28" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNib4" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPharmaceuticalAssociationRegistrationNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPharmaceuticalAssociationRegistrationNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPharmaceuticalAssociationProfessionalCard" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPharmaceuticalAssociationProfessionalCard" runat="server" />
    <asp:Label ID="LabelContact" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCountry" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxCountry" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCity" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxCity" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPostalCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPostalCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHousePhone" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxHousePhone" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMobilePhone" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMobilePhone" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPersonalEmail" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPersonalEmail" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAddress" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoAddress" runat="server" />
    <asp:Label ID="LabelEmergencies" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel21" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmergencyContactName1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel23" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmergencyContact1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel20" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxBloodType" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel22" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmergencyContactName2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel24" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEmergencyContact2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelActiveDir" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxActiveDir" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDeletePersonalData" runat="server" OnClick="ASPxButtonDeletePersonalData_Click" />
    <dx:ContentControl ID="ContentControl7" runat="server" />
    <asp:Label ID="LabelCompanyData" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel19" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCompanyEmail" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxContacts" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel17" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCompanyPhone" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel18" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCompanyCellPhone" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel32" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditPublicFunctionJoinDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInitials" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxInitials" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxWeekHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel34" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNumberProfessionalSituation" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel33" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxProfessionalSituation" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelA1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditA1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCompanyNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCompanyNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCompanyName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCompanyName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPrice" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPrice" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInsuranceCompany" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxInsuranceCompany" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInsuranceStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditInsuranceStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInsuranceEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditInsuranceEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInsuranceType" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxInsuranceType" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInsurancePolicy" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxInsurancePolicy" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelRegime" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxRegime" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelmeasure" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxmeasure" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelmeasureDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxmeasureDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelhumanResourcesArea" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxhumanResourcesArea" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelhumanResourcesAreaDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxhumanResourcesAreaDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelhumanResourcesSubarea" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxhumanResourcesSubarea" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelhumanResourcesSubareaDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxhumanResourcesSubareaDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelemployeeGroup" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxemployeeGroup" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelemployeeGroupDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxemployeeGroupDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelemployeeSubgroup" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxemployeeSubgroup" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelemployeeSubgroupDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxemployeeSubgroupDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelprocessingArea" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxprocessingArea" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelprocessingAreaDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxprocessingAreaDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelposition" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxposition" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelpositionDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxpositionDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelprofession" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxprofession" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelprofessionDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxprofessionDescription" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxisPensioner" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxisDeceased" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxdislocated" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxLunchAllowed" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxLunchEntryAllowed" runat="server" />
    <asp:Label ID="LabelWorkCities" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeWorkCity" runat="server" OnRowInserting="ASPxGridViewEmployeeWorkCity_RowInserting" OnRowDeleting="ASPxGridViewEmployeeWorkCity_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeWorkCity_RowUpdating" OnRowValidating="ASPxGridViewEmployeeWorkCity_RowValidating" KeyFieldName="Id">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteWorkCity" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdCity" Name="IdCity" PropertiesComboBox-ValueField="IdCity" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeWorkCity" runat="server" OnClick="ASPxButtonDeleteEmployeeWorkCity_Click" />
    <dx:ASPxLabel ID="ASPxLabel31" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxWorkCity" runat="server" />
    <dx:ContentControl ID="ContentControl3" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeSuperior" runat="server" OnRowInserting="ASPxGridViewEmployeeSuperior_RowInserting" OnRowDeleting="ASPxGridViewEmployeeSuperior_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeSuperior_RowUpdating" OnRowValidating="ASPxGridViewEmployeeSuperior_RowValidating" OnInitNewRow="ASPxGridViewEmployeeSuperior_InitNewRow" KeyFieldName="IdEmployeeSuperior">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteEmployeeSuperior" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeeSuperior" Name="IdEmployeeSuperior" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdEmployeesSuperior" Name="IdEmployeesSuperior" PropertiesComboBox-ValueField="IdEmployees" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Level" Name="Level" />
            <dx:GridViewDataTextColumn FieldName="TypeOfLevel" Name="TypeOfLevel" />
            <dx:GridViewDataTextColumn FieldName="TypeOfLevelString" Name="TypeOfLevelString"><EditItemTemplate><dx:ASPxListBox ID="ASPxListBoxTypeOfLevel" runat="server" OnDataBound="ASPxListBoxTypeOfLevel_DataBound"><Items><dx:ListEditItem Text="Absences" Value="0" /><dx:ListEditItem Text="Vacations" Value="1" /><dx:ListEditItem Text="Movements" Value="2" /><dx:ListEditItem Text="Expenses" Value="3" /></Items></dx:ASPxListBox></EditItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButton9" runat="server" />
    <dx:ContentControl ID="ContentControl4" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewVacationResume" runat="server" OnRowInserting="ASPxGridViewVacationResume_RowInserting" OnRowDeleting="ASPxGridViewVacationResume_RowDeleting" OnRowUpdating="ASPxGridViewVacationResume_RowUpdating" OnRowValidating="ASPxGridViewVacationResume_RowValidating" OnInitNewRow="ASPxGridViewVacationResume_InitNewRow" KeyFieldName="IdVacationsResume">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteVacations" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdVacationsResume" Name="IdVacationsResume" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Available" Name="Available" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataCheckColumn FieldName="ManualyClassified" Name="ManualyClassified" />
            <dx:GridViewDataTextColumn FieldName="Notes" Name="Notes" />
            <dx:GridViewDataTextColumn FieldName="Older" Name="Older" />
            <dx:GridViewDataCheckColumn FieldName="OlderApproved" Name="OlderApproved" />
            <dx:GridViewDataTextColumn FieldName="Total" Name="Total" />
            <dx:GridViewDataTextColumn FieldName="Used" Name="Used" />
            <dx:GridViewDataTextColumn FieldName="Year" Name="Year" />
        </Columns>
    </dx:ASPxGridView>
    <asp:Label ID="LabelVacationsLegendC" runat="server" />
    <asp:Label ID="LabelVacationsLegendD" runat="server" />
    <asp:Label ID="LabelVacationsLegendE" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDeleteVacationsResume" runat="server" />
    <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" OnClick="ASPxButtonRecalc_Click" />
    <asp:Label ID="LabelVacationsNotAllowed" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeNotAllowVacation" runat="server" OnRowInserting="ASPxGridViewEmployeeNotAllowVacation_RowInserting" OnRowDeleting="ASPxGridViewEmployeeNotAllowVacation_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeNotAllowVacation_RowUpdating" OnRowValidating="ASPxGridViewEmployeeNotAllowVacation_RowValidating" KeyFieldName="IdEmployeesNotAllowVacations">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteNotAllowVacations" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesNotAllowVacations" Name="IdEmployeesNotAllowVacations" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteVacationsNotAllowed" runat="server" />
    <dx:ContentControl ID="ContentControl5" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeProfile" runat="server" OnRowInserting="ASPxGridViewEmployeeProfile_RowInserting" OnRowDeleting="ASPxGridViewEmployeeProfile_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeProfile_RowUpdating" OnRowValidating="ASPxGridViewEmployeeProfile_RowValidating" OnInitNewRow="ASPxGridViewEmployeeProfile_InitNewRow" KeyFieldName="IdEmployeeProfile">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteProfile" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeeProfile" Name="IdEmployeeProfile" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="DataEnd" Name="DataEnd" />
            <dx:GridViewDataDateColumn FieldName="DataInit" Name="DataInit" />
            <dx:GridViewDataComboBoxColumn FieldName="IdProfile" Name="IdProfile" PropertiesComboBox-ValueField="IdProfile" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteProfile" runat="server" />
    <asp:Label ID="LabelServices" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeScaleService" runat="server" OnRowInserting="ASPxGridViewEmployeeScaleService_RowInserting" OnRowDeleting="ASPxGridViewEmployeeScaleService_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeScaleService_RowUpdating" OnRowValidating="ASPxGridViewEmployeeScaleService_RowValidating" OnInitNewRow="ASPxGridViewEmployeeScaleService_InitNewRow" KeyFieldName="IdEmployeesScalesServices">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteServices" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesScalesServices" Name="IdEmployeesScalesServices" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataComboBoxColumn FieldName="Id_ScalesServices" Name="Id_ScalesServices" PropertiesComboBox-ValueField="IdScalesServices" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Percentage" Name="Percentage" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonServicesDelete" runat="server" />
    <dx:ContentControl ID="ContentControl25" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewAiEmployeeParameter" runat="server" OnRowInserting="ASPxGridViewAiEmployeeParameter_RowInserting" OnRowDeleting="ASPxGridViewAiEmployeeParameter_RowDeleting" OnRowUpdating="ASPxGridViewAiEmployeeParameter_RowUpdating" OnRowValidating="ASPxGridViewAiEmployeeParameter_RowValidating" OnInitNewRow="ASPxGridViewAiEmployeeParameter_InitNewRow" KeyFieldName="Id">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteAiEmployeeParameter" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="AllowedDays" Name="AllowedDays" />
            <dx:GridViewDataTextColumn FieldName="AllowedDaysString" Name="AllowedDaysString" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="MaxConsecutiveOffDays" Name="MaxConsecutiveOffDays" />
            <dx:GridViewDataTextColumn FieldName="MaxConsecutiveWorkDays" Name="MaxConsecutiveWorkDays" />
            <dx:GridViewDataTextColumn FieldName="MinConsecutiveWorkDays" Name="MinConsecutiveWorkDays" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonAiEmployeeParameter" runat="server" />
    <asp:Label ID="Label1" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewAiEmployeeAllowedSchedule" runat="server" OnRowUpdating="ASPxGridViewAiEmployeeAllowedSchedule_RowUpdating" OnRowValidating="ASPxGridViewAiEmployeeAllowedSchedule_RowValidating" OnInitNewRow="ASPxGridViewAiEmployeeAllowedSchedule_InitNewRow" OnRowInserting="ASPxGridViewAiEmployeeAllowedSchedule_RowInserting" OnRowDeleting="ASPxGridViewAiEmployeeAllowedSchedule_RowDeleting" KeyFieldName="Id">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteAiEmployeeAllowedSchedule" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdSchedule" Name="IdSchedule" PropertiesComboBox-ValueField="IdSchedules" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataCheckColumn FieldName="IsBaseSchedule" Name="IsBaseSchedule" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonAiEmployeeAllowedSchedule" runat="server" />
    <dx:ContentControl ID="ContentControl6" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDeviceName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDeviceName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDeviceNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDeviceNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel36" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxPrivilege" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel12" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPin" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDeleteFingerPrints" runat="server" OnClick="ASPxButtonDeleteFingerPrints_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteFaces" runat="server" OnClick="ASPxButtonDeleteFaces_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteFacesv2" runat="server" OnClick="ASPxButtonDeleteFacesv2_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteDevicePhoto" runat="server" OnClick="ASPxButtonDeleteDevicePhoto_Click" />
    <dx:ASPxButton ID="ASPxButtonDeletePalm" runat="server" OnClick="ASPxButtonDeletePalm_Click" />
    <asp:Label ID="LabelSeparatorCard" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewRfidCards" runat="server" OnRowDeleting="ASPxGridViewRfidCard_RowDeleting" KeyFieldName="IdRfidCards">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteRfidCard" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdRfidCards" Name="IdRfidCards" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataTextColumn FieldName="Balance" Name="Balance" />
            <dx:GridViewDataTextColumn FieldName="ConversionMode" Name="ConversionMode" />
            <dx:GridViewDataTextColumn FieldName="CustomID" Name="CustomID" />
            <dx:GridViewDataTextColumn FieldName="DesfireInput" Name="DesfireInput" />
            <dx:GridViewDataTextColumn FieldName="FacilityCode" Name="FacilityCode" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="NumberIntegration" Name="NumberIntegration" />
            <dx:GridViewDataTextColumn FieldName="OriginalNumber" Name="OriginalNumber" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonConvertLast6" runat="server" OnClick="ASPxButtonConvertLast6_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteRfidCard" runat="server" OnClick="ASPxButtonDeleteRfidCard_Click" />
    <div id="access_method_div" runat="server"></div>
    <asp:Label ID="LabelSeparatorQrCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelQrCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxQrCode" runat="server" />
    <dx:ASPxButton ID="ASPxButtonGenerateQrCode" runat="server" OnClick="ASPxButtonGenerateQrCode_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRandomQrCode" runat="server" />
    <asp:Label ID="LabelPlates" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewPlate" runat="server" OnRowInserting="ASPxGridViewPlate_RowInserting" OnRowDeleting="ASPxGridViewPlate_RowDeleting" OnRowUpdating="ASPxGridViewPlate_RowUpdating" OnRowValidating="ASPxGridViewPlate_RowValidating" KeyFieldName="IdPlates">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deletePlate" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdPlates" Name="IdPlates" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Plate" Name="Plate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeletePlates" runat="server" OnClick="ASPxButtonDeletePlates_Click" />
    <asp:Label ID="LabelTag" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTag" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxTag" runat="server" />
    <asp:Label ID="LabelSeparatorTerminals" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsultEmployeeTerminals" runat="server" OnClick="ASPxButtonConsultEmployeeTerminals_Click" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeTerminals" runat="server" KeyFieldName="IdUsersInDevice">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdUsersInDevice" Name="IdUsersInDevice" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdDevice" Name="IdDevice" PropertiesComboBox-ValueField="IdDevices" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataCheckColumn FieldName="HasPassword" Name="HasPassword" />
            <dx:GridViewDataCheckColumn FieldName="HasCard" Name="HasCard" />
            <dx:GridViewDataCheckColumn FieldName="HasFingerPrint" Name="HasFingerPrint" />
            <dx:GridViewDataCheckColumn FieldName="HasFace" Name="HasFace" />
            <dx:GridViewDataCheckColumn FieldName="HasPalm" Name="HasPalm" />
            <dx:GridViewDataCheckColumn FieldName="HasFaceVisibleLight" Name="HasFaceVisibleLight" />
            <dx:GridViewDataCheckColumn FieldName="HasBiophoto" Name="HasBiophoto" />
            <dx:GridViewDataDateColumn FieldName="LastMovementDate" Name="LastMovementDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ContentControl ID="ContentControl2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel11" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxRoles" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel9" runat="server" />
    <uc:SelectionTree ID="SelectionTree1" runat="server" Type="DepartmentsAll" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAdminApproval" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel13" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxU" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel6" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxUAD" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticApproval" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel8" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxUP" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel10" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxUPR" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxChangePasswordNextLogin" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNeed2FA" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelUserDevices" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditUserDevices" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxUsersDevices" runat="server" ValueField="IdDevices" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllReasonsAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAllReasonsAvailable_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelReason" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditUserReason" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxUserReason" runat="server" ValueField="IdReasons" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxallSectorsAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxallSectorsAvailable_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelUsersSectors" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditUsersSectors" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxUsersSectors" runat="server" ValueField="IdSectors" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxallScalesAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxallScalesAvailable_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelUsersScales" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditUsersScales" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxUsersScales" runat="server" ValueField="IdScalesServices" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ContentControl ID="ContentControl11" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDefaultHourPackage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel38" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPackageHoursBalance" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewHourPackage" runat="server" KeyFieldName="IdHoursPackage">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdHoursPackage" Name="IdHoursPackage" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Balance" Name="Balance" />
            <dx:GridViewDataTextColumn FieldName="BalanceHoursFormat" Name="BalanceHoursFormat" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataComboBoxColumn FieldName="Month" Name="Month" PropertiesComboBox-ValueField="Month" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataTextColumn FieldName="Year" Name="Year" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonRemovePackageHoursMonth" runat="server" OnClick="ASPxButtonRemovePackageHoursMonth_Click" />
    <dx:ASPxButton ID="ASPxButton13" runat="server" />
    <dx:ASPxButton ID="ASPxButtonClearPackageHours" runat="server" OnClick="ASPxButtonClearPackageHours_Click" />
    <asp:Label ID="LabelPackageHours" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewHourPackageManualAdjustment" runat="server" OnRowDeleting="ASPxGridViewHourPackageManualAdjustment_RowDeleting" OnRowUpdating="ASPxGridViewHourPackageManualAdjustment_RowUpdating" OnRowValidating="ASPxGridViewHourPackageManualAdjustment_RowValidating" OnInitNewRow="ASPxGridViewHourPackageManualAdjustment_InitNewRow" OnRowInserting="ASPxGridViewHourPackageManualAdjustment_RowInserting" KeyFieldName="IdHoursPackageManualAdjustments">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deletePacakheHourBalance" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdHoursPackageManualAdjustments" Name="IdHoursPackageManualAdjustments" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Balance" Name="Balance" />
            <dx:GridViewDataTextColumn FieldName="BalanceHoursFormat" Name="BalanceHoursFormat" />
            <dx:GridViewDataComboBoxColumn FieldName="Month" Name="Month" PropertiesComboBox-ValueField="Month" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataTextColumn FieldName="Year" Name="Year" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonPackageHoursRemoveBalance" runat="server" />
    <dx:ContentControl ID="ContentControl12" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPackageDiffer" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxPackageDiffer_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutoApprove" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNegativeValues" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNeedEmployeeJustification" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDaysPackagePos" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditPackagePos" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="packagePos" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelDaysPackageNeg" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditPackageNeg" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="packageNeg" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutoUsePackage" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPermitDiscountFullDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutoUsePackageDelays" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPermitDiscount" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHolidayFullDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNotCount" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinTime" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinTime" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxTime" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxTime" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageMaxDayMinutesNegative" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxDayMinutesNegative" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxValue" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxValue" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageMaxMonthMinutesNegative" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxMonthMinutesNegative" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinMonth" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinMonth" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageMaxQuarterPass" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxQuarterPass" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageFirstToExtraHours" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToExtraHours" runat="server" AutoPostBack="true" OnValueChanged="ASPxSpinEditHourPackageFirstToExtraHours_ValueChanged" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageFirstToPackageHours" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstToPackageHours" runat="server" AutoPostBack="true" OnValueChanged="ASPxSpinEditHourPackageFirstToPackageHours_ValueChanged" />
    <dx:ASPxLabel ID="ASPxLabelHoursPackagePercent" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHoursPackagePercent" runat="server" AutoPostBack="true" OnValueChanged="ASPxSpinEditHoursPackagePercent_ValueChanged" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageNumberOfMinutesToAccumulateForEachExtraHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelHourPackageFirstHourPercentage" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageFirstHourPercentage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageSecondHourPercentage" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSecondHourPercentage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageThirdHourPercentage" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageThirdHourPercentage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageSaturdayPercentage" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSaturdayPercentage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageSundayPercentage" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageSundayPercentage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageHolidayPercentage" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayPercentage" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageHolidayFixedValue" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayFixedValue" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageHolidayMinTimeToUseFixedValue" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageHolidayMinTimeToUseFixedValue" runat="server" />
    <dx:ContentControl ID="ContentControl19" runat="server" />
    <asp:Label ID="LabelSeparatorGeral" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRemoveLunchHour" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRemoveLunchHourWithoutMoviments" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHolidaysIgnored" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxExtraHoursIgnored" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNoExport" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditNoExport" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowPortalMovement" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowMobileMovement" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowTeleworkMovement" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowDrag" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNotAllowRemoveSendPosition" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelGmtTime" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxGmtTime" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryToMake2Movements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryToMake4Movements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxoneMoveADay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxtwoMovesADay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxfourMovesADay" runat="server" />
    <asp:Label ID="LabelSeparatorMobile" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNotShowMap" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowOfflineMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxsendDriveStatus" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryChooseTask" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowCloseTasks" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxshowAllTasks" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxshowAllSectorOnSectorsAddMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxnotAppearOnSectorsAddMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNeedToSendDetails" runat="server" />
    <asp:Label ID="LabelSeparatorParameters" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDifferParameters" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDifferParameters_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInitHourNoc" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditInitHourNoc" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndHourNoc" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEndHourNoc" runat="server" />
    <dx:ContentControl ID="ContentControl23" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentTypeExtraHours" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeTypeExtraHour" runat="server" OnRowDeleting="ASPxGridViewEmployeeTypeExtraHour_RowDeleting" OnRowValidating="ASPxGridViewEmployeeTypeExtraHour_RowValidating" OnRowInserting="ASPxGridViewEmployeeTypeExtraHour_RowInserting" OnInitNewRow="ASPxGridViewEmployeeTypeExtraHour_InitNewRow" OnCustomButtonInitialize="ASPxGridViewEmployeeTypeExtraHour_CustomButtonInitialize" OnCellEditorInitialize="ASPxGridViewEmployeeTypeExtraHour_CellEditorInitialize" KeyFieldName="IdEmployeesTypeExtraHours">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteTypeExtraHours" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesTypeExtraHours" Name="IdEmployeesTypeExtraHours" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataDateColumn FieldName="EndTime" Name="EndTime" />
            <dx:GridViewDataTextColumn FieldName="Factor" Name="Factor" />
            <dx:GridViewDataTextColumn FieldName="IdTypeExtraHours" Name="IdTypeExtraHours" />
            <dx:GridViewDataCheckColumn FieldName="IsByPeriod" Name="IsByPeriod" />
            <dx:GridViewDataTextColumn FieldName="NumberHours" Name="NumberHours" />
            <dx:GridViewDataDateColumn FieldName="StartTime" Name="StartTime" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ContentControl ID="ContentControl9" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeContingent" runat="server" OnRowInserting="ASPxGridViewEmployeeContingent_RowInserting" OnRowDeleting="ASPxGridViewEmployeeContingent_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeContingent_RowUpdating" OnRowValidating="ASPxGridViewEmployeeContingent_RowValidating" OnInitNewRow="ASPxGridViewEmployeeContingent_InitNewRow" OnCellEditorInitialize="ASPxGridViewEmployeeContingent_CellEditorInitialize" OnCustomCallback="ASPxGridViewEmployeeContingent_CustomCallback" KeyFieldName="IdEmployeesContingent">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" EndCallback="OnContingentEndCallback" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteContingent" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesContingent" Name="IdEmployeesContingent" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="CalcValues" Name="CalcValues" PropertiesComboBox-ValueField="CalcValues" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataComboBoxColumn FieldName="DaysOrHours" Name="DaysOrHours" PropertiesComboBox-ValueField="DaysOrHours" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="FixedValue" Name="FixedValue" />
            <dx:GridViewDataComboBoxColumn FieldName="IdContingent" Name="IdContingent" PropertiesComboBox-ValueField="IdContingent" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataComboBoxColumn FieldName="Period" Name="Period" PropertiesComboBox-ValueField="Period" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButton3" runat="server" />
    <asp:Label ID="LabelContigent" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeContingentValue" runat="server" OnRowInserting="ASPxGridViewEmployeeContingentValue_RowInserting" OnRowDeleting="ASPxGridViewEmployeeContingentValue_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeContingentValue_RowUpdating" OnRowValidating="ASPxGridViewEmployeeContingentValue_RowValidating" OnInitNewRow="ASPxGridViewEmployeeContingentValue_InitNewRow" OnCustomUnboundColumnData="ASPxGridViewEmployeeContingentValue_CustomUnboundColumnData" KeyFieldName="IdEmployeesContingentValues">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteContingentValue" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesContingentValues" Name="IdEmployeesContingentValues" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="BalanceDays" Name="BalanceDays" />
            <dx:GridViewDataTextColumn FieldName="BalanceHours" Name="BalanceHours" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdContingent" Name="IdContingent" PropertiesComboBox-ValueField="IdContingent" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Manual" Name="Manual" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataTextColumn FieldName="UsedDays" Name="UsedDays" />
            <dx:GridViewDataTextColumn FieldName="UsedHours" Name="UsedHours" />
            <dx:GridViewDataTextColumn FieldName="DynamicBalance" Name="DynamicBalance" />
            <dx:GridViewDataTextColumn FieldName="DynamicUsed" Name="DynamicUsed" />
            <dx:GridViewDataTextColumn FieldName="DynamicAvailable" Name="DynamicAvailable" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButton5" runat="server" />
    <dx:ASPxButton ID="ASPxButton6" runat="server" />
    <dx:ContentControl ID="ContentControl18" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeAutomaticInOut" runat="server" OnRowInserting="ASPxGridViewEmployeeAutomaticInOut_RowInserting" OnRowDeleting="ASPxGridViewEmployeeAutomaticInOut_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeAutomaticInOut_RowUpdating" OnRowValidating="ASPxGridViewEmployeeAutomaticInOut_RowValidating" OnInitNewRow="ASPxGridViewEmployeeAutomaticInOut_InitNewRow" KeyFieldName="IdEmployeesAutomaticInsOuts">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteAutomaticaInOut" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesAutomaticInsOuts" Name="IdEmployeesAutomaticInsOuts" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="AccordingToSchedule" Name="AccordingToSchedule" />
            <dx:GridViewDataTextColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataCheckColumn FieldName="AddBreakMovements" Name="AddBreakMovements" />
            <dx:GridViewDataCheckColumn FieldName="AddEntryExitMovements" Name="AddEntryExitMovements" />
            <dx:GridViewDataDateColumn FieldName="BeginDate" Name="BeginDate" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeat" Name="DaysToRepeat" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataDateColumn FieldName="LastRun" Name="LastRun" />
            <dx:GridViewDataComboBoxColumn FieldName="MovimentType" Name="MovimentType" PropertiesComboBox-ValueField="IdMovimentsType" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataCheckColumn FieldName="OnlyAddIfHaveMovements" Name="OnlyAddIfHaveMovements" />
            <dx:GridViewDataDateColumn FieldName="RandomTime" Name="RandomTime" />
            <dx:GridViewDataTimeEditColumn FieldName="Time" Name="Time" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeatString" Name="DaysToRepeatString"><EditItemTemplate><dx:ASPxListBox ID="ASPxListBoxDaysToRepeat" runat="server" ValueField="Id" TextField="Name" DataSource='<%# track.domain.Entities.WeekDayDto.GetData() %>' OnDataBound="ASPxListBoxDaysToRepeat_DataBound" /></EditItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonProcess" runat="server" OnClick="ASPxButtonProcess_Click" />
    <dx:ASPxButton ID="ASPxButton32" runat="server" />
    <dx:ASPxButton ID="ASPxButton31" runat="server" />
    <dx:ContentControl ID="ContentControlEmployeeWorkRegime" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeWorkRegime" runat="server" OnRowInserting="ASPxGridViewEmployeeWorkRegime_RowInserting" OnRowDeleting="ASPxGridViewEmployeeWorkRegime_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeWorkRegime_RowUpdating" OnRowValidating="ASPxGridViewEmployeeWorkRegime_RowValidating" OnInitNewRow="ASPxGridViewEmployeeWorkRegime_InitNewRow" KeyFieldName="Id">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteEmployeeWorkRegime" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataCheckColumn FieldName="IsActive" Name="IsActive" />
            <dx:GridViewDataTextColumn FieldName="NumberDays" Name="NumberDays" />
            <dx:GridViewDataTextColumn FieldName="PeriodType" Name="PeriodType" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeWorkRegime" runat="server" OnClick="ASPxButtonDeleteEmployeeWorkRegime_Click" />
    <dx:ContentControl ID="ContentControl20" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllZones" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeZone" runat="server" OnRowInserting="ASPxGridViewEmployeeZone_RowInserting" OnRowDeleting="ASPxGridViewEmployeeZone_RowDeleting" OnRowValidating="ASPxGridViewEmployeeZone_RowValidating" KeyFieldName="IdEmployeesZones">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteZone" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesZones" Name="IdEmployeesZones" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdZones" Name="IdZones" PropertiesComboBox-ValueField="IdZones" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonZonesDelete" runat="server" />
    <dx:ContentControl ID="ContentControl21" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowAllTasks" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeTaskManagement" runat="server" OnRowInserting="ASPxGridViewEmployeeTaskManagement_RowInserting" OnRowDeleting="ASPxGridViewEmployeeTaskManagement_RowDeleting" OnRowValidating="ASPxGridViewEmployeeTaskManagement_RowValidating" KeyFieldName="IdEmployeesTaskManagement">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteTask" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesTaskManagement" Name="IdEmployeesTaskManagement" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdTaskManagement" Name="IdTaskManagement" PropertiesComboBox-ValueField="IdTaskManagement" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="IdEmployeeTaskManagement" Name="IdEmployeeTaskManagement" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonTasksDelete" runat="server" />
    <dx:ContentControl ID="ContentControl17" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewTraining" runat="server" OnRowInserting="ASPxGridViewTraining_RowInserting" OnRowDeleting="ASPxGridViewTraining_RowDeleting" OnRowUpdating="ASPxGridViewTraining_RowUpdating" OnRowValidating="ASPxGridViewTraining_RowValidating" OnInitNewRow="ASPxGridViewTraining_InitNewRow" KeyFieldName="IdTraining">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteTraining" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdTraining" Name="IdTraining" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Area" Name="Area" />
            <dx:GridViewDataTextColumn FieldName="Certified" Name="Certified" />
            <dx:GridViewDataDateColumn FieldName="DateTraining" Name="DateTraining" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataCheckColumn FieldName="Efficiency" Name="Efficiency" />
            <dx:GridViewDataTextColumn FieldName="Entity" Name="Entity" />
            <dx:GridViewDataTextColumn FieldName="EntityName" Name="EntityName" />
            <dx:GridViewDataTextColumn FieldName="Initiative" Name="Initiative" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="NumberOfHours" Name="NumberOfHours" />
            <dx:GridViewDataCheckColumn FieldName="Presence" Name="Presence" />
            <dx:GridViewDataTextColumn FieldName="ReferencePeriod" Name="ReferencePeriod" />
            <dx:GridViewDataTextColumn FieldName="Schedule" Name="Schedule" />
            <dx:GridViewDataTextColumn FieldName="Theme" Name="Theme" />
            <dx:GridViewDataTextColumn FieldName="ValueTraining" Name="ValueTraining" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteTraining" runat="server" OnClick="ASPxButtonDeleteTraining_Click" />
    <dx:ContentControl ID="ContentControl16" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewContract" runat="server" OnRowUpdating="ASPxGridViewContract_RowUpdating" OnRowValidating="ASPxGridViewContract_RowValidating" OnRowInserting="ASPxGridViewContract_RowInserting" OnRowDeleting="ASPxGridViewContract_RowDeleting" KeyFieldName="IdEmployeeContract">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteContract" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeeContract" Name="IdEmployeeContract" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdContract" Name="IdContract" PropertiesComboBox-ValueField="IdContract" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteContracts" runat="server" />
    <dx:ContentControl ID="ContentControl15" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeSkill" runat="server" OnRowInserting="ASPxGridViewEmployeeSkill_RowInserting" OnRowDeleting="ASPxGridViewEmployeeSkill_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeSkill_RowUpdating" OnRowValidating="ASPxGridViewEmployeeSkill_RowValidating" OnInitNewRow="ASPxGridViewEmployeeSkill_InitNewRow" KeyFieldName="IdEmployeeSkill">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteSkill" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeeSkill" Name="IdEmployeeSkill" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="DateEnd" Name="DateEnd" />
            <dx:GridViewDataComboBoxColumn FieldName="IdSkill" Name="IdSkill" PropertiesComboBox-ValueField="IdSkill" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeSkill" runat="server" OnClick="ASPxButtonDeleteEmployeeSkill_Click" />
    <dx:ContentControl ID="ContentControl14" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeOperationalSkill" runat="server" OnRowInserting="ASPxGridViewEmployeeOperationalSkill_RowInserting" OnRowDeleting="ASPxGridViewEmployeeOperationalSkill_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeOperationalSkill_RowUpdating" OnRowValidating="ASPxGridViewEmployeeOperationalSkill_RowValidating" OnInitNewRow="ASPxGridViewEmployeeOperationalSkill_InitNewRow" KeyFieldName="IdEmployeeOperationalSkill">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteOperationalSkill" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeeOperationalSkill" Name="IdEmployeeOperationalSkill" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="DateEnd" Name="DateEnd" />
            <dx:GridViewDataComboBoxColumn FieldName="IdOperationalRequirements" Name="IdOperationalRequirements" PropertiesComboBox-ValueField="IdOperationalRequirements" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeOperationalSkill" runat="server" OnClick="ASPxButtonDeleteEmployeeOperationalSkill_Click" />
    <dx:ContentControl ID="ContentControl8" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeCareerFunction" runat="server" OnRowInserting="ASPxGridViewEmployeeCareerFunction_RowInserting" OnRowDeleting="ASPxGridViewEmployeeCareerFunction_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeCareerFunction_RowUpdating" OnRowValidating="ASPxGridViewEmployeeCareerFunction_RowValidating" OnInitNewRow="ASPxGridViewEmployeeCareerFunction_InitNewRow" KeyFieldName="IdEmployeeCareerFunction">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteCareer" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployeeCareerFunction" Name="IdEmployeeCareerFunction" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdCareerFunction" Name="IdCareerFunction" PropertiesComboBox-ValueField="IdCareerFunction" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataCheckColumn FieldName="IsPromotion" Name="IsPromotion" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteCareer" runat="server" />
    <dx:ContentControl ID="ContentControl13" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewAptitudeExamEmployee" runat="server" OnRowValidating="ASPxGridViewAptitudeExamEmployee_RowValidating" OnInitNewRow="ASPxGridViewAptitudeExamEmployee_InitNewRow" OnRowInserting="ASPxGridViewAptitudeExamEmployee_RowInserting" OnRowDeleting="ASPxGridViewAptitudeExamEmployee_RowDeleting" OnRowUpdating="ASPxGridViewAptitudeExamEmployee_RowUpdating" KeyFieldName="IdAptitudeExamsEmployee">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteAptitudeExam" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdAptitudeExamsEmployee" Name="IdAptitudeExamsEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataDateColumn FieldName="ExameDate" Name="ExameDate" />
            <dx:GridViewDataDateColumn FieldName="ExpirationDate" Name="ExpirationDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdAptitudeExam" Name="IdAptitudeExam" PropertiesComboBox-ValueField="IdAptitudeExams" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteAptitudeExamEmployee" runat="server" OnClick="ASPxButtonDeleteAptitudeExamEmployee_Click" />
    <dx:ContentControl ID="ContentControl10" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewDocument" runat="server" OnRowInserting="ASPxGridViewDocument_RowInserting" OnRowDeleting="ASPxGridViewDocument_RowDeleting" OnRowUpdating="ASPxGridViewDocument_RowUpdating" OnRowValidating="ASPxGridViewDocument_RowValidating" OnInitNewRow="ASPxGridViewDocument_InitNewRow" KeyFieldName="IdDocuments">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteDocument" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdDocuments" Name="IdDocuments" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="ExpirationDate" Name="ExpirationDate" />
            <dx:GridViewDataComboBoxColumn FieldName="IdDocumentsType" Name="IdDocumentsType" PropertiesComboBox-ValueField="Id" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Path" Name="Path" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDownloadDocument" runat="server" OnClick="ASPxButtonDownloadDocument_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteDocument" runat="server" OnClick="ASPxButtonDeleteDocument_Click" />
    <dx:ContentControl ID="ContentControl22" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeSalary" runat="server" OnRowInserting="ASPxGridViewEmployeeSalary_RowInserting" OnRowDeleting="ASPxGridViewEmployeeSalary_RowDeleting" OnRowUpdating="ASPxGridViewEmployeeSalary_RowUpdating" OnRowValidating="ASPxGridViewEmployeeSalary_RowValidating" OnInitNewRow="ASPxGridViewEmployeeSalary_InitNewRow" KeyFieldName="IdEmployeesSalary">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteSalary" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="DocumentName" Name="DocumentName" />
            <dx:GridViewDataTextColumn FieldName="IdEmployees" Name="IdEmployees" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="IdEmployeesSalary" Name="IdEmployeesSalary" />
            <dx:GridViewDataComboBoxColumn FieldName="IdSalaryType" Name="IdSalaryType" PropertiesComboBox-ValueField="IdSalaryType" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Value" Name="Value" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonSalaryDownload" runat="server" OnClick="ASPxButtonSalaryDownload_Click" />
    <dx:ASPxButton ID="ASPxButtonSalaryDelete" runat="server" />
    <dx:ContentControl ID="ContentControl24" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxallowAllDocumentsType" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeeDocumentType" runat="server" OnRowInserting="ASPxGridViewEmployeeDocumentType_RowInserting" OnRowDeleting="ASPxGridViewEmployeeDocumentType_RowDeleting" OnRowValidating="ASPxGridViewEmployeeDocumentType_RowValidating" KeyFieldName="Id">
        <ClientSideEvents CustomButtonClick="OnDeleteButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteDocumentsType" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdDocumentsType" Name="IdDocumentsType" PropertiesComboBox-ValueField="Id" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDocumentsTypeDelete" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDeleteHourPackageManualAdjustment" runat="server" OnClick="ASPxButtonDeleteHourPackageManualAdjustment_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeContingent" runat="server" OnClick="ASPxButtonDeleteEmployeeContingent_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeContingentValue" runat="server" OnClick="ASPxButtonDeleteEmployeeContingentValue_Click" />
    <dx:ASPxButton ID="ASPxButtonRecalculateContingentValues" runat="server" OnClick="ASPxButtonRecalculateContingentValues_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowUpdating="ASPxGridView1_RowUpdating"><Columns><dx:GridViewCommandColumn Name="buttons" ShowEditButton="true" /></Columns></dx:ASPxGridView>
    <dx:ASPxGridView ID="ASPxGridViewRfidCard" runat="server" OnRowInserting="ASPxGridViewRfidCard_RowInserting" OnRowDeleting="ASPxGridViewRfidCard_RowDeleting" OnRowUpdating="ASPxGridViewRfidCard_RowUpdating" OnRowValidating="ASPxGridViewRfidCard_RowValidating" OnInitNewRow="ASPxGridViewRfidCard_InitNewRow"><Columns><dx:GridViewCommandColumn Name="buttons" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" /></Columns></dx:ASPxGridView>
    <dx:ASPxListBox ID="ASPxListBoxAllowedDays" runat="server" OnDataBound="ASPxListBoxAllowedDays_DataBound" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeCareerFunction" runat="server" OnClick="ASPxButtonDeleteEmployeeCareerFunction_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeTaskManagement" runat="server" OnClick="ASPxButtonDeleteEmployeeTaskManagement_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeDocumentType" runat="server" OnClick="ASPxButtonDeleteEmployeeDocumentType_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeSalary" runat="server" OnClick="ASPxButtonDeleteEmployeeSalary_Click" />
    <dx:ASPxUploadControl ID="ASPxUploadSalary" runat="server" OnFileUploadComplete="ASPxUploadSalary_FileUploadComplete" />
    <dx:ASPxUploadControl ID="ASPxUploadDocument" runat="server" OnFileUploadComplete="ASPxUploadDocument_FileUploadComplete" />
    <dx:ASPxButton ID="ASPxButtonSelectDeps" runat="server" OnClick="ASPxButtonSelectDeps_OnClick" />
    <dx:ASPxButton ID="ButtonLocalizar" runat="server" OnClick="ButtonLocalizar_Click" />
    <dx:ASPxButton ID="ButtonApagar" runat="server" OnClick="ButtonApagar_Click" />
    <dx:ASPxCallbackPanel ID="ASPxCallbackPanel1" runat="server" OnCallback="ASPxCallbackPanel1_Callback">
        <dx:ASPxImage ID="ASPxImagePhoto" runat="server" />
    </dx:ASPxCallbackPanel>
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeAutomaticInOut" runat="server" OnClick="ASPxButtonDeleteEmployeeAutomaticInOut_Click" />
    <dx:ASPxButton ID="ASPxButtonResetAuto" runat="server" OnClick="ASPxButtonResetAuto_Click" />
    <dx:ASPxListBox ID="ASPxListBoxDaysToRepeat" runat="server" OnDataBound="ASPxListBoxDaysToRepeat_DataBound" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeZone" runat="server" OnClick="ASPxButtonDeleteEmployeeZone_Click" />
    <dx:ASPxButton ID="ASPxButton34" runat="server" OnClick="ASPxButton34_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteVacationResume" runat="server" OnClick="ASPxButtonDeleteVacationResume_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeNotAllowVacation" runat="server" OnClick="ASPxButtonDeleteEmployeeNotAllowVacation_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeProfile" runat="server" OnClick="ASPxButtonDeleteEmployeeProfile_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteEmployeeScaleService" runat="server" OnClick="ASPxButtonDeleteEmployeeScaleService_Click" />
    <dx:ASPxButton ID="ASPxButtonRecalculatePackageHours" runat="server" OnClick="ASPxButtonRecalculatePackageHours_Click" />
    <script type="text/javascript">
        // A row's Delete button (each grid's own) deletes the row, as the grid's Delete does.
        function OnDeleteButtonClick(s, e) {
            if (['deleteWorkCity', 'deleteEmployeeSuperior', 'deleteVacations', 'deleteNotAllowVacations', 'deleteProfile', 'deleteServices', 'deleteAiEmployeeParameter', 'deleteAiEmployeeAllowedSchedule', 'deleteRfidCard', 'deletePlate', 'deletePacakheHourBalance', 'deleteTypeExtraHours', 'deleteContingent', 'deleteContingentValue', 'deleteAutomaticaInOut', 'deleteEmployeeWorkRegime', 'deleteZone', 'deleteTask', 'deleteTraining', 'deleteContract', 'deleteSkill', 'deleteOperationalSkill', 'deleteCareer', 'deleteAptitudeExam', 'deleteDocument', 'deleteSalary', 'deleteDocumentsType'].indexOf(e.buttonID) >= 0) s.DeleteRow(e.visibleIndex);
        }
        // The contingent grid's client object, and the editor of a column (E and the column's index in the markup) in its row being edited.
        function contingentGrid() { return window['<%= ASPxGridViewEmployeeContingent.ClientID %>']; }
        function contingentEditor(index) { return document.getElementById('<%= ASPxGridViewEmployeeContingent.ClientID %>_E' + index); }
        // A contingent chosen in the row asks the grid's callback for its values, with the row's dates.
        function OnContingentChanged(s, e) {
            contingentGrid().PerformCallback(JSON.stringify({ ContingentId: s.value, StartDate: contingentEditor(8).value, EndDate: contingentEditor(4).value }));
        }
        // The callback's answer (cpContingentData) fills the row's calculation, fixed value, period and days or hours.
        function OnContingentEndCallback(s, e) {
            if (!s.cpContingentData) return;
            var data = JSON.parse(s.cpContingentData);
            contingentEditor(2).value = data.CalcValues;
            contingentEditor(5).value = data.FixedValue;
            contingentEditor(7).value = data.Period;
            contingentEditor(3).value = data.DaysOrHours;
        }
    </script>
</asp:Content>
