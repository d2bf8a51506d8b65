<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.SAPImportEmployeesDepartments" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <asp:Button ID="ButtonUploadDocument" runat="server" OnClick="UploadFile" />
    <asp:FileUpload ID="FileUploadDocument" runat="server" />
    <asp:Label ID="Label1" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
        </Columns>
    </dx:ASPxGridView>
    <script type="text/javascript">
        // The file box's onchange: choosing a file uploads it as the upload button does.
        function UploadFile(fileUpload) { document.getElementById('<%= ButtonUploadDocument.ClientID %>').click(); }
    </script>
</asp:Content>
