<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeesDeviceComms" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabel5" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server">
        <Items>
            <dx:ListEditItem Value="5" Text="All" Selected="true" />
            <dx:ListEditItem Value="4" Text="Concluded" />
            <dx:ListEditItem Value="7" Text="Not concluded" />
        </Items>
    </dx:ASPxRadioButtonList>
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="idCommandsDevices" Name="idCommandsDevices" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="device" Name="device" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="description" Name="description" />
            <dx:GridViewDataTextColumn FieldName="requestDate" Name="requestDate" />
            <dx:GridViewDataTextColumn FieldName="conclusionDate" Name="conclusionDate" />
            <dx:GridViewDataCheckColumn FieldName="done" Name="done" />
            <dx:GridViewDataTextColumn FieldName="lastMessage" Name="lastMessage" />
            <dx:GridViewDataTextColumn FieldName="username" Name="username" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
</asp:Content>
