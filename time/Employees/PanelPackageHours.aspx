<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelPackageHours" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentPackageHoursConfigurations" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDifferentPackageHoursConfigurations_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyApproved" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNegativeValues" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNeedEmployeeJustification" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDaysToUsePackageHours" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditPackagePos" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="packagePos" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelDaysToUsePackageHoursNegative" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToUsePackageHoursNegative" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDaysToUsePackageHoursNegative" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageOnlyUnroundedTimeOfExtraHoursCounts" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackagePermitDiscountEffectiveWorkLessThanExpectedWork" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHolidayFullDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHourPackageNotCountNightWork" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyUsePackageHoursAbsences" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticallyUsePackageHoursDelays" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPermitDiscountFullDayOfAbsence" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinDayMinutes" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinDayMinutes" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxDayMinutes" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxDayMinutes" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageMaxDayMinutesNegative" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxDayMinutesNegative" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxMonthMinutes" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxMonthMinutes" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourPackageMaxMonthMinutesNegative" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditHourPackageMaxMonthMinutesNegative" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxMonthPass" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxMonthPass" runat="server" />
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
</asp:Content>
