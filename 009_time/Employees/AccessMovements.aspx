<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AccessMovements" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" KeyFieldName="IdUsers">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdUsers" Name="IdUsers" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataTextColumn FieldName="AdminApproval" Name="AdminApproval" />
            <dx:GridViewDataCheckColumn FieldName="AdminApprovalBool" Name="AdminApprovalBool" />
            <dx:GridViewDataCheckColumn FieldName="AllowCloseTasks" Name="AllowCloseTasks" />
            <dx:GridViewDataCheckColumn FieldName="AllReasonsAvailable" Name="AllReasonsAvailable" />
            <dx:GridViewDataCheckColumn FieldName="AllScalesAvailable" Name="AllScalesAvailable" />
            <dx:GridViewDataCheckColumn FieldName="AllSectorsAvailable" Name="AllSectorsAvailable" />
            <dx:GridViewDataCheckColumn FieldName="AutomaticApproval" Name="AutomaticApproval" />
            <dx:GridViewDataCheckColumn FieldName="ChangePasswordNextLogin" Name="ChangePasswordNextLogin" />
            <dx:GridViewDataTextColumn FieldName="Email" Name="Email" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataCheckColumn FieldName="Need2FA" Name="Need2FA" />
            <dx:GridViewDataCheckColumn FieldName="NotAppearOnSectorsAddMovements" Name="NotAppearOnSectorsAddMovements" />
            <dx:GridViewDataTextColumn FieldName="Password" Name="Password" />
            <dx:GridViewDataTextColumn FieldName="Phone" Name="Phone" />
            <dx:GridViewDataCheckColumn FieldName="ShowAllSectorOnSectorsAddMovements" Name="ShowAllSectorOnSectorsAddMovements" />
            <dx:GridViewDataCheckColumn FieldName="ShowAllTasks" Name="ShowAllTasks" />
            <dx:GridViewDataTextColumn FieldName="Username" Name="Username" />
            <dx:GridViewDataTextColumn FieldName="UsernameAD" Name="UsernameAD" />
            <dx:GridViewDataTextColumn FieldName="IdUser" Name="IdUser" />
            <dx:GridViewDataTextColumn FieldName="MovimentType" Name="MovimentType" />
            <dx:GridViewDataTextColumn FieldName="IdMovimentsDirection" Name="IdMovimentsDirection" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelStartDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelEndDate" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditStartDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditEndDate" runat="server" />
</asp:Content>
