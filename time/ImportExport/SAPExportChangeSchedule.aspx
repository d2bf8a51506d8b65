<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.SAPExportChangeSchedule" %>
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
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="RhEmployeeNumber" Name="RhEmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="StartDate" Name="StartDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
</asp:Content>
