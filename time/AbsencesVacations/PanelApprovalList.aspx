<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="Web.PanelApprovalList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxCheckBox ID="ASPxCheckBoxAdminApproval" runat="server" />
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server"><TabPages>
        <dx:TabPage Name="Tab0" Text="Tab0" />
        <dx:TabPage Name="Tab1" Text="Tab1" />
        <dx:TabPage Name="Tab2" Text="Tab2" />
        <dx:TabPage Name="Tab3" Text="Tab3" />
        <dx:TabPage Name="Tab4" Text="Tab4" />
    </TabPages></dx:ASPxPageControl>
    <dx:ContentControl ID="ContentControl1" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMoviments">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdMoviments" Name="IdMoviments" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedBySuperior" Name="ApprovedBySuperior" />
            <dx:GridViewDataTextColumn FieldName="AprovmentLevel" Name="AprovmentLevel" />
            <dx:GridViewDataTextColumn FieldName="AutomaticInOut" Name="AutomaticInOut" />
            <dx:GridViewDataCheckColumn FieldName="AutomaticMoviment" Name="AutomaticMoviment" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataDateColumn FieldName="DateAdd" Name="DateAdd" />
            <dx:GridViewDataDateColumn FieldName="DatePointPt" Name="DatePointPt" />
            <dx:GridViewDataDateColumn FieldName="DateWithoutSeconds" Name="DateWithoutSeconds" />
            <dx:GridViewDataTextColumn FieldName="Day" Name="Day" />
            <dx:GridViewDataTextColumn FieldName="DescriptionA" Name="DescriptionA" />
            <dx:GridViewDataTextColumn FieldName="DescriptionB" Name="DescriptionB" />
            <dx:GridViewDataTextColumn FieldName="DescriptionC" Name="DescriptionC" />
            <dx:GridViewDataTextColumn FieldName="DescriptionD" Name="DescriptionD" />
            <dx:GridViewDataTextColumn FieldName="DescriptionE" Name="DescriptionE" />
            <dx:GridViewDataTextColumn FieldName="DoorID" Name="DoorID" />
            <dx:GridViewDataCheckColumn FieldName="DriveMovement" Name="DriveMovement" />
            <dx:GridViewDataTextColumn FieldName="EventType" Name="EventType" />
            <dx:GridViewDataCheckColumn FieldName="Exported" Name="Exported" />
            <dx:GridViewDataCheckColumn FieldName="Ignored" Name="Ignored" />
            <dx:GridViewDataCheckColumn FieldName="IgnoreMove" Name="IgnoreMove" />
            <dx:GridViewDataCheckColumn FieldName="IgnoreToBreakTime" Name="IgnoreToBreakTime" />
            <dx:GridViewDataTextColumn FieldName="InfoString" Name="InfoString" />
            <dx:GridViewDataTextColumn FieldName="InsertType" Name="InsertType" />
            <dx:GridViewDataCheckColumn FieldName="IsAccessMoviment" Name="IsAccessMoviment" />
            <dx:GridViewDataCheckColumn FieldName="IsTelework" Name="IsTelework" />
            <dx:GridViewDataCheckColumn FieldName="IsTimeMoviment" Name="IsTimeMoviment" />
            <dx:GridViewDataTextColumn FieldName="Justification" Name="Justification" />
            <dx:GridViewDataTextColumn FieldName="JustificationObs" Name="JustificationObs" />
            <dx:GridViewDataTextColumn FieldName="Latitude" Name="Latitude" />
            <dx:GridViewDataTextColumn FieldName="Longitude" Name="Longitude" />
            <dx:GridViewDataCheckColumn FieldName="ManualyClassified" Name="ManualyClassified" />
            <dx:GridViewDataTextColumn FieldName="Month" Name="Month" />
            <dx:GridViewDataComboBoxColumn FieldName="MovimentType" Name="MovimentType" PropertiesComboBox-ValueField="IdMovimentsType" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Photo" Name="Photo" />
            <dx:GridViewDataCheckColumn FieldName="SentToEticadata" Name="SentToEticadata" />
            <dx:GridViewDataTextColumn FieldName="StreetName" Name="StreetName" />
            <dx:GridViewDataDateColumn FieldName="Time" Name="Time" />
            <dx:GridViewDataTextColumn FieldName="WorkCode" Name="WorkCode" />
            <dx:GridViewDataTextColumn FieldName="Year" Name="Year" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
    <dx:ContentControl ID="ContentControl5" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewAbsences" runat="server" KeyFieldName="IdAbsences">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="JustificationsCount" Name="JustificationsCount" />
            <dx:GridViewDataTextColumn FieldName="IdAbsences" Name="IdAbsences" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="Hours" Name="Hours" />
            <dx:GridViewDataTextColumn FieldName="Minutes" Name="Minutes" />
            <dx:GridViewDataTextColumn FieldName="Justify" Name="Justify" />
            <dx:GridViewDataTextColumn FieldName="ReasonCode" Name="ReasonCode" />
            <dx:GridViewDataTextColumn FieldName="ReasonName" Name="ReasonName" />
            <dx:GridViewDataTextColumn FieldName="Abbreviation" Name="Abbreviation" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <asp:HiddenField ID="SendA" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveSelectedAbsences" runat="server" OnClick="ASPxButtonApproveSelectedAbsences_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelectedAbsences" runat="server" OnClick="ASPxButtonDeleteSelectedAbsences_Click" />
    <dx:ContentControl ID="ContentControl2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewVacations" runat="server" KeyFieldName="IdVacations">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdVacations" Name="IdVacations" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedByAdmin" Name="ApprovedByAdmin" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedBySuperior" Name="ApprovedBySuperior" />
            <dx:GridViewDataDateColumn FieldName="DateOfProccess" Name="DateOfProccess" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataDateColumn FieldName="EndDay" Name="EndDay" />
            <dx:GridViewDataTextColumn FieldName="IdLicenseTypes" Name="IdLicenseTypes" />
            <dx:GridViewDataTextColumn FieldName="IdMovementReason" Name="IdMovementReason" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="NumberDays" Name="NumberDays" />
            <dx:GridViewDataTextColumn FieldName="Observations" Name="Observations" />
            <dx:GridViewDataCheckColumn FieldName="Old" Name="Old" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataDateColumn FieldName="StartDay" Name="StartDay" />
        </Columns>
    </dx:ASPxGridView>
    <asp:HiddenField ID="SendB" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveSelectedVacations" runat="server" OnClick="ASPxButtonApproveSelectedVacations_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelectedVacations" runat="server" OnClick="ASPxButtonDeleteSelectedVacations_Click" />
    <dx:ContentControl ID="ContentControl3" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewExtraHours" runat="server" OnRowUpdating="ASPxGridViewExtraHours_RowUpdating" KeyFieldName="IdWorkResume">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdWorkResume" Name="IdWorkResume" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="AbsenceDescription" Name="AbsenceDescription" />
            <dx:GridViewDataTextColumn FieldName="AbsenceDescriptionCode" Name="AbsenceDescriptionCode" />
            <dx:GridViewDataTextColumn FieldName="AbsenceDescriptionDetails" Name="AbsenceDescriptionDetails" />
            <dx:GridViewDataTextColumn FieldName="AbsenceDescriptionOnlyName" Name="AbsenceDescriptionOnlyName" />
            <dx:GridViewDataTextColumn FieldName="AbsenceHours" Name="AbsenceHours" />
            <dx:GridViewDataTextColumn FieldName="AbsenceMinutes" Name="AbsenceMinutes" />
            <dx:GridViewDataTextColumn FieldName="BackColor" Name="BackColor" />
            <dx:GridViewDataDateColumn FieldName="BreakHours" Name="BreakHours" />
            <dx:GridViewDataTextColumn FieldName="BreakHoursTimeSpan" Name="BreakHoursTimeSpan" />
            <dx:GridViewDataTextColumn FieldName="BreakHoursToRemoveTimeSpan" Name="BreakHoursToRemoveTimeSpan" />
            <dx:GridViewDataCheckColumn FieldName="ChangedSchedule" Name="ChangedSchedule" />
            <dx:GridViewDataCheckColumn FieldName="Closed" Name="Closed" />
            <dx:GridViewDataCheckColumn FieldName="ClosedToEmployees" Name="ClosedToEmployees" />
            <dx:GridViewDataTextColumn FieldName="Comments" Name="Comments" />
            <dx:GridViewDataTextColumn FieldName="Compensation" Name="Compensation" />
            <dx:GridViewDataDateColumn FieldName="CompensatoryBreak" Name="CompensatoryBreak" />
            <dx:GridViewDataTextColumn FieldName="CompensatoryBreakSeconds" Name="CompensatoryBreakSeconds" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="Day" Name="Day" />
            <dx:GridViewDataCheckColumn FieldName="DriveHour" Name="DriveHour" />
            <dx:GridViewDataDateColumn FieldName="EfectiveWorkHours" Name="EfectiveWorkHours" />
            <dx:GridViewDataCheckColumn FieldName="EfectiveWorkHoursManual" Name="EfectiveWorkHoursManual" />
            <dx:GridViewDataDateColumn FieldName="EfectiveWorkHoursManualValue" Name="EfectiveWorkHoursManualValue" />
            <dx:GridViewDataTextColumn FieldName="EfectiveWorkHoursManualValueTimeSpan" Name="EfectiveWorkHoursManualValueTimeSpan" />
            <dx:GridViewDataTextColumn FieldName="EfectiveWorkHoursTimeSpan" Name="EfectiveWorkHoursTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="EndOfDay" Name="EndOfDay" />
            <dx:GridViewDataDateColumn FieldName="ExpectedBreakHours" Name="ExpectedBreakHours" />
            <dx:GridViewDataTextColumn FieldName="ExpectedBreakHoursTimeSpan" Name="ExpectedBreakHoursTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="ExtraDiurnal" Name="ExtraDiurnal" />
            <dx:GridViewDataTextColumn FieldName="ExtraDiurnalTimeSpan" Name="ExtraDiurnalTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="ExtraEnd" Name="ExtraEnd" />
            <dx:GridViewDataDateColumn FieldName="ExtraHours" Name="ExtraHours" />
            <dx:GridViewDataCheckColumn FieldName="ExtraHoursAproved" Name="extraHoursAproved" />
            <dx:GridViewDataCheckColumn FieldName="ExtraHoursManual" Name="ExtraHoursManual" />
            <dx:GridViewDataDateColumn FieldName="ExtraHoursManualValue" Name="ExtraHoursManualValue" />
            <dx:GridViewDataTextColumn FieldName="ExtraHoursManualValueTimeSpan" Name="ExtraHoursManualValueTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="ExtraHoursOriginalValue" Name="ExtraHoursOriginalValue" />
            <dx:GridViewDataTextColumn FieldName="ExtraHoursTimeSpan" Name="ExtraHoursTimeSpan" />
            <dx:GridViewDataTextColumn FieldName="ExtraHoursToDisplay" Name="ExtraHoursToDisplay" />
            <dx:GridViewDataTextColumn FieldName="ExtraHoursToDisplayTimeSpan" Name="ExtraHoursToDisplayTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="ExtraNight" Name="ExtraNight" />
            <dx:GridViewDataDateColumn FieldName="ExtraNightEnd" Name="ExtraNightEnd" />
            <dx:GridViewDataDateColumn FieldName="ExtraNightStart" Name="ExtraNightStart" />
            <dx:GridViewDataTextColumn FieldName="ExtraNightTimeSpan" Name="ExtraNightTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="ExtraStart" Name="ExtraStart" />
            <dx:GridViewDataCheckColumn FieldName="Fault" Name="Fault" />
            <dx:GridViewDataDateColumn FieldName="FullEfectiveWorkHours" Name="FullEfectiveWorkHours" />
            <dx:GridViewDataTextColumn FieldName="FullEfectiveWorkHoursTimeSpan" Name="FullEfectiveWorkHoursTimeSpan" />
            <dx:GridViewDataTextColumn FieldName="Fundament" Name="Fundament" />
            <dx:GridViewDataCheckColumn FieldName="HasAbsencesToApprove" Name="HasAbsencesToApprove" />
            <dx:GridViewDataTextColumn FieldName="HasExceptions" Name="HasExceptions" />
            <dx:GridViewDataCheckColumn FieldName="HasHoursPackageToApprove" Name="HasHoursPackageToApprove" />
            <dx:GridViewDataCheckColumn FieldName="HasMovementsToApprove" Name="HasMovementsToApprove" />
            <dx:GridViewDataCheckColumn FieldName="HasVacationsToApprove" Name="HasVacationsToApprove" />
            <dx:GridViewDataDateColumn FieldName="HolidayAfter8h" Name="HolidayAfter8h" />
            <dx:GridViewDataTextColumn FieldName="HolidayAfter8hTimeSpan" Name="HolidayAfter8hTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="HolidayUntil8h" Name="HolidayUntil8h" />
            <dx:GridViewDataTextColumn FieldName="HolidayUntil8hTimeSpan" Name="HolidayUntil8hTimeSpan" />
            <dx:GridViewDataTextColumn FieldName="HoursEfectiveWork" Name="HoursEfectiveWork" />
            <dx:GridViewDataTextColumn FieldName="HoursEfectiveWorkManualValue" Name="HoursEfectiveWorkManualValue" />
            <dx:GridViewDataTextColumn FieldName="HoursExpectedWork" Name="HoursExpectedWork" />
            <dx:GridViewDataTextColumn FieldName="HoursExtra" Name="HoursExtra" />
            <dx:GridViewDataTextColumn FieldName="HoursExtraManual" Name="HoursExtraManual" />
            <dx:GridViewDataTextColumn FieldName="HoursExtraOriginal" Name="HoursExtraOriginal" />
            <dx:GridViewDataTextColumn FieldName="HoursLateTime" Name="HoursLateTime" />
            <dx:GridViewDataCheckColumn FieldName="Isento" Name="Isento" />
            <dx:GridViewDataCheckColumn FieldName="IsHoliday" Name="IsHoliday" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataCheckColumn FieldName="IsOnAbsences" Name="IsOnAbsences" />
            <dx:GridViewDataCheckColumn FieldName="IsOnVacancies" Name="IsOnVacancies" />
            <dx:GridViewDataTextColumn FieldName="IsPackageHoursDay" Name="IsPackageHoursDay" />
            <dx:GridViewDataCheckColumn FieldName="IsTeleworkDay" Name="IsTeleworkDay" />
            <dx:GridViewDataCheckColumn FieldName="Late" Name="Late" />
            <dx:GridViewDataDateColumn FieldName="LateTime" Name="LateTime" />
            <dx:GridViewDataTextColumn FieldName="LateTimeTimeSpan" Name="LateTimeTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="M1" Name="M1" />
            <dx:GridViewDataDateColumn FieldName="M10" Name="M10" />
            <dx:GridViewDataDateColumn FieldName="M2" Name="M2" />
            <dx:GridViewDataDateColumn FieldName="M3" Name="M3" />
            <dx:GridViewDataDateColumn FieldName="M4" Name="M4" />
            <dx:GridViewDataDateColumn FieldName="M5" Name="M5" />
            <dx:GridViewDataDateColumn FieldName="M6" Name="M6" />
            <dx:GridViewDataDateColumn FieldName="M7" Name="M7" />
            <dx:GridViewDataDateColumn FieldName="M8" Name="M8" />
            <dx:GridViewDataDateColumn FieldName="M9" Name="M9" />
            <dx:GridViewDataTextColumn FieldName="Meal" Name="Meal" />
            <dx:GridViewDataDateColumn FieldName="MinWorkHours" Name="MinWorkHours" />
            <dx:GridViewDataTextColumn FieldName="MinWorkHoursTimeSpan" Name="MinWorkHoursTimeSpan" />
            <dx:GridViewDataTextColumn FieldName="Month" Name="Month" />
            <dx:GridViewDataDateColumn FieldName="NightWork" Name="NightWork" />
            <dx:GridViewDataTextColumn FieldName="NightWorkTimeSpan" Name="NightWorkTimeSpan" />
            <dx:GridViewDataCheckColumn FieldName="NotTratedExceptions" Name="NotTratedExceptions" />
            <dx:GridViewDataTextColumn FieldName="Observations" Name="Observations" />
            <dx:GridViewDataCheckColumn FieldName="RemoveBreakHour" Name="RemoveBreakHour" />
            <dx:GridViewDataDateColumn FieldName="StartOfDay" Name="StartOfDay" />
            <dx:GridViewDataCheckColumn FieldName="SystemAbsencesDeleted" Name="SystemAbsencesDeleted" />
            <dx:GridViewDataTextColumn FieldName="TextColor" Name="TextColor" />
            <dx:GridViewDataCheckColumn FieldName="ValidatedForExport" Name="ValidatedForExport" />
            <dx:GridViewDataTextColumn FieldName="ValidationObs" Name="ValidationObs" />
            <dx:GridViewDataDateColumn FieldName="WeeklyComplementaryBreakAfter8h" Name="WeeklyComplementaryBreakAfter8h" />
            <dx:GridViewDataTextColumn FieldName="WeeklyComplementaryBreakAfter8hTimeSpan" Name="WeeklyComplementaryBreakAfter8hTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="WeeklyComplementaryBreakUntil8h" Name="WeeklyComplementaryBreakUntil8h" />
            <dx:GridViewDataTextColumn FieldName="WeeklyComplementaryBreakUntil8hTimeSpan" Name="WeeklyComplementaryBreakUntil8hTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="WeeklyRequiredBreakAfter8h" Name="WeeklyRequiredBreakAfter8h" />
            <dx:GridViewDataDateColumn FieldName="WeeklyRequiredBreakUntil8h" Name="WeeklyRequiredBreakUntil8h" />
            <dx:GridViewDataTextColumn FieldName="Year" Name="Year" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ContentControl ID="ContentControl4" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewPackageHours" runat="server" KeyFieldName="IdHoursPackageResume">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdHoursPackageResume" Name="IdHoursPackageResume" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="Day" Name="Day" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataCheckColumn FieldName="JustificationByEmployee" Name="JustificationByEmployee" />
            <dx:GridViewDataCheckColumn FieldName="Locked" Name="Locked" />
            <dx:GridViewDataCheckColumn FieldName="Manual" Name="Manual" />
            <dx:GridViewDataTextColumn FieldName="Month" Name="Month" />
            <dx:GridViewDataTextColumn FieldName="NotesByEmployee" Name="NotesByEmployee" />
            <dx:GridViewDataTextColumn FieldName="Total" Name="Total" />
            <dx:GridViewDataTextColumn FieldName="TotalManual" Name="TotalManual" />
            <dx:GridViewDataTextColumn FieldName="Year" Name="Year" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonApproveSelectedPackageHours" runat="server" OnClick="ASPxButtonApproveSelectedPackageHours_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelectedPackageHours" runat="server" OnClick="ASPxButtonDeleteSelectedPackageHours_Click" />
</asp:Content>
