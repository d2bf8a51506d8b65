<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="WarningDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <uc:Loading ID="Loading1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAddNewWarning_Click" />
    <dx:ASPxLabel ID="ASPxLabel6" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxTitle" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditDatePublish" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendEmail" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxMemo ID="ASPxMemo1" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="IdWarningsDocuments">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerDownloadButton" Text="Download" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdWarningsDocuments" Name="IdWarningsDocuments" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="DocumentName" Name="DocumentName" />
            <dx:GridViewDataCheckColumn FieldName="IsDeleted" Name="IsDeleted" />
            <dx:GridViewDataCheckColumn FieldName="IsEdited" Name="IsEdited" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonAddNewWarning" runat="server" OnClick="ButtonAddNewWarning_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxUploadControl ID="ASPxUploadDocument" runat="server" OnFileUploadComplete="ASPxUploadDocument_FileUploadComplete" />
    <script type="text/javascript">
        // A document's download button (processOnServerDownloadButton) answers the file's address (cpOpenWindowUrl), opened in a new window.
        function OnEndCallback(s, e) {
            if (s.cpOpenWindowUrl) window.open(s.cpOpenWindowUrl);
        }
        // A document's delete button deletes the row, as the grid's Delete does; its download button (processOnServerDownloadButton) posts to the server.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
            else e.processOnServer = true;
        }
    </script>
</asp:Content>
