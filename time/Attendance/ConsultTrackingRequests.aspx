<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ConsultTrackingRequests" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSearchByOccurenceDate" runat="server" OnCheckedChanged="ASPxCheckBoxFilter_CheckedChanged" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdTrackingRequests" Name="IdTrackingRequests" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="TypeOfTrackingCode" Name="TypeOfTrackingCode" />
            <dx:GridViewDataTextColumn FieldName="TypeOfTrackingText" Name="TypeOfTrackingText" />
            <dx:GridViewDataDateColumn FieldName="DateRequest" Name="DateRequest" />
            <dx:GridViewDataTextColumn FieldName="ApprovedRejected" Name="ApprovedRejected" />
            <dx:GridViewDataTextColumn FieldName="IdEmployeesApprovedRejectedRaw" Name="IdEmployeesApprovedRejectedRaw" />
            <dx:GridViewDataDateColumn FieldName="DateApprovedRejected" Name="DateApprovedRejected" />
            <dx:GridViewDataTextColumn FieldName="Deleted" Name="Deleted" />
            <dx:GridViewDataTextColumn FieldName="IdEmployeesDeletedRaw" Name="IdEmployeesDeletedRaw" />
            <dx:GridViewDataDateColumn FieldName="DateDeleted" Name="DateDeleted" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="NumberEmployeesWhoMadeTheRequest" Name="NumberEmployeesWhoMadeTheRequest" />
            <dx:GridViewDataTextColumn FieldName="NameEmployeesWhoMadeTheRequest" Name="NameEmployeesWhoMadeTheRequest" />
            <dx:GridViewDataTextColumn FieldName="NameEmployeeApproveDisplay" Name="NameEmployeeApproveDisplay" />
            <dx:GridViewDataTextColumn FieldName="NameEmployeeDeletedDisplay" Name="NameEmployeeDeletedDisplay" />
            <dx:GridViewDataDateColumn FieldName="DateType" Name="DateType" />
            <dx:GridViewDataTextColumn FieldName="Notes" Name="Notes" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
