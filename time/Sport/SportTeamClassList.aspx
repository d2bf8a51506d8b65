<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="SportTeamClassList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="IdSportTeamClasses">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="seeButton" Text="See" />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataCheckColumn FieldName="Enable" Name="Enable" />
            <dx:GridViewDataTextColumn FieldName="IdSportTeamClasses" Name="IdSportTeamClasses" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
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
