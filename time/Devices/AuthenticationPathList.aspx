<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuthenticationPathList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" KeyFieldName="IdAuthenticationPath">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdAuthenticationPath" Name="IdAuthenticationPath" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="MovementsRules" Name="MovementsRules" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="ValidateA1" Name="ValidateA1" />
            <dx:GridViewDataTextColumn FieldName="ValidateAptitudeExams" Name="ValidateAptitudeExams" />
            <dx:GridViewDataTextColumn FieldName="ValidateEnable" Name="ValidateEnable" />
            <dx:GridViewDataTextColumn FieldName="ValidateIdentityTicketDate" Name="ValidateIdentityTicketDate" />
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
