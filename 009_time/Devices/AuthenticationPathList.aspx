<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuthenticationPathList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" KeyFieldName="IdAuthenticationPath">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="IdAuthenticationPath" Name="IdAuthenticationPath" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="MovementsRules" Name="MovementsRules" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="ValidateA1" Name="ValidateA1" />
            <dx:GridViewDataTextColumn FieldName="ValidateAptitudeExams" Name="ValidateAptitudeExams" />
            <dx:GridViewDataTextColumn FieldName="ValidateEnable" Name="ValidateEnable" />
            <dx:GridViewDataTextColumn FieldName="ValidateIdentityTicketDate" Name="ValidateIdentityTicketDate" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
</asp:Content>
