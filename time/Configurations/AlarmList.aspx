<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AlarmList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="IdAlarm">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdAlarm" Name="IdAlarm" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataCheckColumn FieldName="AllDevices" Name="AllDevices" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeat" Name="DaysToRepeat" />
            <dx:GridViewDataTextColumn FieldName="DevicesIds" Name="DevicesIds" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Relay" Name="Relay" />
            <dx:GridViewDataTextColumn FieldName="Repeat" Name="Repeat" />
            <dx:GridViewDataTextColumn FieldName="SecondsToPlay" Name="SecondsToPlay" />
            <dx:GridViewDataTextColumn FieldName="Time" Name="Time" />
            <dx:GridViewDataDateColumn FieldName="TimeDateTime" Name="TimeDateTime" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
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
