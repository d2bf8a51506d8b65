<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="WorkFlow_Vacations" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="button1" runat="server" />
    <dx:ASPxButton ID="button2" runat="server" />
    <dx:ASPxButton ID="button3" runat="server" />
    <dx:ASPxButton ID="button4" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ASPxButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ASPxButtonSave_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabel19" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxYear_SelectedIndexChanged" ValueField="Year" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowPopups" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowPopups_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabel23" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxJustAbs" runat="server" />
    <dx:ASPxButton ID="ASPxButtonMarkVacations" runat="server" />
    <dx:ASPxButton ID="ASPxButtonMarkHalfVacations" runat="server" />
    <dx:ASPxButton ID="ASPxButtonUnMarkVacations" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveVacations" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewScalesEdit" runat="server" OnHtmlDataCellPrepared="ASPxGridViewScalesEdit_HtmlDataCellPrepared" OnHtmlRowCreated="ASPxGridViewScalesEdit_HtmlRowCreated" SettingsPager-Mode="ShowAllRecords">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="day1" Name="day1" />
            <dx:GridViewDataTextColumn FieldName="day2" Name="day2" />
            <dx:GridViewDataTextColumn FieldName="day3" Name="day3" />
            <dx:GridViewDataTextColumn FieldName="day4" Name="day4" />
            <dx:GridViewDataTextColumn FieldName="day5" Name="day5" />
            <dx:GridViewDataTextColumn FieldName="day6" Name="day6" />
            <dx:GridViewDataTextColumn FieldName="day7" Name="day7" />
            <dx:GridViewDataTextColumn FieldName="day8" Name="day8" />
            <dx:GridViewDataTextColumn FieldName="day9" Name="day9" />
            <dx:GridViewDataTextColumn FieldName="day10" Name="day10" />
            <dx:GridViewDataTextColumn FieldName="day11" Name="day11" />
            <dx:GridViewDataTextColumn FieldName="day12" Name="day12" />
            <dx:GridViewDataTextColumn FieldName="day13" Name="day13" />
            <dx:GridViewDataTextColumn FieldName="day14" Name="day14" />
            <dx:GridViewDataTextColumn FieldName="day15" Name="day15" />
            <dx:GridViewDataTextColumn FieldName="day16" Name="day16" />
            <dx:GridViewDataTextColumn FieldName="day17" Name="day17" />
            <dx:GridViewDataTextColumn FieldName="day18" Name="day18" />
            <dx:GridViewDataTextColumn FieldName="day19" Name="day19" />
            <dx:GridViewDataTextColumn FieldName="day20" Name="day20" />
            <dx:GridViewDataTextColumn FieldName="day21" Name="day21" />
            <dx:GridViewDataTextColumn FieldName="day22" Name="day22" />
            <dx:GridViewDataTextColumn FieldName="day23" Name="day23" />
            <dx:GridViewDataTextColumn FieldName="day24" Name="day24" />
            <dx:GridViewDataTextColumn FieldName="day25" Name="day25" />
            <dx:GridViewDataTextColumn FieldName="day26" Name="day26" />
            <dx:GridViewDataTextColumn FieldName="day27" Name="day27" />
            <dx:GridViewDataTextColumn FieldName="day28" Name="day28" />
            <dx:GridViewDataTextColumn FieldName="day29" Name="day29" />
            <dx:GridViewDataTextColumn FieldName="day30" Name="day30" />
            <dx:GridViewDataTextColumn FieldName="day31" Name="day31" />
        </Columns>
    </dx:ASPxGridView>
    <div id="divFM2" runat="server"></div>
    <div id="divFM2Text" runat="server"></div>
    <div id="divFA2" runat="server"></div>
    <div id="divFA2Text" runat="server"></div>
    <div id="divFP2" runat="server"></div>
    <div id="divFP2Text" runat="server"></div>
    <div id="divHolidays" runat="server"></div>
    <div id="divWeekends" runat="server"></div>
    <dx:ASPxTextBox ID="ASPxTextBoxAbsenceAsVacations" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTotalHave" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTotalVacations" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDaysOnWhat" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelOlder" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAreFromYearBefore" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTotalVacationsMarked" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelVacationsMarked" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTotalVacationsApproved" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelVacationsApproved" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelBalance" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelVacationsAvailable" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescriptionAvailable" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelVacationOnAccountOfTheFollowingYear" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumberDaysNextYear" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAbsencesDueToVacationsOfYear" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumberAbsences" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelVacationOnAccountOfTheYearBefore" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumberDaysYearBefore" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel9" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel22" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel10" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel21" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoNotes" runat="server" />
    <asp:ImageButton ID="ImageButtonXLS" runat="server" OnClick="ImageButtonXLS_Click" />
    <asp:ImageButton ID="ImageButton1" runat="server" />
    <dx:ASPxGridViewExporter ID="ASPxGridViewExporter1" runat="server" OnRenderBrick="ASPxGridViewExporter1_RenderBrick" GridViewID="ASPxGridViewScalesEdit" />
    <dx:ASPxTextBox ID="ASPxTextBoxWeekendBackColor" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxWeekendTextColor" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxHolidayBackColor" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxHolidayTextColor" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNivel" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxM13" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxM14" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxApproved" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth1Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth2Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth3Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth4Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth5Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth6Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth7Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth8Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth9Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth10Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth11Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth12Vacations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth1CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth2CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth3CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth4CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth5CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth6CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth7CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth8CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth9CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth10CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth11CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxMonth12CanInteract" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDontAllowCancelApprovedVacations" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxAction" runat="server" />
    <asp:ImageButton ID="ImageButtonPDF" runat="server" OnClick="ImageButtonPDF_Click" />
    <dx:ASPxComboBox ID="ASPxComboBoxDep" runat="server" OnSelectedIndexChanged="ASPxComboBoxDep_SelectedIndexChanged" />
    <dx:ASPxButton ID="ASPxButtonCancel" runat="server" OnClick="ASPxButtonCancel_Click" />
    <dx:ASPxButton ID="ASPxButton1" runat="server" OnClick="ASPxButton1_Click" />
    <script type="text/javascript">
        // A day cell's click (row: the month's row, column: the day's column; action: the cell's, else ASPxComboBoxAction's: 3 mark,
        // 9 mark half a day, 1 unmark, 2 approve) changes that day's status in the month's box the save reads, one status a day
        // followed by "," as LoadGrid and PaintVacations write it (1 a working day, 3/9 marked, 2/A approved, B-E in approval),
        // unless the day's CanInteract is 0 or an approved day may not be unmarked; the cell takes the server's colour and code.
        function vacationsBox(row, name) { return document.getElementById('<%= ASPxTextBoxMonth1Vacations.ClientID %>'.replace('Month1Vacations', 'Month' + (row + 1) + name)); }
        function setBKColorByName(row, column, action) {
            var box = vacationsBox(row, 'Vacations'), days = box.value.split(','), status = days[column - 1];
            var next = ({ 3: { 1: '3' }, 9: { 1: '9' }, 1: { 3: '1', 9: '1', 2: '1', A: '1', B: '1', C: '1', D: '1', E: '1' }, 2: { 1: '2', 3: '2', B: '2', D: '2', 9: 'A', C: 'A', E: 'A' } }[action || document.getElementById('<%= ASPxComboBoxAction.ClientID %>').value] || {})[status];
            if (!next || vacationsBox(row, 'CanInteract').value.split(',')[column - 1] == '0' || (next == '1' && (status == '2' || status == 'A') && document.getElementById('<%= ASPxTextBoxDontAllowCancelApprovedVacations.ClientID %>').value == '1')) return;
            days[column - 1] = next;
            box.value = days.join(',');
            var cell = document.getElementById('<%= ASPxGridViewScalesEdit.ClientID %>').querySelector('td[onclick^="setBKColorByName(' + row + ',' + column + ',"]');
            cell.style.backgroundColor = { 3: 'rgb(239,225,95)', 9: 'rgb(239,225,94)', 2: 'rgb(147,201,73)', A: 'rgb(147,201,73)' }[next] || '';
            cell.textContent = cell.textContent.split(' ')[0] + ({ 3: ' FM', 9: ' FM2', 2: ' FA', A: ' FA2' }[next] || '');
        }
    </script>
</asp:Content>
