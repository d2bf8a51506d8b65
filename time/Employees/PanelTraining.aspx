<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelTraining" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescripton" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDescripton" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxEfficiency" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxPresence" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditTrainingDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelNumberOfHours" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxNumberOfHours" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelArea" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxArea" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelInitiative" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxInitiative" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSchedule" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSchedule" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEntityName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEntityName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCertified" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCertified" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTheme" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxTheme" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEntity" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEntity" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelValueTraining" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxValueTraining" runat="server" />
</asp:Content>
