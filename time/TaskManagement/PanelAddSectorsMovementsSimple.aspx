<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.Employees.PanelAddSectorsMovementsSimple" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxListBox ID="listBox" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxMemo ID="ASPxMemoobservations" runat="server" />
</asp:Content>
