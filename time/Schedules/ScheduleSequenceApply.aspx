<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track.portal.ScheduleSequenceApply" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxButton ID="ASPxButtonClear" runat="server" OnClick="ASPxButtonClear_Click" />
    <dx:ASPxLabel ID="ASPxLabelScheduleSequence" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxScheduleSequence" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxScheduleSequence_SelectedIndexChanged" ValueField="IdScheduleSequence" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelNumber" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxNumber" runat="server" ValueField="Number" TextField="ScheduleName" />
    <dx:ASPxLabel ID="ASPxLabelDaysToUse" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDaysToRepeat" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxSequence" runat="server" />
    <asp:Label ID="LabelSeparatorScale" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelScale" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelErroNome" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxScale" runat="server" ValueField="IdProfile" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <asp:Label ID="LabelSeparatorScheduleSequence" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewSequentialScales" runat="server" KeyFieldName="IdSsElement">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdSsElement" Name="IdSsElement" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="ScheduleName" Name="ScheduleName" />
            <dx:GridViewDataDateColumn FieldName="MinWorkHours" Name="MinWorkHours" />
            <dx:GridViewDataDateColumn FieldName="ExitHour" Name="ExitHour" />
            <dx:GridViewDataDateColumn FieldName="EntryHour" Name="EntryHour" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
