<%@ Page Language="C#" MasterPageFile="~/MasterPages/Public.Master" Inherits="FormRequestPassword" Title="Password" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <div class="login_box">
        <dx:ASPxTextBox ID="txtBoxLogin1" runat="server" />
        <dx:ASPxImage ID="imageClient" runat="server" Visible="false" ImageUrl="~/Content/Images/svg/client.svg" />
        <dx:ASPxTextBox ID="ASPxTextBoxAccountID1" runat="server" Visible="false" NullText="Account ID" />
        <dx:ASPxButton ID="ButtonOk" runat="server" Text="OK" OnClick="cmdLogin_Click" />
        <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Common/FormLogin.aspx" />
        <div class="languages">
            <asp:LinkButton ID="LinkButtonPT" runat="server" Text="PT" OnClick="LinkButtonPT_Click" />
            <asp:LinkButton ID="LinkButtonEN" runat="server" Text="EN" OnClick="LinkButtonEN_Click" />
            <asp:LinkButton ID="LinkButtonFR" runat="server" Text="FR" OnClick="LinkButtonFR_Click" />
            <asp:LinkButton ID="LinkButtonES" runat="server" Text="ES" OnClick="LinkButtonES_Click" />
        </div>
        <asp:Label ID="LabelCopyright" runat="server" />
    </div>
</asp:Content>
