<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ReportSYDALORCustomExcel" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonGenerate" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="number" Name="number" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="card" Name="card" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="area" Name="area" />
            <dx:GridViewDataTextColumn FieldName="acronym" Name="acronym" />
            <dx:GridViewDataTextColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="entry" Name="entry" />
            <dx:GridViewDataTextColumn FieldName="exit" Name="exit" />
            <dx:GridViewDataTextColumn FieldName="justification" Name="justification" />
            <dx:GridViewDataTextColumn FieldName="fr" Name="fr" />
            <dx:GridViewDataTextColumn FieldName="vacations" Name="vacations" />
            <dx:GridViewDataTextColumn FieldName="proc" Name="proc" />
            <dx:GridViewDataTextColumn FieldName="schedule" Name="schedule" />
            <dx:GridViewDataTextColumn FieldName="scheduleEntry" Name="scheduleEntry" />
            <dx:GridViewDataTextColumn FieldName="scheduleExit" Name="scheduleExit" />
            <dx:GridViewDataTextColumn FieldName="scheduleBreak" Name="scheduleBreak" />
            <dx:GridViewDataTextColumn FieldName="scheduleHours" Name="scheduleHours" />
        </Columns>
    </dx:ASPxGridView>
    <asp:ImageButton ID="ImageButtonXLS" runat="server" OnClick="ImageButtonXLS_Click" />
</asp:Content>
