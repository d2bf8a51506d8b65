<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.IntegrationScalesExcel" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxButton ID="ASPxButtonExportTemplate" runat="server" OnClick="ASPxButtonExportTemplate_Click" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" ValueField="Year" TextField="Name" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="1" Name="1" />
            <dx:GridViewDataTextColumn FieldName="2" Name="2" />
            <dx:GridViewDataTextColumn FieldName="3" Name="3" />
            <dx:GridViewDataTextColumn FieldName="4" Name="4" />
            <dx:GridViewDataTextColumn FieldName="5" Name="5" />
            <dx:GridViewDataTextColumn FieldName="6" Name="6" />
            <dx:GridViewDataTextColumn FieldName="7" Name="7" />
            <dx:GridViewDataTextColumn FieldName="8" Name="8" />
            <dx:GridViewDataTextColumn FieldName="9" Name="9" />
            <dx:GridViewDataTextColumn FieldName="10" Name="10" />
            <dx:GridViewDataTextColumn FieldName="11" Name="11" />
            <dx:GridViewDataTextColumn FieldName="12" Name="12" />
            <dx:GridViewDataTextColumn FieldName="13" Name="13" />
            <dx:GridViewDataTextColumn FieldName="14" Name="14" />
            <dx:GridViewDataTextColumn FieldName="15" Name="15" />
            <dx:GridViewDataTextColumn FieldName="16" Name="16" />
            <dx:GridViewDataTextColumn FieldName="17" Name="17" />
            <dx:GridViewDataTextColumn FieldName="18" Name="18" />
            <dx:GridViewDataTextColumn FieldName="19" Name="19" />
            <dx:GridViewDataTextColumn FieldName="20" Name="20" />
            <dx:GridViewDataTextColumn FieldName="21" Name="21" />
            <dx:GridViewDataTextColumn FieldName="22" Name="22" />
            <dx:GridViewDataTextColumn FieldName="23" Name="23" />
            <dx:GridViewDataTextColumn FieldName="24" Name="24" />
            <dx:GridViewDataTextColumn FieldName="25" Name="25" />
            <dx:GridViewDataTextColumn FieldName="26" Name="26" />
            <dx:GridViewDataTextColumn FieldName="27" Name="27" />
            <dx:GridViewDataTextColumn FieldName="28" Name="28" />
            <dx:GridViewDataTextColumn FieldName="29" Name="29" />
            <dx:GridViewDataTextColumn FieldName="30" Name="30" />
            <dx:GridViewDataTextColumn FieldName="31" Name="31" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
