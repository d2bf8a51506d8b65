<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track_portal.ImportExport.WbsTimeLogExport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxButton ID="ButtonExport" runat="server" OnClick="ButtonExport_Click" />
    <dx:ASPxGridView ID="ASPxGridViewPreview" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="wbs" Name="wbs" />
            <dx:GridViewDataTextColumn FieldName="taskTitle" Name="taskTitle" />
            <dx:GridViewDataTextColumn FieldName="timeLogMinutes" Name="timeLogMinutes" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="ASPxLabelTasks" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="CostCenterTask" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelUpload" runat="server" />
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadControl_FileUploadComplete" />
</asp:Content>
