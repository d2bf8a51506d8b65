<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="CanteenPlatesCreateEdit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFather" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="CanteenPlatesType" AllowFocusedNode="true" />
</asp:Content>
