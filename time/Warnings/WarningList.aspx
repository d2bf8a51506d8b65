<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="WarningList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridViewWarnings" runat="server" OnCustomButtonCallback="ASPxGridViewWarnings_CustomButtonCallback" OnRowDeleting="ASPxGridViewWarnings_RowDeleting" OnRowUpdating="ASPxGridViewWarnings_RowUpdating" OnRowValidating="ASPxGridViewWarnings_RowValidating" KeyFieldName="IdWarnings">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerButtonEdit" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdWarnings" Name="IdWarnings" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataDateColumn FieldName="EntryDate" Name="EntryDate" />
            <dx:GridViewDataTextColumn FieldName="IdEmployees" Name="IdEmployees" />
            <dx:GridViewDataDateColumn FieldName="PublishDate" Name="PublishDate" />
            <dx:GridViewDataTextColumn FieldName="Title" Name="Title" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        // The server's edit button (processOnServerButtonEdit) answers the details' address (cpRedirectUrl), or a message whose icon it gives as cpAlertType.
        function OnEndCallback(s, e) {
            if (s.cpRedirectUrl) window.location = s.cpRedirectUrl;
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon || s.cpAlertType);
        }
        // A row's edit button opens the row's edit form and its delete button deletes the row, as the grid's Edit and Delete do; the server's edit button (processOnServerButtonEdit) posts to it.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'gridEditButton') s.StartEditRow(e.visibleIndex);
            else if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
            else e.processOnServer = true;
        }
    </script>
</asp:Content>
