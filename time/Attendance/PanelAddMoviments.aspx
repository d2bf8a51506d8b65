<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.Employees.PanelAddMoviments" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelNumberText" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNameText" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEdit" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" ValueField="IdMovimentsType" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelWorkCode" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxWorkCode" runat="server" ValueField="Code" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsTelework" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxApproved" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMovimentsReasons" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMovimentsReasons" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxMovimentsReasons_ValueChanged" ValueField="IdMovimentsReasons" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelJustification" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxJustification" runat="server" />
</asp:Content>
