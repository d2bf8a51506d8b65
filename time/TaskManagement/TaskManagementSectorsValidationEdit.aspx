<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagementSectorsValidationEdit" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="gridExceptionList" runat="server" OnHtmlRowCreated="gridExceptionList_HtmlRowCreated" OnRowUpdating="gridExceptionList_RowUpdating" KeyFieldName="idTaskManagementEmployeesOrMachinesMovements">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="idTaskManagementEmployeesOrMachinesMovements" Name="idTaskManagementEmployeesOrMachinesMovements" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="startTime" Name="startTime" />
            <dx:GridViewDataTextColumn FieldName="endTime" Name="endTime" />
            <dx:GridViewDataTextColumn FieldName="extraHoursTime" Name="extraHoursTime" />
            <dx:GridViewDataTextColumn FieldName="breakHoursTime" Name="breakHoursTime" />
            <dx:GridViewDataTextColumn FieldName="driveHoursTime" Name="driveHoursTime" />
            <dx:GridViewDataTextColumn FieldName="observations" Name="observations" />
            <dx:GridViewDataTextColumn FieldName="approved" Name="approved" />
            <dx:GridViewDataTextColumn Name="T3"><DataItemTemplate><asp:ImageButton ID="ImageButtonDelete" runat="server" OnCommand="ImageButtonDelete_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowApproved" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowApproved_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowAll" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowAll_CheckedChanged" />
    <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit_DateChanged" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit_DateChanged" />
</asp:Content>
