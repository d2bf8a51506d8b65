<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.IntegrationExcelLC" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAddEmployee" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxUpdateEmployees" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="id" Name="id" Visible="false" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
