<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.IntegrationTOConlineExport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonHideConsult" runat="server" OnClick="ASPxButtonHideConsult_Click" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ASPxButtonExport" runat="server" OnClick="ASPxButtonExport_Click" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel5" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxLabel ID="ASPxLabelFile" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxFile" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList1" runat="server"><Items><dx:ListEditItem Text="All" Value="0" Selected="true" /><dx:ListEditItem Text="Extra hours" Value="1" /><dx:ListEditItem Text="Absences" Value="2" /><dx:ListEditItem Text="Vacations" Value="3" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxCheckBox ID="ASPxCheckBoxVacationsOnDays" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="code" Name="code" />
            <dx:GridViewDataTextColumn FieldName="value" Name="value" />
            <dx:GridViewDataTextColumn FieldName="unit" Name="unit" />
            <dx:GridViewDataTextColumn FieldName="year" Name="year" />
            <dx:GridViewDataTextColumn FieldName="month" Name="month" />
            <dx:GridViewDataTextColumn FieldName="yearRef" Name="yearRef" />
            <dx:GridViewDataTextColumn FieldName="monthRef" Name="monthRef" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
