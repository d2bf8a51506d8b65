<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="CanteenPlatesTypeList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxTreeList ID="ASPxTreeList1" runat="server" OnProcessDragNode="ASPxTreeList1_ProcessDragNode" OnHtmlRowPrepared="tlData_HtmlRowPrepared" OnNodeUpdating="ASPxTreeList_NodeUpdating" OnNodeDeleting="ASPxTreeList_NodeDeleting" KeyFieldName="id">
        <Columns>
            <dx:TreeListDataColumn FieldName="name" Name="name" />
            <dx:TreeListDataColumn FieldName="idFather" Name="idFather" />
        </Columns>
    </dx:ASPxTreeList>
</asp:Content>
