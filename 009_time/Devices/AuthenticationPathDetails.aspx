<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuthenticationPathDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMovementsRules" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMovementsRules" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateEnable" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateAptitudeExams" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateIdentityTicketDate" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateA1" runat="server" />
    <asp:Label ID="LabelDevices" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" OnInitNewRow="ASPxGridView1_InitNewRow" KeyFieldName="IdDevices">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteDevice" Text="deleteDevice" />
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
            <dx:GridViewDataTextColumn FieldName="IdAuthenticationPathDevices" Name="IdAuthenticationPathDevices" />
            <dx:GridViewDataTextColumn FieldName="DeviceType" Name="DeviceType" />
            <dx:GridViewDataTextColumn FieldName="OrderPath" Name="OrderPath" />
            <dx:GridViewDataTextColumn FieldName="IdDevicesGranted" Name="IdDevicesGranted" />
            <dx:GridViewDataTextColumn FieldName="RelayGranted" Name="RelayGranted" />
            <dx:GridViewDataTextColumn FieldName="RelayGrantedExit" Name="RelayGrantedExit" />
            <dx:GridViewDataTextColumn FieldName="IdDevicesDenied" Name="IdDevicesDenied" />
            <dx:GridViewDataTextColumn FieldName="RelayDenied" Name="RelayDenied" />
            <dx:GridViewDataTextColumn FieldName="IdDevicesPair" Name="IdDevicesPair" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
    <dx:ASPxButton ID="ButtonAdd" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxListBox ID="ASPxListBoxDevicesPair" runat="server" OnInit="ASPxListBoxDevicesPair_Init" OnDataBound="ASPxListBoxDevicesPair_DataBound" ValueField="IdDevices" TextField="Name" />
    <dx:ASPxListBox ID="ASPxListBoxDevicesExit" runat="server" OnInit="ASPxListBoxDevicesExit_Init" OnDataBound="ASPxListBoxDevicesExit_DataBound" ValueField="IdDevices" TextField="Name" />
</asp:Content>
