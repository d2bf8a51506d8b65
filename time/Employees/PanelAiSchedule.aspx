<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelAiSchedule" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxListBox ID="ASPxListBoxDaysOfWeek" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxListBox ID="ASPxListBoxSchedule" runat="server" ValueField="IdSchedules" TextField="Name" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinConsecutiveWorkDays" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxConsecutiveWorkDays" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMaxConsecutiveOffDays" runat="server" />
</asp:Content>
