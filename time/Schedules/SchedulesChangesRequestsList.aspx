<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="SchedulesChangesRequestsList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel000" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server"><Items><dx:ListEditItem Text="Pendente" Value="0" Selected="true" /><dx:ListEditItem Text="Aprovado" Value="1" /><dx:ListEditItem Text="Recusado" Value="2" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="deleteColumn" Name="deleteColumn" />
            <dx:GridViewDataDateColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="nameEmployeeRequest" Name="nameEmployeeRequest" />
            <dx:GridViewDataTextColumn FieldName="nameEmployeeTarget1" Name="nameEmployeeTarget1" />
            <dx:GridViewDataTextColumn FieldName="scheduleEmployee1" Name="scheduleEmployee1" />
            <dx:GridViewDataTextColumn FieldName="nameEmployeeTarget2" Name="nameEmployeeTarget2" />
            <dx:GridViewDataTextColumn FieldName="scheduleEmployee2" Name="scheduleEmployee2" />
            <dx:GridViewDataTextColumn Name="T1"><DataItemTemplate><asp:Image ID="ImageNotApproved" runat="server" /><asp:Image ID="ImageApproved" runat="server" /><asp:Image ID="ImagePending" runat="server" /><asp:Image ID="ImageNotApprovedSuperior" runat="server" /><asp:Image ID="ImageApprovedSuperior" runat="server" /><asp:Image ID="ImagePendingSuperior" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="aceitar" Name="aceitar"><DataItemTemplate><asp:ImageButton ID="ButtonAprovar" runat="server" OnCommand="ButtonAprovar_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ButtonRecusar" runat="server" OnCommand="ButtonRecusar_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ImageButtonDisapprove" runat="server" OnCommand="ImageButtonDisapprove_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="aprovar" Name="aprovar"><DataItemTemplate><asp:ImageButton ID="ButtonAprovarSuperior" runat="server" OnCommand="ButtonAprovarSuperior_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ButtonRecusarSuperior" runat="server" OnCommand="ButtonRecusarSuperior_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ImageButtonDisapproveSuperior" runat="server" OnCommand="ImageButtonDisapproveSuperior_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T4"><DataItemTemplate><dx:ASPxButton ID="ButtonDelete" runat="server" OnCommand="ButtonDelete_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
