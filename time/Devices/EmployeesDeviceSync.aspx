<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeesDeviceSync" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="Button1" runat="server" OnClick="ButtonSync_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabel000" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxCheckBox ID="ASPxCheckBoxDelete" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendPassword" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendCard" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendFingerPrint" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendFace" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendVisibleLight" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendBioPhoto" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxSendPalm" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowUpdating="ASPxGridView1_RowUpdating">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="idEmployees" Name="idEmployees" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" ReadOnly="true" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" ReadOnly="true" />
            <dx:GridViewDataTextColumn FieldName="deviceName" Name="deviceName" ReadOnly="true" />
            <dx:GridViewDataTextColumn FieldName="privilege" Name="privilege" />
            <dx:GridViewDataCheckColumn FieldName="password" Name="password" ReadOnly="true" />
            <dx:GridViewDataCheckColumn FieldName="card" Name="card" ReadOnly="true" />
            <dx:GridViewDataCheckColumn FieldName="fingerPrint" Name="fingerPrint" ReadOnly="true" />
            <dx:GridViewDataCheckColumn FieldName="face" Name="face" ReadOnly="true" />
            <dx:GridViewDataCheckColumn FieldName="faceVisibleLight" Name="faceVisibleLight" ReadOnly="true" />
            <dx:GridViewDataCheckColumn FieldName="bioPhoto" Name="bioPhoto" ReadOnly="true" />
            <dx:GridViewDataCheckColumn FieldName="hasPalm" Name="hasPalm" ReadOnly="true" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
