<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuxiliaryTables_DocumentsTypeList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="Id">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
    <script type="text/javascript">
        // A row's delete button deletes it, as the grid's own Delete does.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
