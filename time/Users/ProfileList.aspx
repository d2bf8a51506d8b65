<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ProfileList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="seeButton" Text="See" />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdRoles" Name="IdRoles" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="AccessControl" Name="AccessControl" />
            <dx:GridViewDataTextColumn FieldName="AccessRole" Name="AccessRole" />
            <dx:GridViewDataTextColumn FieldName="CreatedBy" Name="CreatedBy" />
            <dx:GridViewDataTextColumn FieldName="CreatedOn" Name="CreatedOn" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataTextColumn FieldName="Error" Name="Error" />
            <dx:GridViewDataCheckColumn FieldName="IsAdmin" Name="IsAdmin" />
            <dx:GridViewDataCheckColumn FieldName="Manager" Name="Manager" />
            <dx:GridViewDataTextColumn FieldName="ModifiedBy" Name="ModifiedBy" />
            <dx:GridViewDataTextColumn FieldName="ModifiedOn" Name="ModifiedOn" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="OnlyIsData" Name="OnlyIsData" />
            <dx:GridViewDataCheckColumn FieldName="OnlyIsDataBool" Name="OnlyIsDataBool" />
            <dx:GridViewDataCheckColumn FieldName="OnlyTimeRoles" Name="OnlyTimeRoles" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_AccessWithoutAuthorization" Name="Receive_Email_AccessWithoutAuthorization" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_AutomaticFormJustification" Name="Receive_Email_AutomaticFormJustification" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_BimestralTimeBalance" Name="Receive_Email_BimestralTimeBalance" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_DailyAlertsElapsedTime" Name="Receive_Email_DailyAlertsElapsedTime" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_DailyAlertsTimeBalance" Name="Receive_Email_DailyAlertsTimeBalance" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_DRHSchedulesWithUnknownPlanning" Name="Receive_Email_DRHSchedulesWithUnknownPlanning" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeScheduleHasAssigned" Name="Receive_Email_EmployeeScheduleHasAssigned" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeScheduleNeedsApproval" Name="Receive_Email_EmployeeScheduleNeedsApproval" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeScheduleWasApproved" Name="Receive_Email_EmployeeScheduleWasApproved" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeScheduleWasCancelled" Name="Receive_Email_EmployeeScheduleWasCancelled" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeScheduleWasMovedToAnotherDate" Name="Receive_Email_EmployeeScheduleWasMovedToAnotherDate" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeVacationHasAssigned" Name="Receive_Email_EmployeeVacationHasAssigned" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeVacationNeedsApproval" Name="Receive_Email_EmployeeVacationNeedsApproval" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeVacationWasApproved" Name="Receive_Email_EmployeeVacationWasApproved" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeVacationWasCancelled" Name="Receive_Email_EmployeeVacationWasCancelled" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_EmployeeVacationWasMovedToAnotherDate" Name="Receive_Email_EmployeeVacationWasMovedToAnotherDate" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_IllnessCertEmail" Name="Receive_Email_IllnessCertEmail" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_IncompleteJustifications" Name="Receive_Email_IncompleteJustifications" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_JustificationsWithDocuments" Name="Receive_Email_JustificationsWithDocuments" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_ScheduleRequest" Name="Receive_Email_ScheduleRequest" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_SitesAlerts_RegisterNAccess" Name="Receive_Email_SitesAlerts_RegisterNAccess" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_SitesAlerts_RegisterNTA" Name="Receive_Email_SitesAlerts_RegisterNTA" />
            <dx:GridViewDataCheckColumn FieldName="Receive_Email_VacationRequest" Name="Receive_Email_VacationRequest" />
            <dx:GridViewDataTextColumn FieldName="StringEmailsToSendEmail" Name="StringEmailsToSendEmail" />
            <dx:GridViewDataTextColumn FieldName="StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite" Name="StringIdStatesToSendNotificationsAboutEmployeesPresentInSpecificSite" />
            <dx:GridViewDataCheckColumn FieldName="System" Name="System" />
            <dx:GridViewDataTextColumn FieldName="TimeRole" Name="TimeRole" />
            <dx:GridViewDataCheckColumn FieldName="UsedInEmailNotifications" Name="UsedInEmailNotifications" />
            <dx:GridViewDataCheckColumn FieldName="UseOnlyEmailFromSelectedUser" Name="UseOnlyEmailFromSelectedUser" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutAccessControl_Register" Name="WarnAboutAccessControl_Register" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutAutomaticFormJustification" Name="WarnAboutAutomaticFormJustification" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutBimestralBalance" Name="WarnAboutBimestralBalance" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutFlexibleJustification" Name="WarnAboutFlexibleJustification" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutIllnessCertificate" Name="WarnAboutIllnessCertificate" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutIncompleteJustifications" Name="WarnAboutIncompleteJustifications" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutJustificationsWithDocuments" Name="WarnAboutJustificationsWithDocuments" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutLatePeersEvaluation" Name="WarnAboutLatePeersEvaluation" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutMeetingProposal" Name="WarnAboutMeetingProposal" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutOnlineTrainingStart" Name="WarnAboutOnlineTrainingStart" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutScheduleRequest" Name="WarnAboutScheduleRequest" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutSchedulesWithUnknownPlanning" Name="WarnAboutSchedulesWithUnknownPlanning" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutSitesAlerts_RegisterNAccess" Name="WarnAboutSitesAlerts_RegisterNAccess" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutSitesAlerts_RegisterNTA" Name="WarnAboutSitesAlerts_RegisterNTA" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutSuggestions" Name="WarnAboutSuggestions" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutTrainingEnd" Name="WarnAboutTrainingEnd" />
            <dx:GridViewDataCheckColumn FieldName="WarnAboutVacationRequest" Name="WarnAboutVacationRequest" />
            <dx:GridViewDataCheckColumn FieldName="WarnSchedOutsideGuestsVisits" Name="WarnSchedOutsideGuestsVisits" />
            <dx:GridViewDataTextColumn Name="T62"><DataItemTemplate><asp:ImageButton ID="ImageButtonCopy" runat="server" OnCommand="ImageButtonCopy_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's see button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key; its edit button opens the row's edit form and its delete button deletes the row, as the grid's Edit and Delete do.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'seeButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
            if (e.buttonID == 'gridEditButton') s.StartEditRow(e.visibleIndex);
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
