<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Common_EditAcount" Title="Password" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div class="page_header">
                <dx:ASPxImage ID="PageHeaderImage" runat="server" ImageUrl="~/Content/Images/svg/password.svg" />
                <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
            </div>
            <dx:ASPxButton ID="ASPxButtonSave" runat="server" Text="OK" OnClick="ButtonSave_Click" />
            <div><dx:ASPxLabel ID="LabelOldPass" runat="server" /> <dx:ASPxTextBox ID="txtOldPass" runat="server" Password="true" /></div>
            <div><dx:ASPxLabel ID="LabelPassword" runat="server" /> <dx:ASPxTextBox ID="txtNewPassword1" runat="server" Password="true" /></div>
            <div><dx:ASPxLabel ID="Label1" runat="server" /> <dx:ASPxTextBox ID="txtNewPassword2" runat="server" Password="true" /></div>
            <dx:ASPxLabel ID="lblErrMsg" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
