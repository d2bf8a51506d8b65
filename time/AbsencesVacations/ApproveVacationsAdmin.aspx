<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ApproveVacationsAdmin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" KeyFieldName="IdVacations">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdVacations" Name="IdVacations" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="DateOfProccess" Name="DateOfProccess" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="NumberDays" Name="NumberDays" />
            <dx:GridViewDataTextColumn FieldName="Observations" Name="Observations" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedBySuperior" Name="ApprovedBySuperior" />
            <dx:GridViewDataCheckColumn FieldName="IsFullyApproved" Name="IsFullyApproved" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="WhoApproved" Name="WhoApproved" />
            <dx:GridViewDataTextColumn FieldName="VacationTypeName" Name="VacationTypeName" />
            <dx:GridViewDataTextColumn FieldName="AlterarEstado" Name="AlterarEstado"><DataItemTemplate><dx:ASPxButton ID="ASPxButtonApprove" runat="server" OnCommand="ButtonAprovar_Command" CommandArgument='<%# Container.KeyValue %>' /><dx:ASPxButton ID="ASPxButtonRefuse" runat="server" OnCommand="ButtonRecusar_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
</asp:Content>
