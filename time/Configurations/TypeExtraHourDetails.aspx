<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TypeExtraHourDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ASPxButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelCountry" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxCountry" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxCountry_ValueChanged" ValueField="IdCountry" TextField="Name" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowValidating="ASPxGridView1_RowValidating" OnRowInserting="ASPxGridView1_RowInserting" OnInitNewRow="ASPxGridView1_InitNewRow" OnCustomButtonInitialize="ASPxGridView1_CustomButtonInitialize" OnCellEditorInitialize="ASPxGridView1_CellEditorInitialize" KeyFieldName="IdTypeExtraHours">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdTypeExtraHours" Name="IdTypeExtraHours" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataDateColumn FieldName="EndTime" Name="EndTime" />
            <dx:GridViewDataSpinEditColumn FieldName="Factor" Name="Factor" />
            <dx:GridViewDataCheckColumn FieldName="IsByPeriod" Name="IsByPeriod" />
            <dx:GridViewDataSpinEditColumn FieldName="NumberHours" Name="NumberHours" />
            <dx:GridViewDataDateColumn FieldName="StartTime" Name="StartTime" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
    <script type="text/javascript">
        // A row's edit button opens its edit form and its delete button deletes it, as the grid's Edit and Delete do.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'gridEditButton') s.StartEditRow(e.visibleIndex);
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
