<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.uManWSExportMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="TerminalId" Name="TerminalId" />
            <dx:GridViewDataDateColumn FieldName="Timestamp" Name="Timestamp" />
            <dx:GridViewDataTextColumn FieldName="EmployeeCompany" Name="EmployeeCompany" />
            <dx:GridViewDataTextColumn FieldName="EmployeeId" Name="EmployeeId" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxWS" runat="server" />
</asp:Content>
