<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuthenticationPathDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMovementsRules" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMovementsRules" runat="server" ValueField="Id" TextField="Name" ValueType="System.Int32" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateEnable" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateAptitudeExams" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateIdentityTicketDate" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxValidateA1" runat="server" />
    <asp:Label ID="LabelDevices" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" OnInitNewRow="ASPxGridView1_InitNewRow" KeyFieldName="IdAuthenticationPathDevices">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteDevice" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdAuthenticationPathDevices" Name="IdAuthenticationPathDevices" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="DevicesExit" Name="DevicesExit"><EditItemTemplate><dx:ASPxListBox ID="ASPxListBoxDevicesExit" runat="server" OnInit="ASPxListBoxDevicesExit_Init" OnDataBound="ASPxListBoxDevicesExit_DataBound" ValueField="IdDevices" TextField="Name" ValueType="System.Guid" /></EditItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="DevicesPair" Name="DevicesPair"><EditItemTemplate><dx:ASPxListBox ID="ASPxListBoxDevicesPair" runat="server" OnInit="ASPxListBoxDevicesPair_Init" OnDataBound="ASPxListBoxDevicesPair_DataBound" ValueField="IdDevices" TextField="Name" ValueType="System.Guid" /></EditItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataComboBoxColumn FieldName="DeviceType" Name="DeviceType" PropertiesComboBox-ValueField="Id" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Int32" />
            <dx:GridViewDataComboBoxColumn FieldName="IdDevices" Name="IdDevices" PropertiesComboBox-ValueField="IdDevices" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataComboBoxColumn FieldName="IdDevicesDenied" Name="IdDevicesDenied" PropertiesComboBox-ValueField="IdDevices" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="IdDevicesExit" Name="IdDevicesExit" />
            <dx:GridViewDataComboBoxColumn FieldName="IdDevicesGranted" Name="IdDevicesGranted" PropertiesComboBox-ValueField="IdDevices" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataComboBoxColumn FieldName="IdDevicesPair" Name="IdDevicesPair" PropertiesComboBox-ValueField="IdDevices" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="OrderPath" Name="OrderPath" />
            <dx:GridViewDataTextColumn FieldName="RelayDenied" Name="RelayDenied" />
            <dx:GridViewDataTextColumn FieldName="RelayGranted" Name="RelayGranted" />
            <dx:GridViewDataTextColumn FieldName="RelayGrantedExit" Name="RelayGrantedExit" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
    <dx:ASPxButton ID="ButtonAdd" runat="server" OnClick="ButtonAdd_Click" />
    <script type="text/javascript">
        // A device's delete button deletes its row, as the grid's Delete does.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'deleteDevice') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
