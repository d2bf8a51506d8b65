<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="PanelVacationList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback" KeyFieldName="IdVacations">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerSeeButton" Text="See" />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdVacations" Name="IdVacations" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="DateOfProccess" Name="DateOfProccess" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="NumberDays" Name="NumberDays" />
            <dx:GridViewDataTextColumn FieldName="Observations" Name="Observations" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedBySuperior" Name="ApprovedBySuperior" />
            <dx:GridViewDataCheckColumn FieldName="IsFullyApproved" Name="IsFullyApproved" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="WhoApproved" Name="WhoApproved" />
            <dx:GridViewDataTextColumn FieldName="VacationTypeName" Name="VacationTypeName" />
            <dx:GridViewDataTextColumn Name="T15"><DataItemTemplate><dx:ASPxButton ID="ImageDeletePlane" runat="server" OnCommand="ImageDeletePlane_Command" CommandArgument='<%# Eval("IdVacations") + ";" + Eval("IdEmployee") + ";" + Eval("NumberDays") + ";" + Eval("StartDate") + ";" %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonRefresh" runat="server" OnClick="ASPxButtonRefresh_Click" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <script type="text/javascript">
        // New (and a row's see button, cpShowPanel) opens the details popup on the panel's chosen item.
        function showPanel() { window.open('PanelVacationDetails.aspx', 'PanelVacationDetails'); }
    </script>
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        // A row's see button (processOnServerSeeButton) answers cpShowPanel: the details popup on that row.
        function OnEndCallback(s, e) {
            if (s.cpShowPanel) showPanel();
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's edit button edits it in the grid and its delete button deletes it; its see button is the server's.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'gridEditButton') s.StartEditRow(e.visibleIndex);
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
            if (e.buttonID == 'processOnServerSeeButton') e.processOnServer = true;
        }
    </script>
</asp:Content>
