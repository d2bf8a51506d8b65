<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="UserDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxComboBox ID="ASPxComboBoxRoles" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxRoles_SelectedIndexChanged" ValueField="IdRoles" TextField="Name" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditUserReason" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxUserReason" runat="server" ValueField="IdReasons" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditUsersSectors" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxUsersSectors" runat="server" ValueField="IdSectors" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxDropDownEdit ID="ASPxDropDownEditUsersScales" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="ASPxListBoxUsersScales" runat="server" ValueField="Id_ScalesServices" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" ValueField="IdDevices" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonSave_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployee" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDepartments" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelRoles" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelAD" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelP" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelRP" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelReason" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelUsersSectors" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelUsersScales" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDevices" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCostCenter" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxNeed2FA" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAutomaticApproval" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxChangePasswordNextLogin" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxActive" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAdminApproval" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllReasonsAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxAllReasonsAvailable_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxallSectorsAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxallSectorsAvailable_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxallScalesAvailable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxallScalesAvailable_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxAllowCloseTasks" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxshowAllTasks" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxshowAllSectorOnSectorsAddMovements" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxnotAppearOnSectorsAddMovements" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" AllowFocusedNode="true" />
    <uc:SelectionTree ID="SelectionTree1" runat="server" Type="DepartmentsAll" />
    <dx:ASPxTextBox ID="ASPxTextBox" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxAD" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxP" runat="server" Password="true" />
    <dx:ASPxTextBox ID="ASPxTextBoxRP" runat="server" Password="true" />
    <uc:SelectionTree ID="SelectionTree2" runat="server" Type="CostCenter" />
</asp:Content>
