<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ChatAI" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoMessage" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSend" runat="server" />
</asp:Content>
