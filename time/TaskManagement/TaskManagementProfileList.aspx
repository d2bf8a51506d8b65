<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_TaskManagementProfileList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="IdTaskManagementProfile">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdTaskManagementProfile" Name="IdTaskManagementProfile" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="AddedHour" Name="AddedHour" />
            <dx:GridViewDataTextColumn FieldName="AddedUser" Name="AddedUser" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="taskProfileDescription" Name="taskProfileDescription" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
</asp:Content>
