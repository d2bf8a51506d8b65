<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ScheduleList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnHtmlDataCellPrepared="ASPxGridView1_HtmlDataCellPrepared" KeyFieldName="IdSchedules">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdSchedules" Name="IdSchedules" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Abbreviation" Name="Abbreviation" />
            <dx:GridViewDataCheckColumn FieldName="AvailableToAllDepartments" Name="AvailableToAllDepartments" />
            <dx:GridViewDataTextColumn FieldName="BackColorAsColor" Name="BackColorAsColor" />
            <dx:GridViewDataTextColumn FieldName="Breaks" Name="Breaks" />
            <dx:GridViewDataCheckColumn FieldName="ChangedSchedule" Name="ChangedSchedule" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="Color" Name="Color" />
            <dx:GridViewDataCheckColumn FieldName="CountAsNightHours" Name="CountAsNightHours" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataCheckColumn FieldName="EmployeeHasSchedule" Name="EmployeeHasSchedule" />
            <dx:GridViewDataCheckColumn FieldName="Enabled" Name="Enabled" />
            <dx:GridViewDataDateColumn FieldName="EndOfDay" Name="EndOfDay" />
            <dx:GridViewDataDateColumn FieldName="EntryHour" Name="EntryHour" />
            <dx:GridViewDataDateColumn FieldName="EntryHourDate" Name="EntryHourDate" />
            <dx:GridViewDataDateColumn FieldName="ExitHour" Name="ExitHour" />
            <dx:GridViewDataDateColumn FieldName="ExitHourDate" Name="ExitHourDate" />
            <dx:GridViewDataCheckColumn FieldName="Fixed1" Name="Fixed1" />
            <dx:GridViewDataCheckColumn FieldName="Fixed2" Name="Fixed2" />
            <dx:GridViewDataDateColumn FieldName="FixedStart1" Name="FixedStart1" />
            <dx:GridViewDataDateColumn FieldName="FixedStart1Date" Name="FixedStart1Date" />
            <dx:GridViewDataDateColumn FieldName="FixedStart2" Name="FixedStart2" />
            <dx:GridViewDataDateColumn FieldName="FixedStart2Date" Name="FixedStart2Date" />
            <dx:GridViewDataDateColumn FieldName="FixedStop1" Name="FixedStop1" />
            <dx:GridViewDataDateColumn FieldName="FixedStop1Date" Name="FixedStop1Date" />
            <dx:GridViewDataDateColumn FieldName="FixedStop2" Name="FixedStop2" />
            <dx:GridViewDataDateColumn FieldName="FixedStop2Date" Name="FixedStop2Date" />
            <dx:GridViewDataDateColumn FieldName="HourToChangeDay" Name="HourToChangeDay" />
            <dx:GridViewDataCheckColumn FieldName="IgnoreBreakHours" Name="IgnoreBreakHours" />
            <dx:GridViewDataCheckColumn FieldName="IsEmpty" Name="IsEmpty" />
            <dx:GridViewDataCheckColumn FieldName="Isento" Name="Isento" />
            <dx:GridViewDataDateColumn FieldName="IsentoBreakTime" Name="IsentoBreakTime" />
            <dx:GridViewDataTextColumn FieldName="MaxEmpQuant" Name="MaxEmpQuant" />
            <dx:GridViewDataTextColumn FieldName="MinEmpQuant" Name="MinEmpQuant" />
            <dx:GridViewDataDateColumn FieldName="MinMonthWorkHours" Name="MinMonthWorkHours" />
            <dx:GridViewDataTextColumn FieldName="MinutesMinWeekWorkHours" Name="MinutesMinWeekWorkHours" />
            <dx:GridViewDataDateColumn FieldName="MinWeekWorkHours" Name="MinWeekWorkHours" />
            <dx:GridViewDataTextColumn FieldName="MinWeekWorkHoursTimeSpan" Name="MinWeekWorkHoursTimeSpan" />
            <dx:GridViewDataDateColumn FieldName="MinWorkHours" Name="MinWorkHours" />
            <dx:GridViewDataCheckColumn FieldName="MonthIsento" Name="MonthIsento" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataDateColumn FieldName="NotDiscountBreakIfWorkLessThan" Name="NotDiscountBreakIfWorkLessThan" />
            <dx:GridViewDataTextColumn FieldName="NotDiscountBreakIfWorkLessThanMinutes" Name="NotDiscountBreakIfWorkLessThanMinutes" />
            <dx:GridViewDataCheckColumn FieldName="SchoolSchedule" Name="SchoolSchedule" />
            <dx:GridViewDataDateColumn FieldName="StartEntryHour" Name="StartEntryHour" />
            <dx:GridViewDataDateColumn FieldName="StartEntryHourDate" Name="StartEntryHourDate" />
            <dx:GridViewDataDateColumn FieldName="StartExitHour" Name="StartExitHour" />
            <dx:GridViewDataDateColumn FieldName="StartExitHourDate" Name="StartExitHourDate" />
            <dx:GridViewDataDateColumn FieldName="StartOfDay" Name="StartOfDay" />
            <dx:GridViewDataCheckColumn FieldName="StartPreviousDay" Name="StartPreviousDay" />
            <dx:GridViewDataDateColumn FieldName="StopEntryHour" Name="StopEntryHour" />
            <dx:GridViewDataDateColumn FieldName="StopEntryHourDate" Name="StopEntryHourDate" />
            <dx:GridViewDataDateColumn FieldName="StopExitHour" Name="StopExitHour" />
            <dx:GridViewDataDateColumn FieldName="StopExitHourDate" Name="StopExitHourDate" />
            <dx:GridViewDataTextColumn FieldName="TextColor" Name="TextColor" />
            <dx:GridViewDataTextColumn FieldName="TextColorAsColor" Name="TextColorAsColor" />
            <dx:GridViewDataDateColumn FieldName="ToleranceMonthIsento" Name="ToleranceMonthIsento" />
            <dx:GridViewDataDateColumn FieldName="ToleranceWeekIsento" Name="ToleranceWeekIsento" />
            <dx:GridViewDataTextColumn FieldName="TsExpectedWorkHours" Name="TsExpectedWorkHours" />
            <dx:GridViewDataTextColumn FieldName="TsIsentoBreakTime" Name="TsIsentoBreakTime" />
            <dx:GridViewDataCheckColumn FieldName="WeeklyComplementaryBreak" Name="WeeklyComplementaryBreak" />
            <dx:GridViewDataCheckColumn FieldName="WeeklyRequiredBreak" Name="WeeklyRequiredBreak" />
            <dx:GridViewDataCheckColumn FieldName="WeekSchedule" Name="WeekSchedule" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's edit button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key; its delete button deletes the row, as the grid's Delete does.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
