<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AccessMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdMoviments">
        <Columns>
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataComboBoxColumn FieldName="IdUser" Name="IdUser" PropertiesComboBox-ValueField="IdUsers" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataComboBoxColumn FieldName="MovimentType" Name="MovimentType" PropertiesComboBox-ValueField="IdMovimentsType" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataComboBoxColumn FieldName="IdMovimentsDirection" Name="IdMovimentsDirection" PropertiesComboBox-ValueField="IdMovimentsDirection" PropertiesComboBox-TextField="NameMovimentsDirection" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="Justification" Name="Justification" />
            <dx:GridViewDataTextColumn FieldName="WorkCode" Name="WorkCode" />
            <dx:GridViewDataCheckColumn FieldName="IsTelework" Name="IsTelework" />
            <dx:GridViewDataTextColumn FieldName="Coordinates" Name="Coordinates" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="IdMoviments" Name="IdMoviments" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedBySuperior" Name="ApprovedBySuperior" />
            <dx:GridViewDataCheckColumn FieldName="Ignored" Name="Ignored" />
            <dx:GridViewDataCheckColumn FieldName="AlreadyApproved" Name="AlreadyApproved" />
            <dx:GridViewDataCheckColumn FieldName="AlreadyApprovedByLower" Name="AlreadyApprovedByLower" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="WhoApproved" Name="WhoApproved" />
            <dx:GridViewDataTextColumn FieldName="Zone" Name="Zone" />
            <dx:GridViewDataTextColumn FieldName="MovementTypeDisplay" Name="MovementTypeDisplay" />
            <dx:GridViewDataTextColumn FieldName="MovementDirectionDisplay" Name="MovementDirectionDisplay" />
            <dx:GridViewDataTextColumn FieldName="DeviceDisplay" Name="DeviceDisplay" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
</asp:Content>
