<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ExpenseList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" OnRowUpdating="ASPxGridView1_RowUpdating" OnStartRowEditing="ASPxGridView1_StartRowEditing" OnHtmlDataCellPrepared="ASPxGridView1_HtmlDataCellPrepared" KeyFieldName="IdExpenses">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" />
            <dx:GridViewDataTextColumn FieldName="IdExpenses" Name="IdExpenses" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="EmployeeName" Name="EmployeeName" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="EmployeeNumber" Name="EmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="RequestedValue" Name="RequestedValue" />
            <dx:GridViewDataTextColumn FieldName="ApprovedValue" Name="ApprovedValue" />
            <dx:GridViewDataTextColumn FieldName="ApprovalLevel" Name="ApprovalLevel" />
            <dx:GridViewDataTextColumn FieldName="ExpenseType" Name="ExpenseType" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataTextColumn FieldName="Status" Name="Status" />
            <dx:GridViewDataTextColumn FieldName="Approvals" Name="Approvals" />
            <dx:GridViewDataCheckColumn FieldName="Paid" Name="Paid" />
            <dx:GridViewDataDateColumn FieldName="ExpectedPaymentDate" Name="ExpectedPaymentDate" />
            <dx:GridViewDataDateColumn FieldName="RequestDate" Name="RequestDate" />
            <dx:GridViewDataTextColumn FieldName="BgColour" Name="BgColour" />
            <dx:GridViewDataTextColumn FieldName="ImgSrc" Name="ImgSrc" />
            <dx:GridViewDataTextColumn Name="T16"><DataItemTemplate><asp:Image ID="ImageNotApproved" runat="server" /><asp:Image ID="ImageApproved" runat="server" /><asp:Image ID="ImagePending" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="ApproveReject" Name="ApproveReject"><DataItemTemplate><asp:ImageButton ID="ButtonAprovar" runat="server" OnCommand="ButtonAprovar_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ButtonRecusar" runat="server" OnCommand="ButtonRecusar_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T18"><DataItemTemplate><asp:ImageButton ID="ImageButtonEdit" runat="server" OnCommand="ImageButtonEdit_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
