<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TaskManagement_TaskManagementList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" KeyFieldName="idTaskManagement">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewDataTextColumn FieldName="code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="nameDevice" Name="Abbreviation" />
            <dx:GridViewDataTextColumn FieldName="profile" Name="Profile" />
            <dx:GridViewDataTextColumn FieldName="costCenter" Name="CostCenter" />
            <dx:GridViewDataTextColumn FieldName="activeText" Name="activeText" />
            <dx:GridViewDataTextColumn FieldName="indexName" Name="indexName" />
            <dx:GridViewDataTextColumn FieldName="active" Name="active" Visible="false" />
            <dx:GridViewDataTextColumn Name="T3"><DataItemTemplate><asp:Image ID="ImageEnable" runat="server" /><asp:Image ID="ImageDisable" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn Name="T4"><DataItemTemplate><asp:ImageButton ID="ImageButtonEnable" runat="server" OnCommand="ImageButtonEnable_Command" CommandArgument='<%# Eval("idTaskManagement") + ";" + Eval("code") %>' /><asp:ImageButton ID="ImageButtonDisable" runat="server" OnCommand="ImageButtonDisable_Command" CommandArgument='<%# Eval("idTaskManagement") + ";" + Eval("code") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewCommandColumn Name="buttons" Caption="">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="editButton" Text="Edit" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxDisable" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxDisable_CheckedChanged" />
    <script type="text/javascript">
        // A row's edit button opens its details page: the code's prefix (cpEditRedirectUrl) and the row's key.
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'editButton') window.location = s.cpEditRedirectUrl + s.GetRowKey(e.visibleIndex);
        }
    </script>
</asp:Content>
