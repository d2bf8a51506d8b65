<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="DashboardCountPeople" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonImport" runat="server" OnClick="ButtonImport_Click" />
    <dx:ASPxLabel ID="ASPxLabelAccessZones" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" ValueField="IdAccessZones" TextField="Name" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <div id="div_count_people" runat="server"></div>
    <dx:ASPxLabel ID="ASPxLabelLotation" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelLotationValue" runat="server" />
    <dx:ASPxImage ID="ASPxImageEntries" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEntries" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEntriesValue" runat="server" />
    <dx:ASPxImage ID="ASPxImageExits" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelExits" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelExitsValue" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelTotal" runat="server" />
    <dx:ASPxImage ID="ASPxImageGreen" runat="server" />
    <dx:ASPxImage ID="ASPxImageRed" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" KeyFieldName="IdDevices">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="EntryValue" Name="EntryValue" />
            <dx:GridViewDataTextColumn FieldName="ExitValue" Name="ExitValue" />
            <dx:GridViewDataTextColumn FieldName="IdDevices" Name="IdDevices" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="MovimentTypeImg" Name="MovimentTypeImg" />
            <dx:GridViewDataTextColumn FieldName="NumberEntryExit" Name="NumberEntryExit" />
            <dx:GridViewDataTextColumn Name="T5"><DataItemTemplate><asp:Image ID="ImageHasDone" runat="server" /><asp:Image ID="ImageNotHasDone" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="ASPxLabelDevice" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxDevice" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelnumberEntries" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditnumberEntries" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelnumberExits" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditnumberExits" runat="server" />
    <dx:ASPxButton ID="ASPxButtonManualValues" runat="server" OnClick="ASPxButtonManualValues_Click" />
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
