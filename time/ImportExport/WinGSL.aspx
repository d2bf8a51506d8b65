<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.WinGSL" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="idColumn" Name="idColumn" />
            <dx:GridViewDataTextColumn FieldName="regType" Name="regType" />
            <dx:GridViewDataTextColumn FieldName="ref" Name="ref" />
            <dx:GridViewDataTextColumn FieldName="numFunc" Name="numFunc" />
            <dx:GridViewDataTextColumn FieldName="year" Name="year" />
            <dx:GridViewDataTextColumn FieldName="month" Name="month" />
            <dx:GridViewDataTextColumn FieldName="nHoras" Name="nHoras" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel5" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
</asp:Content>
