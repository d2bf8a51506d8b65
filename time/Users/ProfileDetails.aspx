<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ProfileDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelname" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel9" runat="server" />
    <dx:ASPxButton ID="ButtonAdd" runat="server" OnClick="ButtonSaveProfile_Click" />
    <dx:ASPxButton ID="ASPxButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxOnlyIsData" runat="server" />
    <dx:ASPxTreeView ID="ASPxTreeView1" runat="server" />
    <dx:ASPxTextBox ID="TextBoxName" runat="server" />
    <dx:ASPxTextBox ID="TextBoxDescription" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboboxRoles" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboboxRoles_SelectedIndexChanged" />
</asp:Content>
