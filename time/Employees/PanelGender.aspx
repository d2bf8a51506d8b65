<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelGender" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="ASPxLabelGender" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonListGender" runat="server"><Items><dx:ListEditItem Text="0" Value="0" /><dx:ListEditItem Text="1" Value="1" /></Items></dx:ASPxRadioButtonList>
</asp:Content>
