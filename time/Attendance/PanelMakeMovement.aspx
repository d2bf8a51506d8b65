<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.Employees.PanelMakeMovement" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <input type="hidden" id="Hidden1" runat="server" />
    <input type="hidden" id="Hidden2" runat="server" />
    <input type="hidden" id="Hidden3" runat="server" />
    <input type="hidden" id="Hidden4" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendPosition" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelWorkCode" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxWorkCode" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIsTelework" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelJustification" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMovimentsReasons" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelObservations" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoJustification" runat="server" />
</asp:Content>
