<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReasonDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="Button1_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="Button2_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelErroNome" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" AutoPostBack="true" OnTextChanged="ASPxTextBoxName_TextChanged" />
    <dx:ASPxLabel ID="ASPxLabelabbreviation" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxabbreviation" runat="server" AutoPostBack="true" OnTextChanged="ASPxTextBoxabbreviation_TextChanged" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDescr" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDiscountPrevHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsentWeek" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxabsenceTimeIsAddedToTheEffectiveHoursColumn" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxEfectiveHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxdeleteVacationDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDiscountOneHoliday" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDiscountOneHolidayNextYear" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAbsenceHolidayMap" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsUnjustifiedAbsence" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDiscountPackageHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIgnorePause" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxWithoutH" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDaysWork" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDaysWork_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDaysCalendar" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDaysCalendar_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxaddAbsencesOnHolidaysIfHaveSchedule" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryAddJustificationDocument" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageMinDayMinutes" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMinDayMinutes" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinDurationMinutes" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinDurationMinutes" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxDurationMinutes" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxDurationMinutes" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTextColor" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxTextColor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxTextColor_SelectedIndexChanged" ValueField="Name" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelBoxColor" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxColor" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxColor_SelectedIndexChanged" ValueField="Name" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelPreview" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPreview" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTextColorWhenMovements" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxTextColorWhenMovements" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxTextColorWhenMovements_SelectedIndexChanged" ValueField="Name" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelBackColorWhenMovements" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxBackColorWhenMovements" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxBackColorWhenMovements_SelectedIndexChanged" ValueField="Name" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelPreviewWhenMovements" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPreviewWhenMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentColorsWhenMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxBackColorYellowExportGerhup" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAbsenceExport" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDiscountCompensatory" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAdjustAbsencePeriod" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAbsenceCompleteDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCountPositiveValue" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxCountPositiveValue_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNegativeReport" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxNegativeReport_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAbsenceExportIntegration" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxGroupOnExport" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxExportedInDays" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxcountAsDayOff" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPHCdiscountMeal" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPHCDiscountSalary" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPHCjustify" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAlertsWhenMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowEditHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxStandardReason" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllSuperiorLevels" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCustomApprovalLevels" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelNumberOfApprovalsRequired" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditNumberOfApprovalsRequired" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNeedContingent" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxNeedContingent_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxCheckBoxList ID="ASPxCheckBoxList1" runat="server" />
    <dx:ASPxButton ID="Button2" runat="server" OnClick="Button2_Click" />
    <dx:ASPxButton ID="Button1" runat="server" OnClick="Button1_Click" />
</asp:Content>
