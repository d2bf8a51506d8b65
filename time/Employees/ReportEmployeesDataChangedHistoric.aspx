<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportEmployeesDataChangedHistoric" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdEmployeesDataChanged">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdEmployeesDataChanged" Name="IdEmployeesDataChanged" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Department" Name="Department" />
            <dx:GridViewDataTextColumn FieldName="NameField" Name="NameField" />
            <dx:GridViewDataTextColumn FieldName="Value" Name="Value" />
            <dx:GridViewDataTextColumn FieldName="OldValue" Name="OldValue" />
            <dx:GridViewDataTextColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="UserName" Name="UserName" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
</asp:Content>
