<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeesTreatment" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="gridExceptionList" runat="server" OnHtmlRowCreated="gridExceptionList_HtmlRowCreated" OnRowUpdating="gridExceptionList_RowUpdating" KeyFieldName="IdWorkResume">
        <ClientSideEvents EndCallback="OnEndCallback" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" />
            <dx:GridViewDataTextColumn FieldName="IdWorkResume" Name="IdWorkResume" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="MovEntry1" Name="MovEntry1" />
            <dx:GridViewDataTextColumn FieldName="MovExit1" Name="MovExit1" />
            <dx:GridViewDataTextColumn FieldName="MovEntry2" Name="MovEntry2" />
            <dx:GridViewDataTextColumn FieldName="MovExit2" Name="MovExit2" />
            <dx:GridViewDataTextColumn FieldName="MovEntry3" Name="MovEntry3" />
            <dx:GridViewDataTextColumn FieldName="MovExit3" Name="MovExit3" />
            <dx:GridViewDataTextColumn FieldName="MovEntry4" Name="MovEntry4" />
            <dx:GridViewDataTextColumn FieldName="MovExit4" Name="MovExit4" />
            <dx:GridViewDataTextColumn FieldName="MovEntry5" Name="MovEntry5" />
            <dx:GridViewDataTextColumn FieldName="MovExit5" Name="MovExit5" />
            <dx:GridViewDataTextColumn FieldName="ExpectedHours" Name="ExpectedHours" />
            <dx:GridViewDataTextColumn FieldName="EfectiveWorkHours" Name="EfectiveWorkHours" />
            <dx:GridViewDataTextColumn FieldName="FullEfectiveWorkHours" Name="FullEfectiveWorkHours" />
            <dx:GridViewDataCheckColumn FieldName="EfectiveWorkHoursManual" Name="EfectiveWorkHoursManual" />
            <dx:GridViewDataTextColumn FieldName="EfectiveWorkHoursManualValue" Name="EfectiveWorkHoursManualValue" />
            <dx:GridViewDataTextColumn FieldName="LateTime" Name="LateTime" />
            <dx:GridViewDataTextColumn FieldName="ExtraHoursOriginalValue" Name="ExtraHoursOriginalValue" />
            <dx:GridViewDataTextColumn FieldName="ExtraHoursManualValue" Name="ExtraHoursManualValue" />
            <dx:GridViewDataTextColumn FieldName="PackageHoursBalanceDayOriginal" Name="PackageHoursBalanceDayOriginal" />
            <dx:GridViewDataTextColumn FieldName="PackageHoursBalanceDayManual" Name="PackageHoursBalanceDayManual" />
            <dx:GridViewDataTextColumn FieldName="AbsenceInfo" Name="AbsenceInfo" />
            <dx:GridViewDataTextColumn FieldName="Observations" Name="Observations" />
            <dx:GridViewDataTextColumn FieldName="ExtraHoursToDisplay" Name="ExtraHoursToDisplay" />
            <dx:GridViewDataCheckColumn FieldName="SystemAbsencesDeleted" Name="SystemAbsencesDeleted" />
            <dx:GridViewDataCheckColumn FieldName="Closed" Name="Closed" />
            <dx:GridViewDataCheckColumn FieldName="ClosedToEmployees" Name="ClosedToEmployees" />
            <dx:GridViewDataCheckColumn FieldName="ExtraHoursAproved" Name="ExtraHoursAproved" />
            <dx:GridViewDataCheckColumn FieldName="HourPackageApproved" Name="HourPackageApproved" />
            <dx:GridViewDataCheckColumn FieldName="JustificationByEmployee" Name="JustificationByEmployee" />
            <dx:GridViewDataCheckColumn FieldName="HoursPackageEliminated" Name="HoursPackageEliminated" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="CharacterizedExtraHours" Name="CharacterizedExtraHours" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="efectiveHoursOriginal" Name="efectiveHoursOriginal" />
            <dx:GridViewDataTextColumn Name="T38"><DataItemTemplate><asp:LinkButton ID="LinkButtonAbsencesPanel" runat="server" OnClick="LinkButtonAbsencesPanel_Click" Text='<%# textAbsences %>' CommandArgument='<%# Container.KeyValue %>' /><asp:LinkButton ID="LinkButtonVacationsPanel" runat="server" OnClick="LinkButtonVacationsPanel_Click" Text='<%# textVacations %>' CommandArgument='<%# Container.KeyValue %>' /><asp:LinkButton ID="LinkButtonMovimentsPanel" runat="server" OnClick="LinkButtonMovimentsPanel_Click" Text='<%# textMoviments %>' CommandArgument='<%# Container.KeyValue %>' /><asp:LinkButton ID="LinkButtonApprovalsPanel" runat="server" OnClick="LinkButtonApprovalsPanel_Click" Text='<%# textApprovals %>' CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" OnClick="ASPxButtonRecalc_Click" />
    <dx:ASPxButton ID="ButtonRefreshData" runat="server" OnClick="ButtonRefreshData_Click" />
    <script type="text/javascript">
        // The day's panels are popup pages on the selected day (EmployeeTreatmentViewModelSelected).
        function showPanel() { window.open('../AbsencesVacations/PanelAbsenceList.aspx', 'PanelAbsenceList'); }
        function showPanelVacations() { window.open('../AbsencesVacations/PanelVacationList.aspx', 'PanelVacationList'); }
        function showPanelMoviments() { window.open('PanelEditMoviments.aspx', 'PanelEditMoviments'); }
        function showPanelApprovals() { window.open('../AbsencesVacations/PanelApprovalList.aspx', 'PanelApprovalList'); }
    </script>
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
    </script>
</asp:Content>
