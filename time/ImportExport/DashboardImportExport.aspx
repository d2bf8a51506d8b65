<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="DashboardImportExport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <div id="PanelExcel" runat="server"></div>
    <div id="PanelWbs" runat="server"></div>
    <div id="PanelSage" runat="server"></div>
    <div id="PanelPhc" runat="server"></div>
    <div id="PanelPrimavera" runat="server"></div>
    <div id="PanelEticadata" runat="server"></div>
    <div id="PanelTsr" runat="server"></div>
    <div id="PanelKamaeGest" runat="server"></div>
    <div id="Panel2Soft" runat="server"></div>
    <div id="PanelSirhus" runat="server"></div>
    <div id="PanelMedidata" runat="server"></div>
    <div id="PanelMinimal" runat="server"></div>
    <div id="PanelSendys" runat="server"></div>
    <div id="PanelGerhup" runat="server"></div>
    <div id="PanelCezanne" runat="server"></div>
    <div id="PanelTOConline" runat="server"></div>
    <div id="PanelMeta4" runat="server"></div>
    <div id="PanelInfosMulti" runat="server"></div>
    <div id="PanelWinGSL" runat="server"></div>
    <div id="PanelCaso" runat="server"></div>
    <div id="PanelAirc" runat="server"></div>
    <div id="PanelDynamicsNav" runat="server"></div>
    <div id="PanelDrarilin" runat="server"></div>
    <div id="PanelFilosoft" runat="server"></div>
    <div id="PanelFresoft" runat="server"></div>
    <div id="PanelWintouch" runat="server"></div>
    <div id="PanelHydra" runat="server"></div>
    <div id="PanelPowerGest" runat="server"></div>
    <div id="PanelArtsoft" runat="server"></div>
    <div id="PanelGiaf" runat="server"></div>
    <div id="PanelTalentia" runat="server"></div>
    <div id="PanelTxt" runat="server"></div>
    <div id="PanelUman" runat="server"></div>
    <div id="PanelCentralGest" runat="server"></div>
    <div id="PanelMacwin" runat="server"></div>
    <div id="PanelPrirerel" runat="server"></div>
    <div id="PanelUnikpeople" runat="server"></div>
    <div id="PanelSap" runat="server"></div>
</asp:Content>
