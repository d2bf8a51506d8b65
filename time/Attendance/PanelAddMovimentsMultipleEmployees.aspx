<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.Employees.PanelAddMovimentsMultipleEmployees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <div id="employeeTree" runat="server"></div>
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDateText" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEdit" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" ValueField="IdMovimentsType" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelWorkCode" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxWorkCode" runat="server" ValueField="Code" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelMovimentsReasons" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMovimentsReasons" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxMovimentsReasons_ValueChanged" ValueField="IdMovimentsReasons" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelJustification" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxJustification" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxApproved" runat="server" />
</asp:Content>
