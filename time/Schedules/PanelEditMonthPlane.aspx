<%@ Page Language="C#" MasterPageFile="~/MasterPages/Popups.Master" Inherits="PanelEditMonthPlane" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxButton ID="ASPxButtonRefreshProfile" runat="server" OnClick="ASPxButtonRefreshProfile_Click" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdProfile">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdProfile" Name="IdProfile" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="AvailableToAllDepartments" Name="AvailableToAllDepartments" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataCheckColumn FieldName="Enabled" Name="Enabled" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="WorkType" Name="WorkType" />
            <dx:GridViewDataTextColumn Name="T8"><DataItemTemplate><dx:ASPxButton ID="ImageEditProfile" runat="server" OnCommand="ImageEditProfile_Command" CommandArgument='<%# Container.KeyValue %>' /><dx:ASPxButton ID="ImageDeletePlane" runat="server" OnCommand="ImageDeletePlane_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <script type="text/javascript">
        // New and a row's edit open the monthly plan popup on IdProfile ("-1": a new plan).
        function showPanel() { window.open('PanelAddMonthScale.aspx', 'PanelAddMonthScale'); }
    </script>
</asp:Content>
