<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Common_DashTemperature" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" OnSelectedIndexChanged="ASPxRadioButtonList_SelectedIndexChanged"><Items><dx:ListEditItem Value="0" /><dx:ListEditItem Value="1" /><dx:ListEditItem Value="2" /></Items></dx:ASPxRadioButtonList>
    <div id="divOnlineTemperatureNormal" runat="server"></div>
    <div id="divOnlineTemperatureElevated" runat="server"></div>
    <dx:ASPxDateEdit ID="ASPxDateEditDateDashTemperature" runat="server" OnDateChanged="ASPxDateEditDateDashTemperature_DateChanged" />
</asp:Content>
