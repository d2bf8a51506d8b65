<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.Minimal" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ASPxButton1" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="id">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Efectv" Name="Efectv" />
            <dx:GridViewDataTextColumn FieldName="rhEmployeeNumber" Name="rhEmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="Nome" Name="Nome" />
            <dx:GridViewDataTextColumn FieldName="DataAdmissao" Name="DataAdmissao" />
            <dx:GridViewDataTextColumn FieldName="TipoHor" Name="TipoHor" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButton9" runat="server" OnClick="ASPxButton9_Click" />
</asp:Content>
