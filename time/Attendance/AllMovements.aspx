<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AllMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" OnRowDeleting="ASPxGridView1_RowDeleting" KeyFieldName="IdMoviments">
        <ClientSideEvents EndCallback="OnEndCallback" CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="deleteButton" Text="Delete" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataDateColumn FieldName="DateAdd" Name="DateAdd" />
            <dx:GridViewDataTextColumn FieldName="Justification" Name="Justification" />
            <dx:GridViewDataTextColumn FieldName="StreetName" Name="StreetName" />
            <dx:GridViewDataTextColumn FieldName="IdMoviments" Name="IdMoviments" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Latitude" Name="Latitude" />
            <dx:GridViewDataTextColumn FieldName="Longitude" Name="Longitude" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedBySuperior" Name="ApprovedBySuperior" />
            <dx:GridViewDataCheckColumn FieldName="Ignored" Name="Ignored" />
            <dx:GridViewDataCheckColumn FieldName="IsTelework" Name="IsTelework" />
            <dx:GridViewDataTextColumn FieldName="ResolvedDeviceName" Name="ResolvedDeviceName" />
            <dx:GridViewDataTextColumn FieldName="DeviceName" Name="DeviceName" />
            <dx:GridViewDataTextColumn FieldName="TerminalOrUserDisplay" Name="TerminalOrUserDisplay" />
            <dx:GridViewDataTextColumn FieldName="UserDisplayName" Name="UserDisplayName" />
            <dx:GridViewDataTextColumn FieldName="MovementDirectionName" Name="MovementDirectionName" />
            <dx:GridViewDataTextColumn FieldName="MovementTypeName" Name="MovementTypeName" />
            <dx:GridViewDataTextColumn FieldName="Coordinates" Name="Coordinates" />
            <dx:GridViewDataTextColumn FieldName="ZoneName" Name="ZoneName" />
            <dx:GridViewDataTextColumn Name="T23"><DataItemTemplate><asp:Image ID="ImageButtonCoordinates" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // The grid's message after a row action (cpAlertMessage, cpAlertIcon), shown as the server's ShowAlertBox shows one.
        function OnEndCallback(s, e) {
            if (s.cpAlertMessage) ShowAlertBox(s.cpAlertMessage, s.cpAlertIcon);
        }
        // A row's delete button deletes it, as the grid's own Delete does.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'deleteButton') s.DeleteRow(e.visibleIndex);
        }
    </script>
</asp:Content>
