<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="SchedulesChangesList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" KeyFieldName="IdSchedulesChange">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="Status" Name="Status" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="deleteColumn" Name="deleteColumn" />
            <dx:GridViewDataTextColumn Name="T6"><DataItemTemplate><asp:Image ID="ImageNotApproved" runat="server" /><asp:Image ID="ImageApproved" runat="server" /><asp:Image ID="ImagePending" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="alterarEstado" Name="alterarEstado"><DataItemTemplate><asp:ImageButton ID="ButtonAprovar" runat="server" OnCommand="ButtonAprovar_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ButtonRecusar" runat="server" OnCommand="ButtonRecusar_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ImageButtonDisapprove" runat="server" OnCommand="ImageButtonDisapprove_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T8"><DataItemTemplate><dx:ASPxButton ID="ButtonDelete" runat="server" OnCommand="ButtonDelete_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
</asp:Content>
