<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.SAPImportScales" %>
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
            <dx:GridViewDataTextColumn FieldName="code" Name="code" />
            <dx:GridViewDataTextColumn FieldName="seq" Name="seq" />
            <dx:GridViewDataTextColumn FieldName="seg" Name="seg" />
            <dx:GridViewDataTextColumn FieldName="ter" Name="ter" />
            <dx:GridViewDataTextColumn FieldName="qua" Name="qua" />
            <dx:GridViewDataTextColumn FieldName="qui" Name="qui" />
            <dx:GridViewDataTextColumn FieldName="sex" Name="sex" />
            <dx:GridViewDataTextColumn FieldName="sab" Name="sab" />
            <dx:GridViewDataTextColumn FieldName="dom" Name="dom" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
        </Columns>
    </dx:ASPxGridView>
    <script type="text/javascript">
        // The file box's onchange: choosing a file uploads it as the upload button does.
        function UploadFile(fileUpload) { document.getElementById('<%= ButtonUploadDocument.ClientID %>').click(); }
    </script>
</asp:Content>
