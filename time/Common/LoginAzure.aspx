<%@ Page Language="C#" MasterPageFile="~/MasterPages/Public.Master" Inherits="LoginAzure" Title="Login" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div id="background" runat="server" class="login_background">
        <div class="login_box">
            <asp:Image ID="BrandLogo" runat="server" ImageUrl="~/Content/Images/svg/logo_time_track.svg" AlternateText="time.track" />
            <div id="clientIdDiv" runat="server" visible="false">
                <dx:ASPxImage ID="imageClient" runat="server" ImageUrl="~/Content/Images/svg/client.svg" />
                <dx:ASPxTextBox ID="ASPxTextBoxAccountID" runat="server" NullText="Account ID" />
            </div>
            <dx:ASPxButton ID="ButtonOk" runat="server" Text="Azure AD" OnClick="cmdAzureLogin_Click" />
            <asp:Label ID="LabelStatus" runat="server" />
            <asp:Label ID="LabelCopyright" runat="server" />
        </div>
    </div>
</asp:Content>
