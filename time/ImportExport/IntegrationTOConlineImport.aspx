<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.IntegrationTOConlineImport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ASPxButtonExportTemplate" runat="server" OnClick="ASPxButtonExportTemplate_Click" />
    <dx:ASPxButton ID="ASPxButtonExportCurrentExcel" runat="server" OnClick="ASPxButtonExportCurrentExcel_Click" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAddEmployee" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxUpdateEmployees" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="QRCode" Name="QRCode" />
            <dx:GridViewDataTextColumn FieldName="Login" Name="Login" />
            <dx:GridViewDataTextColumn FieldName="Password" Name="Password" />
            <dx:GridViewDataTextColumn FieldName="Ficha/Exame de aptidão" Name="Ficha/Exame de aptidão" />
            <dx:GridViewDataTextColumn FieldName="Data da realização Ficha/Exame de aptidão" Name="Data da realização Ficha/Exame de aptidão" />
            <dx:GridViewDataTextColumn FieldName="Data de validade Ficha/Exame de aptidão" Name="Data de validade Ficha/Exame de aptidão" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
