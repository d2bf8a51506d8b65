<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelDocumentsType" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDocumentsType" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDocumentsType" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelDocumentsType" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxallowAllDocumentsType" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAllDocumentsType_CheckedChanged" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
</asp:Content>
