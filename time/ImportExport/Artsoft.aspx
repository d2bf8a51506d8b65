<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.Artsoft" %>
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
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList1" runat="server"><Items><dx:ListEditItem Text="0" Value="0" Selected="true" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="NrEmpr" Name="NrEmpr" />
            <dx:GridViewDataTextColumn FieldName="DataEf" Name="DataEf" />
            <dx:GridViewDataTextColumn FieldName="DataVal" Name="DataVal" />
            <dx:GridViewDataTextColumn FieldName="Evento" Name="Evento" />
            <dx:GridViewDataTextColumn FieldName="HrMinIni" Name="HrMinIni" />
            <dx:GridViewDataTextColumn FieldName="TipoUnid" Name="TipoUnid" />
            <dx:GridViewDataTextColumn FieldName="NrUni" Name="NrUni" />
            <dx:GridViewDataTextColumn FieldName="Valor" Name="Valor" />
            <dx:GridViewDataTextColumn FieldName="LocTrab" Name="LocTrab" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
</asp:Content>
