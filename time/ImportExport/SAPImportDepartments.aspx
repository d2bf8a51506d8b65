<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.SAPImportDepartments" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:FileUpload ID="FileUploadDocument" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonUploadDocument" runat="server" OnClick="UploadFile" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxLabel ID="Label1" runat="server" />
    <script type="text/javascript">
        // The file box's onchange: choosing a file uploads it as the upload button does.
        function UploadFile(fileUpload) { document.getElementById('<%= ButtonUploadDocument.ClientID %>').click(); }
    </script>
</asp:Content>
