<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.FreSoft" %>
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
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList1" runat="server"><Items><dx:ListEditItem Text="0" Value="0" Selected="true" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /><dx:ListEditItem Text="3" Value="3" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="id" Name="id" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="month" Name="month" />
            <dx:GridViewDataTextColumn FieldName="monthRef" Name="monthRef" />
            <dx:GridViewDataTextColumn FieldName="code" Name="code" />
            <dx:GridViewDataTextColumn FieldName="quantity" Name="quantity" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
</asp:Content>
