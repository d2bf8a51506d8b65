<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ScaleServiceDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescr" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDescr" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinColab" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinColab" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxColab" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxColab" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumberOfHoursPerWorkingDay" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditNumberOfHoursPerWorkingDay" runat="server" />
    <asp:Label ID="Label1" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewSchedules" runat="server" OnRowInserting="ASPxGridViewSchedules_RowInserting" OnRowDeleting="ASPxGridViewSchedules_RowDeleting" OnRowUpdating="ASPxGridViewSchedules_RowUpdating" OnRowValidating="ASPxGridViewSchedules_RowValidating" OnInitNewRow="ASPxGridViewSchedules_InitNewRow" KeyFieldName="IdScalesServicesSchedules">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataCheckColumn FieldName="Dom" Name="Dom" />
            <dx:GridViewDataCheckColumn FieldName="Fer" Name="Fer" />
            <dx:GridViewDataTextColumn FieldName="IdScalesServicesSchedules" Name="IdScalesServicesSchedules" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdSchedules" Name="IdSchedules" PropertiesComboBox-ValueField="IdSchedules" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="NumberOfEmpl" Name="NumberOfEmpl" />
            <dx:GridViewDataTextColumn FieldName="NumberOfHoursCompensation" Name="NumberOfHoursCompensation" />
            <dx:GridViewDataCheckColumn FieldName="Qua" Name="Qua" />
            <dx:GridViewDataCheckColumn FieldName="Qui" Name="Qui" />
            <dx:GridViewDataCheckColumn FieldName="Sab" Name="Sab" />
            <dx:GridViewDataCheckColumn FieldName="Seg" Name="Seg" />
            <dx:GridViewDataCheckColumn FieldName="Sex" Name="Sex" />
            <dx:GridViewDataCheckColumn FieldName="Ter" Name="Ter" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonDeleteSchedule" runat="server" OnClick="ButtonDeleteSchedule_Click" />
    <asp:Label ID="LabelRules" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewRules" runat="server" OnRowInserting="ASPxGridViewRules_RowInserting" OnRowDeleting="ASPxGridViewRules_RowDeleting" OnRowUpdating="ASPxGridViewRules_RowUpdating" OnRowValidating="ASPxGridViewRules_RowValidating" OnInitNewRow="ASPxGridViewRules_InitNewRow" KeyFieldName="IdScalesServicesRules">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButtonRules" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButtonRules" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="BackColor" Name="BackColor" />
            <dx:GridViewDataColorEditColumn FieldName="BackColorAsColor" Name="BackColorAsColor" />
            <dx:GridViewDataComboBoxColumn FieldName="IdScalesRules" Name="IdScalesRules" PropertiesComboBox-ValueField="IdScalesRules" PropertiesComboBox-TextField="Description" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="IdScalesServicesRules" Name="IdScalesServicesRules" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Restriction1" Name="Restriction1" />
            <dx:GridViewDataTextColumn FieldName="Restriction2" Name="Restriction2" />
            <dx:GridViewDataTextColumn FieldName="Restrictions" Name="Restrictions" />
            <dx:GridViewDataTextColumn FieldName="TextColor" Name="TextColor" />
            <dx:GridViewDataColorEditColumn FieldName="TextColorAsColor" Name="TextColorAsColor" />
            <dx:GridViewDataTextColumn FieldName="Restriction" Name="Restriction" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonDeleteRule" runat="server" OnClick="ButtonDeleteRule_Click" />
    <script type="text/javascript">
        // A schedule's or a rule's edit button opens the row's edit form and its delete button deletes the row, as the grid's Edit and Delete do.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'gridEditButton' || e.buttonID == 'gridEditButtonRules') s.StartEditRow(e.visibleIndex);
            if (e.buttonID == 'deleteButton' || e.buttonID == 'deleteButtonRules') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
