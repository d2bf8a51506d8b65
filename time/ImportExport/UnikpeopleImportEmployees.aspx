<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.UnikpeopleImportEmployees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxTextBox ID="ASPxTextBoxBaseUrl" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxAuthCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxEntityCode" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="codigo_entidade" Name="codigo_entidade" />
            <dx:GridViewDataTextColumn FieldName="num_funcionario" Name="num_funcionario" />
            <dx:GridViewDataTextColumn FieldName="nome" Name="nome" />
            <dx:GridViewDataTextColumn FieldName="email" Name="email" />
            <dx:GridViewDataTextColumn FieldName="nif" Name="nif" />
            <dx:GridViewDataTextColumn FieldName="sexo" Name="sexo" />
            <dx:GridViewDataTextColumn FieldName="data_nascimento" Name="data_nascimento" />
            <dx:GridViewDataTextColumn FieldName="tipo_pessoa" Name="tipo_pessoa" />
            <dx:GridViewDataTextColumn FieldName="tipo_contrato" Name="tipo_contrato" />
            <dx:GridViewDataTextColumn FieldName="horas_contrato" Name="horas_contrato" />
            <dx:GridViewDataTextColumn FieldName="data_admissao" Name="data_admissao" />
            <dx:GridViewDataTextColumn FieldName="data_demissao" Name="data_demissao" />
            <dx:GridViewDataCheckColumn FieldName="ativo" Name="ativo" />
            <dx:GridViewDataTextColumn FieldName="departamento" Name="departamento" />
            <dx:GridViewDataTextColumn FieldName="centro_custo" Name="centro_custo" />
            <dx:GridViewDataTextColumn FieldName="categoria" Name="categoria" />
            <dx:GridViewDataTextColumn FieldName="funcao" Name="funcao" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonConsult" runat="server" OnClick="ButtonConsult_Click" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
</asp:Content>
