<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="WorkFlow_FormNewAbsences" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxLabel ID="ASPxLabelNumberDay" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="idAbsencesJustification" Name="idAbsencesJustification" Visible="false" />
            <dx:GridViewDataTextColumn Name="T1"><DataItemTemplate><asp:ImageButton ID="ImageButtonDownload" runat="server" OnCommand="ImageButtonDownload_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDep" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel5" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelBreakStart" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelBreakEnd" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel7" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPackageHoursBalance" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonCancel_Click" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit1_DateChanged" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" AutoPostBack="true" OnDateChanged="ASPxDateEdit2_DateChanged" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditStart" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditEnd" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMotivo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxMotivo_SelectedIndexChanged" />
    <dx:ASPxMemo ID="ASPxMemoJustificacao" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoObservacoes" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxPackageHoursBalance" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBox1" runat="server" OnSelectedIndexChanged="ASPxComboBox1_SelectedIndexChanged" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ButtonCancel" runat="server" OnClick="ButtonCancel_Click" />
    <dx:ASPxUploadControl ID="ASPxUploadControl1" runat="server" OnFileUploadComplete="UploadFile" />
</asp:Content>
