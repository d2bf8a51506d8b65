<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_MachinesDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCard" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCard" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSerialNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSerialNumber" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNameDevice" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNameDevice" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPrice" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditPrice" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxActive" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxCanWorkWithoutEmployee" runat="server" />
    <dx:ASPxImage ID="ASPxImagePhoto" runat="server" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxButton ID="ASPxButtonDeletePhoto" runat="server" OnClick="ASPxButtonDeletePhoto_Click" />
</asp:Content>
