<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Schedules_ScheduleDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="Button1_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAtive" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAvailableToAll" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelWorkHours" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditWorkHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelHourChangeDay" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditHourChangeDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPreviousDay" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAbrev" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxAbrev" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelWorkHours2" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxColor" runat="server" ValueField="Name" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelTextColor" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxTextColor" runat="server" ValueField="Name" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCountAsNightHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRestWeek" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRestRequired" runat="server" />
    <asp:Label ID="LabelExempt" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsento" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxIsento_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelPauseTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditPauseTime" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsentWeek" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxIsentWeek_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelWorkWeek" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditWeekWorkHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelToleranceWeekIsento" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceWeekIsento" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxMonthIsento" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxMonthIsento_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelMinMonthWorkHours" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinMonthWorkHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelToleranceMonthIsento" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceMonthIsento" runat="server" />
    <asp:Label ID="Label1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEntryHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEntryHour" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTolBeforeEntry" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceBeforeEntry" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTolAfterEntry" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceAfterEntry" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelOutHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditExitHour" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTolBeforeOut" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceBeforeExit" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAfterOut" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditToleranceAfterExit" runat="server" />
    <asp:Label ID="LabelFixed" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxFirstPeriod" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxFirstPeriod_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelFirstDateFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditFirstDateFixed" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSecondDateFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditSecondDateFixed" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSecondPeriod" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxSecondPeriod_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelSecondDateInitFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditSecondDateInitFixed" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSecondDateEndFixed" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditSecondDateEndFixed" runat="server" />
    <asp:Label ID="Label3" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIgnorePause" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNotDiscount" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditNotDiscountBreakIfWorkLessThan" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" OnInitNewRow="ASPxGridView1_InitNewRow" KeyFieldName="IdBreaks">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdBreaks" Name="IdBreaks" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="BreakType" Name="BreakType" PropertiesComboBox-ValueField="IdBreakType" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataCheckColumn FieldName="CountToRemoveLunchHour" Name="CountToRemoveLunchHour" />
            <dx:GridViewDataDateColumn FieldName="Duration" Name="Duration" />
            <dx:GridViewDataDateColumn FieldName="EndOfBreak" Name="EndOfBreak" />
            <dx:GridViewDataDateColumn FieldName="EndOfBreakNextDay" Name="EndOfBreakNextDay" />
            <dx:GridViewDataDateColumn FieldName="EntryHour" Name="EntryHour" />
            <dx:GridViewDataDateColumn FieldName="EntryHourDate" Name="EntryHourDate" />
            <dx:GridViewDataDateColumn FieldName="ExitHour" Name="ExitHour" />
            <dx:GridViewDataDateColumn FieldName="ExitHourDate" Name="ExitHourDate" />
            <dx:GridViewDataCheckColumn FieldName="IsDeleted" Name="IsDeleted" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataCheckColumn FieldName="ProccessTimeAndMovs" Name="ProccessTimeAndMovs" />
            <dx:GridViewDataDateColumn FieldName="StartEntryHour" Name="StartEntryHour" />
            <dx:GridViewDataDateColumn FieldName="StartEntryHourDate" Name="StartEntryHourDate" />
            <dx:GridViewDataDateColumn FieldName="StartExitHour" Name="StartExitHour" />
            <dx:GridViewDataDateColumn FieldName="StartExitHourDate" Name="StartExitHourDate" />
            <dx:GridViewDataDateColumn FieldName="StartOfBreak" Name="StartOfBreak" />
            <dx:GridViewDataDateColumn FieldName="StartOfBreakNextDay" Name="StartOfBreakNextDay" />
            <dx:GridViewDataDateColumn FieldName="StopEntryHour" Name="StopEntryHour" />
            <dx:GridViewDataDateColumn FieldName="StopEntryHourDate" Name="StopEntryHourDate" />
            <dx:GridViewDataDateColumn FieldName="StopExitHour" Name="StopExitHour" />
            <dx:GridViewDataDateColumn FieldName="StopExitHourDate" Name="StopExitHourDate" />
            <dx:GridViewDataTextColumn FieldName="TsDuration" Name="TsDuration" />
            <dx:GridViewDataTextColumn FieldName="TsInterval" Name="TsInterval" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDeleteBreak" runat="server" OnClick="ASPxButtonDelete_Click" />
    <dx:ASPxButton ID="Button1" runat="server" OnClick="Button1_Click" />
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
    <script type="text/javascript">
        // A break's delete button deletes the row, as the grid's Delete does.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
