<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="MailBox" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowPrepared="ASPxGridView1_HtmlRowPrepared" KeyFieldName="IdMailBox">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IdMailBox" Name="IdMailBox" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Message" Name="Message" />
            <dx:GridViewDataDateColumn FieldName="OccurrenceDate" Name="OccurrenceDate" />
            <dx:GridViewDataTextColumn FieldName="TypeMailBox" Name="TypeMailBox" />
            <dx:GridViewDataTextColumn FieldName="Readed" Name="Readed"><DataItemTemplate><asp:ImageButton ID="ButtonReaded" runat="server" OnCommand="ButtonReaded_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxCheckBox ID="ASPxCheckBoxShowReaded" runat="server" AutoPostBack="true" OnCheckedChanged="ASPxCheckBoxShowReaded_CheckedChanged" />
</asp:Content>
