<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.uManWSImportEmployees" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="companyToken" Name="companyToken" />
            <dx:GridViewDataTextColumn FieldName="employeeId" Name="employeeId" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataDateColumn FieldName="admissionDate" Name="admissionDate" />
            <dx:GridViewDataDateColumn FieldName="resignationDate" Name="resignationDate" />
            <dx:GridViewDataTextColumn FieldName="resignationTypeId" Name="resignationTypeId" />
            <dx:GridViewDataTextColumn FieldName="resignationTypeDescription" Name="resignationTypeDescription" />
            <dx:GridViewDataTextColumn FieldName="establishmentId" Name="establishmentId" />
            <dx:GridViewDataTextColumn FieldName="establishmentDescription" Name="establishmentDescription" />
            <dx:GridViewDataTextColumn FieldName="costCenterId" Name="costCenterId" />
            <dx:GridViewDataTextColumn FieldName="costCenterDescription" Name="costCenterDescription" />
            <dx:GridViewDataTextColumn FieldName="subDivisionId" Name="subDivisionId" />
            <dx:GridViewDataTextColumn FieldName="subDivisionDescription" Name="subDivisionDescription" />
            <dx:GridViewDataTextColumn FieldName="departmentId" Name="departmentId" />
            <dx:GridViewDataTextColumn FieldName="departmentDescription" Name="departmentDescription" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxButton ID="ButtonCreate" runat="server" OnClick="ButtonCreate_Click" />
    <dx:ASPxTextBox ID="ASPxTextBoxLogin" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPassword" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxWS" runat="server" />
</asp:Content>
