<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.EticadataApiImportEmployees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxLabel ID="ASPxLabelURLLogin" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxURLLogin" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelURLOpen" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxURLOpen" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelURLEmployees" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxURLEmployees" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelLogin" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPassword" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelServer" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxServer" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelSystem" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSystem" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCompanyCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCompanyCode" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelExerciseCode" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxExerciseCode" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="address" Name="address" />
            <dx:GridViewDataTextColumn FieldName="postalCode" Name="postalCode" />
            <dx:GridViewDataTextColumn FieldName="city" Name="city" />
            <dx:GridViewDataTextColumn FieldName="phone" Name="phone" />
            <dx:GridViewDataTextColumn FieldName="cellphone" Name="cellphone" />
            <dx:GridViewDataTextColumn FieldName="email" Name="email" />
            <dx:GridViewDataTextColumn FieldName="enable" Name="enable" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
</asp:Content>
