<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ListCanteenMenuReservation" %>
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
    <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server">
        <Items>
            <dx:ListEditItem Value="0" Text="All" Selected="true" />
            <dx:ListEditItem Value="1" Text="Reserved" />
            <dx:ListEditItem Value="2" Text="Canceled" />
            <dx:ListEditItem Value="3" Text="Check-in" />
            <dx:ListEditItem Value="4" Text="Not canceled" />
        </Items>
    </dx:ASPxRadioButtonList>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="idCanteenMenuReservations">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="dateReservation" Name="dateReservation" />
            <dx:GridViewDataTextColumn FieldName="weekDay" Name="weekDay" />
            <dx:GridViewDataTextColumn FieldName="plates" Name="plates" />
            <dx:GridViewDataCheckColumn FieldName="canceled" Name="canceled" />
            <dx:GridViewDataCheckColumn FieldName="checkIn" Name="checkIn" />
            <dx:GridViewDataTextColumn FieldName="dateCheckIn" Name="dateCheckIn" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
</asp:Content>
