<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReturnCard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelCardNumber" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxCardNumber" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdVisitor">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdVisitor" Name="IdVisitor" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDisableVisitor" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxRemoveFromDevice" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDisassociateVisitor" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReturn" runat="server" OnClick="ASPxButtonReturn_Click" />
</asp:Content>
