<%@ Page Language="C#" MasterPageFile="~/MasterPages/Public.Master" Inherits="time.track_portal.FormLogin" Title="Login" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div id="background" runat="server" class="login_background">
        <div class="login_box">
            <asp:Image ID="BrandLogo" runat="server" ImageUrl="~/Content/Images/svg/logo_time_track.svg" AlternateText="time.track" />
            <dx:ASPxTextBox ID="txtBoxLogin1" runat="server" CssClass="defTitle login_utilizador_text" OnTextChanged="TextBoxLogin_TextChanged" />
            <dx:ASPxTextBox ID="txtBoxPassword1" runat="server" Password="true" CssClass="defTitle login_password_text" OnTextChanged="TextBoxPassword_TextChanged" />
            <dx:ASPxImage ID="imageClient" runat="server" Visible="false" ImageUrl="~/Content/Images/svg/client.svg" />
            <dx:ASPxTextBox ID="ASPxTextBoxAccountID1" runat="server" Visible="false" NullText="Account ID" />
            <div id="domainDiv" runat="server">
                <dx:ASPxTextBox ID="ASPxTextBoxDomain" runat="server" Visible="false" NullText="Domain" />
            </div>
            <div id="loginManualDiv" runat="server">
                <asp:CheckBox ID="CheckBoxLoginManual" runat="server" Visible="false" Text="Login manual" />
            </div>
            <dx:ASPxButton ID="ButtonOk" runat="server" Text="OK" OnClick="cmdLogin_Click" />
            <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Common/FormRequestPassword.aspx" />
            <div class="languages">
                <asp:LinkButton ID="LinkButtonPT" runat="server" Text="PT" OnClick="LinkButtonPT_Click" />
                <asp:LinkButton ID="LinkButtonEN" runat="server" Text="EN" OnClick="LinkButtonEN_Click" />
                <asp:LinkButton ID="LinkButtonFR" runat="server" Text="FR" OnClick="LinkButtonFR_Click" />
                <asp:LinkButton ID="LinkButtonES" runat="server" Text="ES" OnClick="LinkButtonES_Click" />
            </div>
            <asp:Label ID="LabelCopyright" runat="server" />
        </div>
    </div>
</asp:Content>
