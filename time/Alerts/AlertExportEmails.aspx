<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AlertExportEmails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataDateColumn FieldName="DateSend" Name="DateSend" />
            <dx:GridViewDataTextColumn FieldName="EmailsToSend" Name="EmailsToSend" />
            <dx:GridViewDataTextColumn FieldName="SubjecToSend" Name="SubjecToSend" />
            <dx:GridViewDataTextColumn FieldName="BodyToSend" Name="BodyToSend" />
            <dx:GridViewDataTextColumn FieldName="AttachPath" Name="AttachPath" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
</asp:Content>
