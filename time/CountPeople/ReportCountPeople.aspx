<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportCountPeople" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="Label28" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" ValueField="Id" TextField="DisplayName" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server"><Items><dx:ListEditItem Text="Entries" Value="1" Selected="true" /><dx:ListEditItem Text="Exits" Value="2" /><dx:ListEditItem Text="Entries and exits" Value="3" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxLabel ID="ASPxLabelStart" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStart" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEnd" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEnd" runat="server" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
</asp:Content>
