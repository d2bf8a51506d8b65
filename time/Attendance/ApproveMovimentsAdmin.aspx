<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ApproveMovimentsAdmin" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonNew" runat="server" OnClick="ASPxButtonNew_Click" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" KeyFieldName="IdMoviments">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true" />
            <dx:GridViewDataDateColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="Justification" Name="Justification" />
            <dx:GridViewDataTextColumn FieldName="WorkCode" Name="WorkCode" />
            <dx:GridViewDataCheckColumn FieldName="IsTelework" Name="IsTelework" />
            <dx:GridViewDataTextColumn FieldName="Coordinates" Name="Coordinates" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="IdMoviments" Name="IdMoviments" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Approved" Name="Approved" />
            <dx:GridViewDataCheckColumn FieldName="ApprovedBySuperior" Name="ApprovedBySuperior" />
            <dx:GridViewDataCheckColumn FieldName="Ignored" Name="Ignored" />
            <dx:GridViewDataCheckColumn FieldName="AlreadyApproved" Name="AlreadyApproved" />
            <dx:GridViewDataCheckColumn FieldName="AlreadyApprovedByLower" Name="AlreadyApprovedByLower" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="PhotoUrl" Name="PhotoUrl" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="WhoApproved" Name="WhoApproved" />
            <dx:GridViewDataTextColumn FieldName="Zone" Name="Zone" />
            <dx:GridViewDataTextColumn FieldName="MovementTypeDisplay" Name="MovementTypeDisplay" />
            <dx:GridViewDataTextColumn FieldName="MovementDirectionDisplay" Name="MovementDirectionDisplay" />
            <dx:GridViewDataTextColumn FieldName="DeviceDisplay" Name="DeviceDisplay" />
            <dx:GridViewDataTextColumn FieldName="alterarEstado" Name="alterarEstado"><DataItemTemplate><dx:ASPxButton ID="ASPxButtonApprove" runat="server" OnCommand="ButtonApprove_Command" CommandArgument='<%# Container.KeyValue %>' /><dx:ASPxButton ID="ASPxButtonRefuse" runat="server" OnCommand="ButtonReject_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T21"><DataItemTemplate><asp:ImageButton ID="ImageButtonEditPanel" runat="server" OnCommand="ImageButtonEditPanel_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonApproveSelected" runat="server" OnClick="ASPxButtonApproveSelected_Click" />
    <dx:ASPxButton ID="ASPxButtonDeleteSelected" runat="server" OnClick="ASPxButtonDeleteSelected_Click" />
    <script type="text/javascript">
        // A row's edit opens the movement panel on IdMovimentsToPanel; New opens it on DateMovimentToPanel.
        function showPanelNew() { window.open('PanelAddMoviments.aspx', 'PanelAddMoviments'); }
        function showPanelAddMovements() { window.open('PanelAddMoviments.aspx', 'PanelAddMoviments'); }
    </script>
</asp:Content>
