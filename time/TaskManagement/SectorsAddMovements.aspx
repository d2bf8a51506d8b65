<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.TaskManagement.TaskManagement_SectorsAddMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ASPxButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelSector" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxSector" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxSector_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabelTasks" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxTasks" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxTasks_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMachines" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" EditFormat="DateTime" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" EditFormat="DateTime" />
    <dx:ASPxLabel ID="ASPxLabelStartTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditExtraHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelBreakHours" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditBreakHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDriveHours" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditDriveHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelobservations" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoobservations" runat="server" />
</asp:Content>
