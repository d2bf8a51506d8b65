<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Telework_ListMovementsTelework" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="gridList" runat="server" KeyFieldName="idMoviments">
        <Columns>
            <dx:GridViewDataTextColumn Name="T0"><DataItemTemplate><asp:ImageButton ID="ImageButtonEdit" runat="server" OnCommand="ImageButtonEdit_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="depName" Name="depName" />
            <dx:GridViewDataDateColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="mtName" Name="mtName" />
            <dx:GridViewDataTextColumn FieldName="totalImages" Name="totalImages" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDep" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
</asp:Content>
