<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Telework_ListPicturesTelework" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonBack" runat="server" OnClick="ASPxButtonBack_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList1_SelectedIndexChanged"><Items><dx:ListEditItem Text="Movements" Value="0" Selected="true" /><dx:ListEditItem Text="Movement logs" Value="1" /></Items></dx:ASPxRadioButtonList>
    <dx:ASPxGridView ID="gridList" runat="server" KeyFieldName="portalURL">
        <Columns>
            <dx:GridViewDataTextColumn Name="T0"><DataItemTemplate><asp:ImageButton ID="ImageButtonEdit" runat="server" OnCommand="ImageButtonEdit_Command" CommandArgument='<%# Container.KeyValue %>' ImageUrl='<%# Eval("url") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataDateColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxCheckBox ID="ASPxCheckBox_AllEmployee" runat="server" OnCheckedChanged="ASPxCheckBox_AllEmployee_CheckedChanged" />
</asp:Content>
