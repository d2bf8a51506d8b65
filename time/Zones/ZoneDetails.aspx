<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ZoneDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDep" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDirector" runat="server" />
    <uc:SelectionTree ID="SelectionTree1" runat="server" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="ASPxLabelStartHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditStartHour" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEndHour" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxActive" runat="server" />
</asp:Content>
