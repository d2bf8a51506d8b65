<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="time.track_portal.EmployeesDataAssignment.PanelEmployeesTypeExtraHours" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxGridView ID="ASPxGridViewEmployeesTypeExtraHours" runat="server" OnRowUpdating="ASPxGridViewEmployeesTypeExtraHours_RowUpdating" KeyFieldName="IdTypeExtraHours">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" />
            <dx:GridViewDataTextColumn FieldName="IdTypeExtraHours" Name="IdTypeExtraHours" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataDateColumn FieldName="EndTime" Name="EndTime" />
            <dx:GridViewDataTextColumn FieldName="Factor" Name="Factor" />
            <dx:GridViewDataCheckColumn FieldName="IsByPeriod" Name="IsByPeriod" />
            <dx:GridViewDataTextColumn FieldName="NumberHours" Name="NumberHours" />
            <dx:GridViewDataDateColumn FieldName="StartTime" Name="StartTime" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxCheckBox ID="ASPxCheckBoxDifferentTypeExtraHours" runat="server" />
</asp:Content>
