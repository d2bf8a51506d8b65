<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Schedules_ShowExceptions" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="gridExceptionList" runat="server">
        <Columns>
            <dx:GridViewDataDateColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="dep" Name="dep" />
            <dx:GridViewDataTextColumn FieldName="nameException" Name="nameException" />
            <dx:GridViewDataTextColumn FieldName="comments" Name="comments" />
            <dx:GridViewDataTextColumn Name="T1"><DataItemTemplate><asp:ImageButton ID="ImageButtonEditPanel" runat="server" OnCommand="ImageButtonEditPanel_Command" CommandArgument='<%# Eval("date") + ";" + Eval("idEmployee") + ";" + Eval("idException") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The edit panel the code-behind opens (showPanel) on the row's date and employee: the day's movements.
        function showPanel() { window.open('PanelEditMoviments.aspx', 'PanelEditMoviments'); }
    </script>
</asp:Content>
