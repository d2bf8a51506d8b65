<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_TaskManagementSectorsValidation" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowApproved" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowApproved_CheckedChanged" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowAll" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowAll_CheckedChanged" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" KeyFieldName="idTaskManagement">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="code" Name="code" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn Name="T0"><DataItemTemplate><asp:Image ID="ImageNotApproved" runat="server" /><asp:Image ID="ImageApproved" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <script type="text/javascript">
        // A row's edit button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
        }
    </script>
</asp:Content>
