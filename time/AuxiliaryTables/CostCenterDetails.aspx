<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuxiliaryTables_CostCenterDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxTextBox ID="ASPxTextBoxName" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxDescription" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCode" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="CostCenter" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelName" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelCode" runat="server" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonAdd_Click" />
    <dx:ASPxLabel ID="ASPxLabelCostCenter" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonBack_Click" />
</asp:Content>
