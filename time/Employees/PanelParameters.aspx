<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelParameters" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRemovePause" runat="server" AllowGrayed="true" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxSchedule_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRemovePauseNoMoves" runat="server" AllowGrayed="true" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxRemovePauseNoMoves_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxHolidaysIgnored" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxIgnoreExtraHours" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxusePackageHours" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowPortalMovement" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowMobileMovement" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowTeleworkMovement" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowDrag" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNotAllowRemoveSendPosition" runat="server" AllowGrayed="true" />
    <dx:ASPxLabel ID="ASPxLabelGmtTime" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxGmtTime" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryToMake2Movements" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryToMake4Movements" runat="server" AllowGrayed="true" />
    <dx:ASPxLabel ID="ASPxLabelMinExtraHoursToExport" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditMinExtraHoursToExport" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxoneMoveADay" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxtwoMovesADay" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxfourMovesADay" runat="server" AllowGrayed="true" />
    <asp:Label ID="LabelSeparatorMobile" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNotShowMap" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowOfflineMovements" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxsendDriveStatus" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmandatoryChooseTask" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNeedToSendDetails" runat="server" AllowGrayed="true" />
    <asp:Label ID="LabelSeparatorParameters" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentConfigs" runat="server" AllowGrayed="true" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDifferentConfigs_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule" runat="server" AllowGrayed="true" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted" runat="server" AllowGrayed="true" />
    <dx:ASPxLabel ID="ASPxLabelStartNightWork" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditStartNightWork" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndNightWork" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEndNightWork" runat="server" />
</asp:Content>
