<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ScheduleSequenceDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="Button1_Click" />
    <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumberDays" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditNumberDays" runat="server" AutoPostBack="true" OnValueChanged="ASPxSpinEditNumberDays_ValueChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewSequentialScales" runat="server" OnRowUpdating="ASPxGridViewSequentialScales_RowUpdating" KeyFieldName="IdSsElement">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" />
            <dx:GridViewDataTextColumn FieldName="IdSsElement" Name="IdSsElement" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdSchedule" Name="IdSchedule" PropertiesComboBox-ValueField="IdSchedules" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="ScheduleName" Name="ScheduleName" />
            <dx:GridViewDataDateColumn FieldName="MinWorkHours" Name="MinWorkHours" />
            <dx:GridViewDataDateColumn FieldName="ExitHour" Name="ExitHour" />
            <dx:GridViewDataDateColumn FieldName="EntryHour" Name="EntryHour" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonClear" runat="server" OnClick="ASPxButtonClear_Click" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="Button1" runat="server" OnClick="Button1_Click" />
</asp:Content>
