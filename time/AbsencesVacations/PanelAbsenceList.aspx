<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="PanelAbsenceList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnCustomButtonCallback="ASPxGridView1_CustomButtonCallback" KeyFieldName="IdAbsences">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="processOnServerSeeButton" Text="See" />
                    <dx:GridViewCommandColumnCustomButton ID="gridEditButton" Text="Edit" />
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="JustificationsCount" Name="JustificationsCount" />
            <dx:GridViewDataTextColumn FieldName="IdAbsences" Name="IdAbsences" Visible="false" />
            <dx:GridViewDataDateColumn FieldName="StartDate" Name="StartDate" />
            <dx:GridViewDataDateColumn FieldName="EndDate" Name="EndDate" />
            <dx:GridViewDataTextColumn FieldName="Hours" Name="Hours" />
            <dx:GridViewDataTextColumn FieldName="Minutes" Name="Minutes" />
            <dx:GridViewDataTextColumn FieldName="Justify" Name="Justify" />
            <dx:GridViewDataComboBoxColumn FieldName="IdReasons" Name="IdReasons" PropertiesComboBox-ValueField="IdReasons" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataTextColumn FieldName="ReasonCode" Name="ReasonCode" />
            <dx:GridViewDataTextColumn FieldName="ReasonName" Name="ReasonName" />
            <dx:GridViewDataTextColumn FieldName="Abbreviation" Name="Abbreviation" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="Download" Name="Download"><DataItemTemplate><asp:ImageButton ID="ImageButtonDownload" runat="server" OnCommand="ImageButtonDownload_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonRefresh" runat="server" OnClick="ASPxButtonRefresh_Click" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonJustify" runat="server" OnClick="ASPxButtonJustify_Click" />
    <script type="text/javascript">
        // New (and a row's see button, cpShowPanel) opens the details popup on the panel's chosen item.
        function showPanel() { window.open('PanelAbsenceDetails.aspx', 'PanelAbsenceDetails'); }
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
