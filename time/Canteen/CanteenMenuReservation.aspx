<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="CanteenMenuReservation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelMenu" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMenu" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel000" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxComboBoxMonth_SelectedIndexChanged" />
    <dx:ASPxLabel ID="ASPxLabel4" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxWeek" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" AllowFocusedNode="true" />
    <asp:Label ID="LabelContact" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" KeyFieldName="id">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="weekDay" Name="weekDay" />
            <dx:GridViewDataTextColumn FieldName="submenuNumber" Name="submenuNumber" />
            <dx:GridViewDataTextColumn FieldName="platesType" Name="platesType" />
            <dx:GridViewDataTextColumn FieldName="plates" Name="plates" />
            <dx:GridViewDataTextColumn FieldName="reservation" Name="reservation"><DataItemTemplate><asp:ImageButton ID="ImageMakereservation" runat="server" OnCommand="ImageMakereservation_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ImageCancelReservation" runat="server" OnCommand="ImageCancelReservation_Command" CommandArgument='<%# Eval("id") + ";" + Eval("idCanteenMenuReservations") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T3"><DataItemTemplate><asp:Image ID="ImageNotReserved" runat="server" /><asp:Image ID="ImageReserved" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
