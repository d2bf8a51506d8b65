<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track.Portal.TaskManagementMovementsValidation" %>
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
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="idWorkResume" Name="idWorkResume" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="idEmployees" Name="idEmployees" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="department" Name="department" />
            <dx:GridViewDataTextColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="mov1" Name="mov1" />
            <dx:GridViewDataTextColumn FieldName="mov2" Name="mov2" />
            <dx:GridViewDataTextColumn FieldName="mov3" Name="mov3" />
            <dx:GridViewDataTextColumn FieldName="mov4" Name="mov4" />
            <dx:GridViewDataTextColumn FieldName="mov5" Name="mov5" />
            <dx:GridViewDataTextColumn FieldName="mov6" Name="mov6" />
            <dx:GridViewDataTextColumn FieldName="mov7" Name="mov7" />
            <dx:GridViewDataTextColumn FieldName="mov8" Name="mov8" />
            <dx:GridViewDataTextColumn FieldName="mov9" Name="mov9" />
            <dx:GridViewDataTextColumn FieldName="mov10" Name="mov10" />
            <dx:GridViewDataTextColumn FieldName="tasks" Name="tasks" />
            <dx:GridViewDataTextColumn FieldName="total" Name="total" />
            <dx:GridViewDataTextColumn FieldName="validatedForExport" Name="validatedForExport" />
            <dx:GridViewDataTextColumn FieldName="Validate" Name="Validate"><DataItemTemplate><asp:ImageButton ID="ButtonAprovar" runat="server" OnCommand="ButtonAprovar_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ButtonRecusar" runat="server" OnCommand="ButtonRecusar_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
</asp:Content>
