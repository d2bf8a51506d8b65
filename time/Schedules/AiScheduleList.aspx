<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AiScheduleList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" OnInitNewRow="ASPxGridView1_InitNewRow" KeyFieldName="Id">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataComboBoxColumn FieldName="IdSchedule" Name="IdSchedule" PropertiesComboBox-ValueField="IdSchedules" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataCheckColumn FieldName="IsManual" Name="IsManual" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
</asp:Content>
