<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.SendysExport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel5" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="HorasFaltas" Name="HorasFaltas" />
            <dx:GridViewDataTextColumn FieldName="Funcionario" Name="Funcionario" />
            <dx:GridViewDataTextColumn FieldName="Data" Name="Data" />
            <dx:GridViewDataTextColumn FieldName="Codigo" Name="Codigo" />
            <dx:GridViewDataTextColumn FieldName="Duracao" Name="Duracao" />
            <dx:GridViewDataTextColumn FieldName="Horas" Name="Horas" />
            <dx:GridViewDataTextColumn FieldName="Subs.Alimentacao" Name="Subs.Alimentacao" />
            <dx:GridViewDataTextColumn FieldName="Subs.Turno" Name="Subs.Turno" />
            <dx:GridViewDataTextColumn FieldName="ExcluiEstatisticas" Name="ExcluiEstatisticas" />
            <dx:GridViewDataTextColumn FieldName="ExcluiProcessamento" Name="ExcluiProcessamento" />
            <dx:GridViewDataTextColumn FieldName="Departamento" Name="Departamento" />
            <dx:GridViewDataTextColumn FieldName="SubDepartamento" Name="SubDepartamento" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
</asp:Content>
