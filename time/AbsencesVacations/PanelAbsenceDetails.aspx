<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="PanelAbsenceDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDateStart" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit1_DateChanged" />
    <dx:ASPxLabel ID="ASPxLabelDateEnd" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditStartHour" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndHour" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEndHour" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelReason" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMotivo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxMotivo_SelectedIndexChanged" ValueField="IdReasons" TextField="Name" />
    <div id="packageHoursBalanceGroup" runat="server"></div>
    <dx:ASPxLabel ID="ASPxLabelPackageHoursBalance" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPackageHoursBalance" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDaysFollow" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoDescription" runat="server" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadFile" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" KeyFieldName="IdAbsencesJustification">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdAbsencesJustification" Name="IdAbsencesJustification" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="JustificationName" Name="JustificationName" />
            <dx:GridViewDataTextColumn Name="T3"><DataItemTemplate><asp:ImageButton ID="ImageButtonDownload" runat="server" OnCommand="ImageButtonDownload_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxButton ID="ButtonAdd" runat="server" OnClick="ButtonAdd_Click" />
    <script type="text/javascript">
        // A row's delete button deletes it, as the grid's own Delete does.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
