<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AccessZoneDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDescription" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSchedule" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxSchedule" runat="server" ValueField="IdTimeZones" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreAutomaticClose" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaxCapacity" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxCapacity" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDevicesRelayControl" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxDevicesRelayControl" runat="server" ValueField="IdDevices" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelRelayNumber" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxRelayNumber" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxInverse" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDevicesRelayControl2" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxDevicesRelayControl2" runat="server" ValueField="IdDevices" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelRelayNumber2" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxRelayNumber2" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxInverse2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDevices" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDevices" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDevices" runat="server" ValueField="IdDevices" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
</asp:Content>
