<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelTasks" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllTasks" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAllTasks_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelTasks" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditTasks" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxTasks" runat="server" ValueField="IdTaskManagement" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
</asp:Content>
