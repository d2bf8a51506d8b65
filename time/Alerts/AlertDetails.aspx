<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AlertDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelType" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxType" runat="server" AutoPostBack="true" OnValueChanged="ASPxComboBoxType_ValueChanged" ValueField="Id" TextField="Text" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxEnable" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAssociateWithNewEmployees" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxonlySendIfEmployeeHasFingerPrint" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxmergeEmailsIntoOne" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelProperties" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinProperties" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelPropertiesCheck" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditProperties" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxProperties" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <div id="sendSettingsSection" runat="server"></div>
    <asp:Label ID="LabelSendInformation" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxonlySendOnScheduledTime" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel6" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTime" runat="server" />
    <dx:ASPxTimeEdit ID="ASPxTimeEditTime" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxOneTimeMonth" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxOneTimeMonth_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabel9" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditDay" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRepeat" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxRepeat_CheckedChanged" />
    <dx:ASPxLabel ID="ASPxLabelDaysToRepeat" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditDaysToRepeat" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBoxDaysToRepeat" runat="server" ValueField="Id" TextField="Name" OnSelectedIndexChanged="listBoxDaysToRepeat_SelectedIndexChanged" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <asp:Label ID="LabelTemplate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel10" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSpecificEmail" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel11" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSMS" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendEmployees" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendToSuperior" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendEmployeesSMS" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendToSuperiorSMS" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel16" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSubjectEmployee" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel17" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSubjectSuperior" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoBodyEmployee" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel18" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoBodySuperior" runat="server" />
</asp:Content>
