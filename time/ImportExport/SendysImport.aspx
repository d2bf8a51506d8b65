<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.SendysImport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="CodFirma" Name="CodFirma" />
            <dx:GridViewDataTextColumn FieldName="AnoFirma" Name="AnoFirma" />
            <dx:GridViewDataTextColumn FieldName="NumEmp" Name="NumEmp" />
            <dx:GridViewDataTextColumn FieldName="NomeEmp" Name="NomeEmp" />
            <dx:GridViewDataTextColumn FieldName="Dep" Name="Dep" />
            <dx:GridViewDataTextColumn FieldName="SubDep" Name="SubDep" />
            <dx:GridViewDataTextColumn FieldName="DataAdmissao" Name="DataAdmissao" />
            <dx:GridViewDataTextColumn FieldName="DataDemissao" Name="DataDemissao" />
            <dx:GridViewDataTextColumn FieldName="CodSituacaoEmp" Name="CodSituacaoEmp" />
            <dx:GridViewDataTextColumn FieldName="UltimaAlteracao" Name="UltimaAlteracao" />
            <dx:GridViewDataTextColumn FieldName="LoginUltimaAlteracao" Name="LoginUltimaAlteracao" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
