<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="UserList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="IdUsers">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="seeButton" Text="See" />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataComboBoxColumn FieldName="IdRoles" Name="IdRoles" PropertiesComboBox-ValueField="IdRoles" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="IdUsers" Name="IdUsers" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Username" Name="Username" />
            <dx:GridViewDataTextColumn FieldName="UsernameAD" Name="UsernameAD" />
            <dx:GridViewDataCheckColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataCheckColumn FieldName="AutomaticApproval" Name="AutomaticApproval" />
            <dx:GridViewDataCheckColumn FieldName="ChangePasswordNextLogin" Name="ChangePasswordNextLogin" />
            <dx:GridViewDataTextColumn FieldName="AdminApproval" Name="AdminApproval" />
            <dx:GridViewDataCheckColumn FieldName="AdminApprovalBool" Name="AdminApprovalBool" />
            <dx:GridViewDataCheckColumn FieldName="Need2FA" Name="Need2FA" />
            <dx:GridViewDataCheckColumn FieldName="AllReasonsAvailable" Name="AllReasonsAvailable" />
            <dx:GridViewDataCheckColumn FieldName="AllSectorsAvailable" Name="AllSectorsAvailable" />
            <dx:GridViewDataCheckColumn FieldName="AllowCloseTasks" Name="AllowCloseTasks" />
            <dx:GridViewDataCheckColumn FieldName="AllScalesAvailable" Name="AllScalesAvailable" />
            <dx:GridViewDataCheckColumn FieldName="ShowAllTasks" Name="ShowAllTasks" />
            <dx:GridViewDataCheckColumn FieldName="ShowAllSectorOnSectorsAddMovements" Name="ShowAllSectorOnSectorsAddMovements" />
            <dx:GridViewDataCheckColumn FieldName="NotAppearOnSectorsAddMovements" Name="NotAppearOnSectorsAddMovements" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's see button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key; its edit button opens the row's edit form and its delete button deletes the row, as the grid's Edit and Delete do.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'seeButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
            if (e.buttonID == 'gridEditButton') s.StartEditRow(e.visibleIndex);
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
