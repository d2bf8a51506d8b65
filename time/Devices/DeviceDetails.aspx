<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="DeviceDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelDeviceBrand" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxBrand" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxBrand_ValueChanged" />
    <dx:ASPxLabel ID="ASPxLabelDeviceModel" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxModel" runat="server" ValueField="IdDevicesTypeModel" TextField="Name" ImageUrlField="ImageUrl" ValueType="System.Guid"><Columns><dx:ListBoxColumn FieldName="Name" /><dx:ListBoxColumn FieldName="Name" /></Columns></dx:ASPxComboBox>
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelLocation" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxLocation" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSerialNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSerialNumber" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelIP" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxIP" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPort" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPort" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNumber" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxADMS" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxADMS_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxClientMode" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxServerMode" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxTimeDevice" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAccessDevice" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxExclusiveTaskDevice" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxImportFP" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxImportFaces" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDeleteMovimentsAfterImport" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxTimeAndAccessMovementDefinedInDevice" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTimezone" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditTimezone" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelValueAddInSummerTime" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditValueAddInSummerTime" runat="server" />
    <dx:ASPxLabel ID="ASPxLabeltimezonePushDevices" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEdittimezonePushDevices" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelL" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxL" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCommunicationPassword" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCommunicationPassword" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSeparator" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxfleetActive" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelfleetURL" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxfleetURL" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelfleetU" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxfleetU" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelfleetP" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxfleetP" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelfleetImei" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxfleetImei" runat="server" />
</asp:Content>
