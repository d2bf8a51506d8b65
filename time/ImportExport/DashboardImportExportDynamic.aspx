<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="DashboardImportExportDynamic" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <script type="text/javascript">
        var exportModelGroups = JSON.parse('<%= ExportModelGroupsJsonEncoded %>');
    </script>
</asp:Content>
