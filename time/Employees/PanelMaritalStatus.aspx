<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelMaritalStatus" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxLabel ID="ASPxLabelMaritalStatus" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonListMaritalStatus" runat="server"><Items><dx:ListEditItem Text="0" Value="0" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /><dx:ListEditItem Text="3" Value="3" /><dx:ListEditItem Text="4" Value="4" /><dx:ListEditItem Text="5" Value="5" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
</asp:Content>
