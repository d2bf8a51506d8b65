<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ServiceList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" OnInitNewRow="ASPxGridView1_InitNewRow" OnRowInserting="ASPxGridView1_RowInserting" KeyFieldName="IdCloudService">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdCloudService" Name="IdCloudService" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataCheckColumn FieldName="AllEmployees" Name="AllEmployees" />
            <dx:GridViewDataTextColumn FieldName="ApiUrl" Name="ApiUrl" />
            <dx:GridViewDataTextColumn FieldName="CompanyCode" Name="CompanyCode" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="DayOfMonth" Name="DayOfMonth" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeat" Name="DaysToRepeat" />
            <dx:GridViewDataTextColumn FieldName="FileName" Name="FileName" />
            <dx:GridViewDataComboBoxColumn FieldName="IdCloudServiceType" Name="IdCloudServiceType" PropertiesComboBox-ValueField="IdCloudServiceType" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataDateColumn FieldName="LastRun" Name="LastRun" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataDateColumn FieldName="NextRun" Name="NextRun" />
            <dx:GridViewDataTextColumn FieldName="NumberDaysBack" Name="NumberDaysBack" />
            <dx:GridViewDataCheckColumn FieldName="OneTimePerMonth" Name="OneTimePerMonth" />
            <dx:GridViewDataCheckColumn FieldName="OnlyFromLastExport" Name="OnlyFromLastExport" />
            <dx:GridViewDataTextColumn FieldName="Repeat" Name="Repeat" />
            <dx:GridViewDataTextColumn FieldName="RepeatDuration" Name="RepeatDuration" />
            <dx:GridViewDataDateColumn FieldName="RepeatDurationDateTime" Name="RepeatDurationDateTime" />
            <dx:GridViewDataCheckColumn FieldName="RepeatTime" Name="RepeatTime" />
            <dx:GridViewDataTextColumn FieldName="SqlDatabase" Name="SqlDatabase" />
            <dx:GridViewDataTextColumn FieldName="SqlInstance" Name="SqlInstance" />
            <dx:GridViewDataTextColumn FieldName="SqlLogin" Name="SqlLogin" />
            <dx:GridViewDataTextColumn FieldName="SqlPass" Name="SqlPass" />
            <dx:GridViewDataTextColumn FieldName="Time" Name="Time" />
            <dx:GridViewDataDateColumn FieldName="TimeDateTime" Name="TimeDateTime" />
            <dx:GridViewDataTextColumn FieldName="TimeToRepeat" Name="TimeToRepeat" />
            <dx:GridViewDataDateColumn FieldName="TimeToRepeatDateTime" Name="TimeToRepeatDateTime" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeatString" Name="DaysToRepeatString"><EditItemTemplate><dx:ASPxListBox ID="ASPxListBoxDaysToRepeat" runat="server" OnDataBound="ASPxListBoxDaysToRepeat_DataBound" /></EditItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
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
