<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="CanteenMenuBuild" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" KeyFieldName="id">
        <ClientSideEvents EndCallback="OnEndCallback" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="id" Name="id" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMenu" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxDate" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxWeek" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxMonth_SelectedIndexChanged" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="CanteenPlates" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditSubmenuNumber" runat="server" />
    <dx:ASPxButton ID="ASPxButtonEditMenu" runat="server" OnClick="ASPxButtonEditMenu_Click" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ASPxButtonAddMenu" runat="server" OnClick="ASPxButtonAddMenu_Click" />
    <dx:ASPxButton ID="ASPxButtonClear" runat="server" OnClick="ASPxButtonClear_Click" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
    </script>
</asp:Content>
