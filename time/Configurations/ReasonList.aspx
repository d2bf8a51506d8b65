<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReasonList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" OnHtmlDataCellPrepared="ASPxGridViewRules_HtmlDataCellPrepared" KeyFieldName="IdReasons">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdReasons" Name="IdReasons" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Abbreviation" Name="Abbreviation" />
            <dx:GridViewDataCheckColumn FieldName="AbsenceTimeIsAddedToTheEffectiveHoursColumn" Name="AbsenceTimeIsAddedToTheEffectiveHoursColumn" />
            <dx:GridViewDataCheckColumn FieldName="AddAbsencesOnHolidaysIfHaveSchedule" Name="AddAbsencesOnHolidaysIfHaveSchedule" />
            <dx:GridViewDataTextColumn FieldName="AddToEffectiveHours" Name="AddToEffectiveHours" />
            <dx:GridViewDataTextColumn FieldName="AdjustFixedPeriod" Name="AdjustFixedPeriod" />
            <dx:GridViewDataTextColumn FieldName="AlertsWhenMovements" Name="AlertsWhenMovements" />
            <dx:GridViewDataCheckColumn FieldName="AllowEditHours" Name="AllowEditHours" />
            <dx:GridViewDataCheckColumn FieldName="AllSuperiorLevels" Name="AllSuperiorLevels" />
            <dx:GridViewDataTextColumn FieldName="BackColor" Name="BackColor" />
            <dx:GridViewDataTextColumn FieldName="BackColorAsColor" Name="BackColorAsColor" />
            <dx:GridViewDataTextColumn FieldName="BackColorWhenMovements" Name="BackColorWhenMovements" />
            <dx:GridViewDataTextColumn FieldName="BackColorWhenMovementsAsColor" Name="BackColorWhenMovementsAsColor" />
            <dx:GridViewDataTextColumn FieldName="BackColorYellowExportGerhup" Name="BackColorYellowExportGerhup" />
            <dx:GridViewDataTextColumn FieldName="CalendarDays" Name="CalendarDays" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="CountAbsenteeism" Name="CountAbsenteeism" />
            <dx:GridViewDataCheckColumn FieldName="CountAsDayOff" Name="CountAsDayOff" />
            <dx:GridViewDataTextColumn FieldName="CountAsPresence" Name="CountAsPresence" />
            <dx:GridViewDataCheckColumn FieldName="CountBalanceReport" Name="CountBalanceReport" />
            <dx:GridViewDataCheckColumn FieldName="CountToEffectiveHours" Name="CountToEffectiveHours" />
            <dx:GridViewDataTextColumn FieldName="CustomApprovalLevels" Name="CustomApprovalLevels" />
            <dx:GridViewDataTextColumn FieldName="Data" Name="Data" />
            <dx:GridViewDataCheckColumn FieldName="DeleteVacationDay" Name="DeleteVacationDay" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataTextColumn FieldName="DifferentColorsWhenMovements" Name="DifferentColorsWhenMovements" />
            <dx:GridViewDataCheckColumn FieldName="DiscountBalanceReport" Name="DiscountBalanceReport" />
            <dx:GridViewDataCheckColumn FieldName="DiscountFromCompensatoryBreak" Name="DiscountFromCompensatoryBreak" />
            <dx:GridViewDataTextColumn FieldName="DiscountFromExpectedHours" Name="DiscountFromExpectedHours" />
            <dx:GridViewDataTextColumn FieldName="DiscountFromPackageHours" Name="DiscountFromPackageHours" />
            <dx:GridViewDataCheckColumn FieldName="DiscountFromSalary" Name="DiscountFromSalary" />
            <dx:GridViewDataTextColumn FieldName="DiscountFromVacations" Name="DiscountFromVacations" />
            <dx:GridViewDataTextColumn FieldName="DiscountFromVacationsNextYear" Name="DiscountFromVacationsNextYear" />
            <dx:GridViewDataTextColumn FieldName="DiscountMealAllowance" Name="DiscountMealAllowance" />
            <dx:GridViewDataCheckColumn FieldName="ExportedInDays" Name="ExportedInDays" />
            <dx:GridViewDataCheckColumn FieldName="GroupOnExport" Name="GroupOnExport" />
            <dx:GridViewDataCheckColumn FieldName="IsExported" Name="IsExported" />
            <dx:GridViewDataCheckColumn FieldName="IsUnjustifiedAbsence" Name="IsUnjustifiedAbsence" />
            <dx:GridViewDataCheckColumn FieldName="JustifiedAbsences" Name="JustifiedAbsences" />
            <dx:GridViewDataCheckColumn FieldName="MandatoryAddJustificationDocument" Name="MandatoryAddJustificationDocument" />
            <dx:GridViewDataTextColumn FieldName="MaxDuration" Name="MaxDuration" />
            <dx:GridViewDataTextColumn FieldName="MaxDurationMinutes" Name="MaxDurationMinutes" />
            <dx:GridViewDataTextColumn FieldName="MinDuration" Name="MinDuration" />
            <dx:GridViewDataTextColumn FieldName="MinDurationMinutes" Name="MinDurationMinutes" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="NeedContingent" Name="NeedContingent" />
            <dx:GridViewDataTextColumn FieldName="NumberOfApprovalsRequired" Name="NumberOfApprovalsRequired" />
            <dx:GridViewDataTextColumn FieldName="SeparateFixedPeriod" Name="SeparateFixedPeriod" />
            <dx:GridViewDataTextColumn FieldName="ShowInVacations" Name="ShowInVacations" />
            <dx:GridViewDataCheckColumn FieldName="StandardReason" Name="StandardReason" />
            <dx:GridViewDataTextColumn FieldName="TextColor" Name="TextColor" />
            <dx:GridViewDataTextColumn FieldName="TextColorAsColor" Name="TextColorAsColor" />
            <dx:GridViewDataTextColumn FieldName="TextColorWhenMovements" Name="TextColorWhenMovements" />
            <dx:GridViewDataTextColumn FieldName="TextColorWhenMovementsAsColor" Name="TextColorWhenMovementsAsColor" />
            <dx:GridViewDataTextColumn FieldName="WorkDays" Name="WorkDays" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's edit button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
        }
    </script>
</asp:Content>
