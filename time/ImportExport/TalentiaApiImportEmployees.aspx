<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.TalentiaApiImportEmployees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="gender" Name="Gender" />
            <dx:GridViewDataDateColumn FieldName="birthdate" Name="Birthdate" />
            <dx:GridViewDataDateColumn FieldName="admissionDate" Name="AdmissionDate" />
            <dx:GridViewDataDateColumn FieldName="lastDate" Name="LastDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
    <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxWS" runat="server" />
</asp:Content>
