<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="WorkFlow_AprovVac" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" OnClick="ASPxButtonRecalc_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxYear_SelectedIndexChanged" ValueField="Year" TextField="Name" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="TotalVacationDays" Name="TotalVacationDays" />
            <dx:GridViewDataTextColumn FieldName="ApprovedVacationDays" Name="ApprovedVacationDays" />
            <dx:GridViewDataTextColumn FieldName="PendingVacationDays" Name="PendingVacationDays" />
            <dx:GridViewDataCheckColumn FieldName="IsFullyApproved" Name="IsFullyApproved" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn Name="T9"><DataItemTemplate><dx:ASPxButton ID="ASPxButtonApp" runat="server" /><dx:ASPxButton ID="ASPxButtonNotApp" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T10"><DataItemTemplate><dx:ASPxButton ID="ButtonApprove" runat="server" OnCommand="ButtonApprove_Command" CommandArgument='<%# Container.KeyValue %>' /><dx:ASPxButton ID="ButtonReject" runat="server" OnCommand="ButtonReject_Command" CommandArgument='<%# Container.KeyValue %>' /><dx:ASPxButton ID="ButtonDetails" runat="server" OnCommand="ButtonDetails_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
