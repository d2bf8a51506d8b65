<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AlertList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" KeyFieldName="IdAlerts">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdAlerts" Name="IdAlerts" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataCheckColumn FieldName="AssociateWithNewEmployees" Name="AssociateWithNewEmployees" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="DayOfMonth" Name="DayOfMonth" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeat" Name="DaysToRepeat" />
            <dx:GridViewDataTextColumn FieldName="EmployeesBodyTemplate" Name="EmployeesBodyTemplate" />
            <dx:GridViewDataTextColumn FieldName="EmployeesSmsBodyTemplate" Name="EmployeesSmsBodyTemplate" />
            <dx:GridViewDataTextColumn FieldName="EmployeesSubjectTemplate" Name="EmployeesSubjectTemplate" />
            <dx:GridViewDataDateColumn FieldName="LastProcess" Name="LastProcess" />
            <dx:GridViewDataCheckColumn FieldName="MergeEmailsIntoOne" Name="MergeEmailsIntoOne" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataCheckColumn FieldName="OneTimePerMonth" Name="OneTimePerMonth" />
            <dx:GridViewDataCheckColumn FieldName="OnlySendIfEmployeeHasFingerPrint" Name="OnlySendIfEmployeeHasFingerPrint" />
            <dx:GridViewDataCheckColumn FieldName="OnlySendOnScheduledTime" Name="OnlySendOnScheduledTime" />
            <dx:GridViewDataTextColumn FieldName="Properties" Name="Properties" />
            <dx:GridViewDataTextColumn FieldName="Repeat" Name="Repeat" />
            <dx:GridViewDataCheckColumn FieldName="SendToEmployees" Name="SendToEmployees" />
            <dx:GridViewDataCheckColumn FieldName="SendToEmployeesSMS" Name="SendToEmployeesSMS" />
            <dx:GridViewDataTextColumn FieldName="SendToSpecificEmail" Name="SendToSpecificEmail" />
            <dx:GridViewDataTextColumn FieldName="SendToSpecificSMS" Name="SendToSpecificSMS" />
            <dx:GridViewDataCheckColumn FieldName="SendToSuperior" Name="SendToSuperior" />
            <dx:GridViewDataCheckColumn FieldName="SendToSuperiorSMS" Name="SendToSuperiorSMS" />
            <dx:GridViewDataTextColumn FieldName="SuperiorBodyTemplate" Name="SuperiorBodyTemplate" />
            <dx:GridViewDataTextColumn FieldName="SuperiorSmsBodyTemplate" Name="SuperiorSmsBodyTemplate" />
            <dx:GridViewDataTextColumn FieldName="SuperiorSubjectTemplate" Name="SuperiorSubjectTemplate" />
            <dx:GridViewDataTextColumn FieldName="Time" Name="Time" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonExportAlertsEmails" runat="server" OnClick="ButtonExportAlertsEmails_Click" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's edit button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
        }
    </script>
</asp:Content>
