<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.TalentiaApiExportMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="idMovimentsEntry" Name="idMovimentsEntry" />
            <dx:GridViewDataTextColumn FieldName="idMovimentsExit" Name="idMovimentsExit" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="department" Name="department" />
            <dx:GridViewDataTextColumn FieldName="entry" Name="entry" />
            <dx:GridViewDataTextColumn FieldName="exit" Name="exit" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxWS" runat="server" />
</asp:Content>
