<%@ Page Language="C#" MasterPageFile="~/MasterPages/Public.Master" Inherits="track.time.track_portal.Common.FormChangePassword" Title="Password" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="login_box">
        <dx:ASPxTextBox ID="txtNewPassword1" runat="server" Password="true" />
        <dx:ASPxTextBox ID="txtNewPassword2" runat="server" Password="true" />
        <dx:ASPxButton ID="ButtonOk" runat="server" Text="OK" OnClick="cmdLogin_Click" />
        <div class="languages">
            <asp:LinkButton ID="LinkButtonPT" runat="server" Text="PT" OnClick="LinkButtonPT_Click" />
            <asp:LinkButton ID="LinkButtonEN" runat="server" Text="EN" OnClick="LinkButtonEN_Click" />
            <asp:LinkButton ID="LinkButtonFR" runat="server" Text="FR" OnClick="LinkButtonFR_Click" />
            <asp:LinkButton ID="LinkButtonES" runat="server" Text="ES" OnClick="LinkButtonES_Click" />
        </div>
        <asp:Label ID="LabelCopyright" runat="server" />
    </div>
</asp:Content>
