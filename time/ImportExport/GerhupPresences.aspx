<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.GerhupPresences" %>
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
    <dx:ASPxCheckBox ID="ASPxCheckBoxDiscount" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="professionalSituation" Name="professionalSituation" />
            <dx:GridViewDataTextColumn FieldName="beginDate" Name="beginDate" />
            <dx:GridViewDataTextColumn FieldName="endDate" Name="endDate" />
            <dx:GridViewDataTextColumn FieldName="code" Name="code" />
            <dx:GridViewDataTextColumn FieldName="hours" Name="hours" />
            <dx:GridViewDataTextColumn FieldName="beginTime" Name="beginTime" />
            <dx:GridViewDataTextColumn FieldName="endTime" Name="endTime" />
            <dx:GridViewDataTextColumn FieldName="compensation" Name="compensation" />
            <dx:GridViewDataTextColumn FieldName="fundament" Name="fundament" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="comments" Name="comments" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
</asp:Content>
