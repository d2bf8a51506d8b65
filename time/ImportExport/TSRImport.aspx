<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.TSRImport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult1" runat="server" OnClick="ASPxButtonConsult1_Click" />
    <asp:Label ID="Label1" runat="server" />
    <dx:ASPxUploadControl ID="ASPxUploadControl1" runat="server" OnFileUploadComplete="ASPxUploadControl1_FileUploadComplete" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="id">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="id" Name="id" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="h1" Name="h1" />
            <dx:GridViewDataTextColumn FieldName="h2" Name="h2" />
            <dx:GridViewDataTextColumn FieldName="h3" Name="h3" />
            <dx:GridViewDataTextColumn FieldName="h4" Name="h4" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButton9" runat="server" OnClick="ASPxButton9_Click" />
    <dx:ASPxButton ID="ASPxButton1" runat="server" OnClick="ButtonImport_Click" />
    <asp:Label ID="Label3" runat="server" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
    <dx:ASPxGridView ID="ASPxGridView2" runat="server" KeyFieldName="id">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="id" Name="id" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="year" Name="year" />
            <dx:GridViewDataTextColumn FieldName="month" Name="month" />
            <dx:GridViewDataTextColumn FieldName="day" Name="day" />
            <dx:GridViewDataTextColumn FieldName="employee" Name="employee" />
            <dx:GridViewDataTextColumn FieldName="emplName" Name="emplName" />
            <dx:GridViewDataTextColumn FieldName="schedule" Name="schedule" />
            <dx:GridViewDataTextColumn FieldName="idSchedule" Name="idSchedule" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButton3" runat="server" OnClick="ASPxButton3_Click" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButton2_Click" />
</asp:Content>
