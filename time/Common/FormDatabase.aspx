<%@ Page Language="C#" MasterPageFile="~/MasterPages/Public.Master" Inherits="track.time.track_portal.Common.FormDatabase" Title="Base de dados" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div id="background" runat="server" class="login_background">
        <img id="left_img" runat="server" src="~/Content/Images/svg/login/left.svg" alt="" />
        <img id="right_img" runat="server" src="~/Content/Images/svg/login/right.svg" alt="" />
        <div id="login_background_animation" runat="server"></div>
        <div class="login_box">
            <dx:ASPxLabel ID="ASPxLabel1" runat="server" Text="Base de dados" />
            <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
            <dx:ASPxComboBox ID="ASPxComboBoxDatabase" runat="server" />
            <dx:ASPxComboBox ID="ASPxComboBoxServers" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxServers_ValueChanged" />
            <dx:ASPxTextBox ID="ASPxTextBoxServer" runat="server" CssClass="defTitle login_utilizador_text" OnTextChanged="ASPxTextBoxServer_TextChanged" />
            <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" CssClass="defTitle login_utilizador_text" OnTextChanged="TextBoxLogin_TextChanged" />
            <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" Password="true" CssClass="defTitle login_password_text" OnTextChanged="TextBoxPassword_TextChanged" />
            <dx:ASPxImage ID="imageClient" runat="server" Visible="false" ImageUrl="~/Content/Images/svg/client.svg" />
            <dx:ASPxTextBox ID="ASPxTextBoxDatabase" runat="server" />
            <dx:ASPxButton ID="ButtonOk" runat="server" Text="OK" OnClick="cmdLogin_Click" />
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
