<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="PanelVacationDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDateStart" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDateEnd" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" ValueField="IdVacationsType" TextField="VacationsDescription" />
    <dx:ASPxLabel ID="ASPxLabelObservations" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxObservations" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit2_DateChanged" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit1_DateChanged" />
</asp:Content>
