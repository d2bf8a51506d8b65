<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelLeaders" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelLeader" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxEditLeader" runat="server" ValueField="IdEmployees" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelLevel" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditLeaders" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTipoAprov" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditTypeOfLevel" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxTypeOfLevel" runat="server"><Items><dx:ListEditItem Text="0" Value="0" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /></Items></dx:ASPxListBox></DropDownWindowTemplate></dx:ASPxDropDownEdit>
</asp:Content>
