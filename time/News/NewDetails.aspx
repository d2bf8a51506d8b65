<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="NewDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStart" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" ValueField="IdNewsType" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStop" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNewsBody" runat="server" />
    <dx:ASPxHtmlEditor ID="DemoHtmlEditor" runat="server" />
</asp:Content>
