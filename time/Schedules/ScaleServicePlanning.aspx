<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track.portal.ScaleServicePlanning" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxScalesServices" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxScalesServices_SelectedIndexChanged" ValueField="IdScalesServices" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" AutoPostBack="true" OnValueChanged="ASPxDateEditStartDate_ValueChanged" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" AutoPostBack="true" OnValueChanged="ASPxDateEditEndDate_ValueChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowDetails" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowMoreOneMonth" runat="server" />
    <dx:ASPxButton ID="ASPxButtonClearSchedule" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule1" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule2" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule3" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule4" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule5" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule6" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule7" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule8" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule9" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule10" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule11" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule12" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule13" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule14" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule15" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule16" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule17" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule18" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule19" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule20" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule21" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule22" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule23" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule24" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule25" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule26" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule27" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule28" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule29" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule30" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule31" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule32" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule33" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule34" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule35" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule36" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule37" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule38" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule39" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSchedule40" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewScales" runat="server" OnHtmlDataCellPrepared="ASPxGridViewScales_HtmlDataCellPrepared" OnCustomCallback="gridEditScale_CustomCallback" KeyFieldName="IdEmployee" ClientInstanceName="gridEditScale">
        <ClientSideEvents EndCallback="OnEndCallback" />
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Balance" Name="Balance" />
            <dx:GridViewDataTextColumn FieldName="ExpectedHours" Name="ExpectedHours" />
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="MonthHours" Name="MonthHours" />
            <dx:GridViewDataTextColumn FieldName="NHoras" Name="NHoras" />
            <dx:GridViewDataTextColumn FieldName="NTurnos" Name="NTurnos" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="NegativeHours" Name="NegativeHours" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="NumberOfHoursCompensation" Name="NumberOfHoursCompensation" />
            <dx:GridViewDataTextColumn FieldName="NumberVacations" Name="NumberVacations" />
            <dx:GridViewDataTextColumn FieldName="PositiveHours" Name="PositiveHours" />
            <dx:GridViewDataTextColumn FieldName="RhEmployeeNumber" Name="RhEmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="SundayDayOff" Name="SundayDayOff" />
            <dx:GridViewDataTextColumn FieldName="Tipo" Name="Tipo" />
        </Columns>
    </dx:ASPxGridView>
    <div id="divRule1" runat="server"></div>
    <div id="space1" runat="server"></div>
    <div id="divRule2" runat="server"></div>
    <div id="space2" runat="server"></div>
    <div id="divRule3" runat="server"></div>
    <div id="space3" runat="server"></div>
    <div id="divRule4" runat="server"></div>
    <div id="space4" runat="server"></div>
    <div id="divRule5" runat="server"></div>
    <div id="space5" runat="server"></div>
    <div id="divRule6" runat="server"></div>
    <div id="space6" runat="server"></div>
    <div id="divRule7" runat="server"></div>
    <div id="space7" runat="server"></div>
    <div id="divRule8" runat="server"></div>
    <div id="space8" runat="server"></div>
    <div id="divRule9" runat="server"></div>
    <div id="space9" runat="server"></div>
    <div id="divRule10" runat="server"></div>
    <div id="space10" runat="server"></div>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxShifts" runat="server" ValueField="IdSchedules" TextField="ScheduleName" ClientInstanceName="shifts" />
    <div id="holidayButtonsContainer" runat="server"></div>
    <div id="rulesContainer" runat="server"></div>
    <script type="text/javascript">
        // A schedule button chooses its shift (its click sets shifts to the schedule's id) and shows as the chosen one.
        function selectScheduleButton(s) {
            var buttons = document.getElementsByClassName('scales_buttons');
            for (var i = 0; i < buttons.length; i++) buttons[i].style.outline = '';
            s.style.outline = '3px solid black';
        }
        // A day cell gives the chosen shift to that employee on that day through the grid's callback.
        function assignSchedule(idEmployee, date) {
            gridEditScale.PerformCallback(JSON.stringify({ idSchedule: shifts.GetValue(), idEmployee: idEmployee, date: date }));
        }
        // A day outside the employee's periods in the service (painted black) takes no shift.
        function showBlockedDayMessage() {
            ShowAlertBox('This day is outside the employee\'s period in this service.', 'warning');
        }
        // The callback's answer (cpResult): "1" saved, the plan is refreshed (as Consult shows it); "0" nothing changed; "-2" the
        // shift is not allowed on that weekday or holiday; "-99" the day could not be saved.
        function OnEndCallback(s, e) {
            if (s.cpResult == '1') document.getElementById('<%= ASPxButtonConsult.ClientID %>').click();
            else if (s.cpResult == '0') ShowAlertBox('Nothing changed on this day.', 'info');
            else if (s.cpResult == '-2') ShowAlertBox('This shift is not allowed on this day.', 'warning');
            else if (s.cpResult == '-99') ShowAlertBox('The day could not be saved.', 'error');
        }
    </script>
</asp:Content>
