<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelAutomaticInOut" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditRandomTime" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxEditType" runat="server" ValueField="IdMovimentsType" TextField="Name" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDaysToRepeat" runat="server" ValueField="Id" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSchedule" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxSchedule_CheckedChanged" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelWorkHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxOnlyAddIfHaveMovements" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditHours" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxaddBreakMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxaddEntryExitMovements" runat="server" />
</asp:Content>
