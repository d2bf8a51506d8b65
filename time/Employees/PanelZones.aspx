<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelZones" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllZones" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAllZones_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelZones" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditZones" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxZones" runat="server" ValueField="IdZones" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
</asp:Content>
