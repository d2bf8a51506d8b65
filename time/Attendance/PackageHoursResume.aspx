<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="PackageHoursResume" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStart" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEnd" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnCustomButtonInitialize="ASPxGridView1_CustomButtonInitialize" OnRowDeleting="ASPxGridView1_RowDeleting" OnCustomCallback="ASPxGridView1_CustomCallback" KeyFieldName="IdHoursPackageResume">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="approveButton" Text="Approve" />
                    <dx:GridViewCommandColumnCustomButton ID="disapproveButton" Text="Unapprove" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="IdHoursPackageResume" Name="IdHoursPackageResume" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="TotalFormatted" Name="TotalFormatted" />
            <dx:GridViewDataTextColumn FieldName="TotalManualFormatted" Name="TotalManualFormatted" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <script type="text/javascript">
        // A row's approve button approves it through the grid's callback ("approve:" and the row's key); its unapprove button is the grid's Delete, which the page takes as unapproving.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'approveButton') s.PerformCallback('approve:' + s.GetRowKey(e.visibleIndex));
            if (e.buttonID == 'disapproveButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
