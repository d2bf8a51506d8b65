<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="DepartmentList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxTreeList ID="ASPxTreeList1" runat="server" OnProcessDragNode="ASPxTreeList1_ProcessDragNode" OnHtmlRowPrepared="tlData_HtmlRowPrepared" OnNodeUpdating="ASPxTreeList_NodeUpdating" OnNodeDeleting="ASPxTreeList_NodeDeleting" KeyFieldName="IdDepartment" ParentFieldName="IdFather">
        <Columns>
            <dx:TreeListDataColumn FieldName="Abbreviation" Name="Abbreviation" />
            <dx:TreeListDataColumn FieldName="Code" Name="Code" />
            <dx:TreeListDataColumn FieldName="Css" Name="Css" />
            <dx:TreeListDataColumn FieldName="Description" Name="Description" />
            <dx:TreeListDataColumn FieldName="FatherDescription" Name="FatherDescription" />
            <dx:TreeListDataColumn FieldName="Name" Name="Name" />
            <dx:TreeListDataColumn FieldName="Status" Name="Status" />
            <dx:TreeListDataColumn FieldName="UpdateDate" Name="UpdateDate" />
        </Columns>
    </dx:ASPxTreeList>
</asp:Content>
