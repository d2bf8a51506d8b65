<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="CanteenMenuCreateEdit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditStartTime" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEndTime" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDayOfWeekUntilAllowReservation" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxDayOfWeekUntilAllowReservation" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxReservationsNeedToBeInWeekBefore" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckonlyOnePlateType" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxallowSelectIndividualPlates" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinNumberDaysToMakeReservation" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinNumberDaysToMakeReservation" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMinNumberOfDaysToCancel" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinNumberOfDaysToCancel" runat="server" />
</asp:Content>
