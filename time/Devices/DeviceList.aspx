<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="DeviceList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonImportMobileMovements" runat="server" OnClick="ASPxButtonImportMobileMovements_Click" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" KeyFieldName="IdDevices">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdDevices" Name="IdDevices" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="AddHoursInDaylightSavings" Name="AddHoursInDaylightSavings" />
            <dx:GridViewDataCheckColumn FieldName="AllMovsTimeAndAccess" Name="AllMovsTimeAndAccess" />
            <dx:GridViewDataTextColumn FieldName="AnvizMode" Name="AnvizMode" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="CommunicationLogin" Name="CommunicationLogin" />
            <dx:GridViewDataTextColumn FieldName="CommunicationPassword" Name="CommunicationPassword" />
            <dx:GridViewDataCheckColumn FieldName="DeleteMovimentsAfterImport" Name="DeleteMovimentsAfterImport" />
            <dx:GridViewDataTextColumn FieldName="DeviceTimeZone" Name="DeviceTimeZone" />
            <dx:GridViewDataCheckColumn FieldName="Enable" Name="Enable" />
            <dx:GridViewDataCheckColumn FieldName="Ethernet" Name="Ethernet" />
            <dx:GridViewDataCheckColumn FieldName="ExclusiveTaskDevice" Name="ExclusiveTaskDevice" />
            <dx:GridViewDataCheckColumn FieldName="FleetActive" Name="FleetActive" />
            <dx:GridViewDataTextColumn FieldName="FleetImei" Name="FleetImei" />
            <dx:GridViewDataTextColumn FieldName="FleetPassword" Name="FleetPassword" />
            <dx:GridViewDataTextColumn FieldName="FleetURL" Name="FleetURL" />
            <dx:GridViewDataTextColumn FieldName="FleetUsername" Name="FleetUsername" />
            <dx:GridViewDataTextColumn FieldName="GprsPort" Name="GprsPort" />
            <dx:GridViewDataCheckColumn FieldName="ImportFaces" Name="ImportFaces" />
            <dx:GridViewDataCheckColumn FieldName="ImportFingerPrints" Name="ImportFingerPrints" />
            <dx:GridViewDataTextColumn FieldName="IpAddress" Name="IpAddress" />
            <dx:GridViewDataCheckColumn FieldName="IsAccessDevice" Name="IsAccessDevice" />
            <dx:GridViewDataCheckColumn FieldName="IsAdms" Name="IsAdms" />
            <dx:GridViewDataCheckColumn FieldName="IsGPRS" Name="IsGPRS" />
            <dx:GridViewDataCheckColumn FieldName="IsIntegrated" Name="IsIntegrated" />
            <dx:GridViewDataCheckColumn FieldName="IsTimeDevice" Name="IsTimeDevice" />
            <dx:GridViewDataDateColumn FieldName="LastCommunication" Name="LastCommunication" />
            <dx:GridViewDataTextColumn FieldName="Location" Name="Location" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataCheckColumn FieldName="NeedCardConversion" Name="NeedCardConversion" />
            <dx:GridViewDataCheckColumn FieldName="NeedSentTwoCards" Name="NeedSentTwoCards" />
            <dx:GridViewDataTextColumn FieldName="NodeId" Name="NodeId" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="NumberToAddTwoCards" Name="NumberToAddTwoCards" />
            <dx:GridViewDataTextColumn FieldName="Password" Name="Password" />
            <dx:GridViewDataTextColumn FieldName="Port" Name="Port" />
            <dx:GridViewDataTextColumn FieldName="PortNumber" Name="PortNumber" />
            <dx:GridViewDataTextColumn FieldName="SerialNumber" Name="SerialNumber" />
            <dx:GridViewDataTextColumn FieldName="SupremaMode" Name="SupremaMode" />
            <dx:GridViewDataCheckColumn FieldName="TimeAndAccessMovementDefinedInDevice" Name="TimeAndAccessMovementDefinedInDevice" />
            <dx:GridViewDataTextColumn FieldName="TimerInterval" Name="TimerInterval" />
            <dx:GridViewDataTextColumn FieldName="TimezonePushDevices" Name="TimezonePushDevices" />
            <dx:GridViewDataCheckColumn FieldName="UseGroups" Name="UseGroups" />
            <dx:GridViewDataTextColumn FieldName="ValueAddInSummerTime" Name="ValueAddInSummerTime" />
            <dx:GridViewDataTextColumn Name="T44"><DataItemTemplate><dx:ASPxButton ID="ImageRestartDevice" runat="server" OnCommand="ImageRestartDevice_Command" CommandArgument='<%# Container.KeyValue %>' /><dx:ASPxButton ID="ImageImportMovements" runat="server" OnCommand="ImageImportMovements_Command" CommandArgument='<%# Container.KeyValue %>' /><dx:ASPxButton ID="ImageImportEmployees" runat="server" OnCommand="ImageImportEmployees_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's edit button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key; its delete button deletes the row, as the grid's Delete does.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
