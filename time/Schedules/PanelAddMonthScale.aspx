<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="PanelAddMonthScale" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBox1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBox2" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAtive" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAvailable_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBox3" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
</asp:Content>
