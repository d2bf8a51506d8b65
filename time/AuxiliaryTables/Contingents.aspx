<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuxiliaryTables_Contingents" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="IdContingent">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdContingent" Name="IdContingent" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="CalcValues" Name="CalcValues" PropertiesComboBox-ValueField="CalcValues" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataComboBoxColumn FieldName="DaysOrHours" Name="DaysOrHours" PropertiesComboBox-ValueField="DaysOrHours" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataTextColumn FieldName="FixedValue" Name="FixedValue" />
            <dx:GridViewDataCheckColumn FieldName="IsOfficialHoliday" Name="IsOfficialHoliday" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataComboBoxColumn FieldName="Period" Name="Period" PropertiesComboBox-ValueField="Period" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
