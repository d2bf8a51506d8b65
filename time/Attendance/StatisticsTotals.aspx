<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="StatisticsTotals" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonRecalc" runat="server" OnClick="ASPxButtonRecalc_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartment" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelFilter" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList_SelectedIndexChanged"><Items><dx:ListEditItem Text="0" Value="0" Selected="true" /><dx:ListEditItem Text="1" Value="1" /><dx:ListEditItem Text="2" Value="2" /><dx:ListEditItem Text="3" Value="3" /><dx:ListEditItem Text="4" Value="4" /><dx:ListEditItem Text="5" Value="5" /><dx:ListEditItem Text="6" Value="6" /><dx:ListEditItem Text="7" Value="7" /><dx:ListEditItem Text="8" Value="8" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Type" Name="type" />
            <dx:GridViewDataTextColumn FieldName="Quantity" Name="quantity" />
            <dx:GridViewDataTextColumn FieldName="date" Name="date" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
