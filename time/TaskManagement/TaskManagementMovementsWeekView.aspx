<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="time.track.Portal.TaskManagementMovementsWeekView" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButton2" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelDepartamento" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditWeek" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="idEmployees" Name="idEmployees" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="date1" Name="date1" />
            <dx:GridViewDataTextColumn FieldName="movs1" Name="movs1" />
            <dx:GridViewDataTextColumn FieldName="employees1" Name="employees1" />
            <dx:GridViewDataTextColumn FieldName="hours1" Name="hours1" />
            <dx:GridViewDataTextColumn FieldName="tasks1" Name="tasks1" />
            <dx:GridViewDataTextColumn FieldName="date2" Name="date2" />
            <dx:GridViewDataTextColumn FieldName="movs2" Name="movs2" />
            <dx:GridViewDataTextColumn FieldName="employees2" Name="employees2" />
            <dx:GridViewDataTextColumn FieldName="hours2" Name="hours2" />
            <dx:GridViewDataTextColumn FieldName="tasks2" Name="tasks2" />
            <dx:GridViewDataTextColumn FieldName="date3" Name="date3" />
            <dx:GridViewDataTextColumn FieldName="movs3" Name="movs3" />
            <dx:GridViewDataTextColumn FieldName="employees3" Name="employees3" />
            <dx:GridViewDataTextColumn FieldName="hours3" Name="hours3" />
            <dx:GridViewDataTextColumn FieldName="tasks3" Name="tasks3" />
            <dx:GridViewDataTextColumn FieldName="date4" Name="date4" />
            <dx:GridViewDataTextColumn FieldName="movs4" Name="movs4" />
            <dx:GridViewDataTextColumn FieldName="employees4" Name="employees4" />
            <dx:GridViewDataTextColumn FieldName="hours4" Name="hours4" />
            <dx:GridViewDataTextColumn FieldName="tasks4" Name="tasks4" />
            <dx:GridViewDataTextColumn FieldName="date5" Name="date5" />
            <dx:GridViewDataTextColumn FieldName="movs5" Name="movs5" />
            <dx:GridViewDataTextColumn FieldName="employees5" Name="employees5" />
            <dx:GridViewDataTextColumn FieldName="hours5" Name="hours5" />
            <dx:GridViewDataTextColumn FieldName="tasks5" Name="tasks5" />
            <dx:GridViewDataTextColumn FieldName="date6" Name="date6" />
            <dx:GridViewDataTextColumn FieldName="movs6" Name="movs6" />
            <dx:GridViewDataTextColumn FieldName="employees6" Name="employees6" />
            <dx:GridViewDataTextColumn FieldName="hours6" Name="hours6" />
            <dx:GridViewDataTextColumn FieldName="tasks6" Name="tasks6" />
            <dx:GridViewDataTextColumn FieldName="date7" Name="date7" />
            <dx:GridViewDataTextColumn FieldName="movs7" Name="movs7" />
            <dx:GridViewDataTextColumn FieldName="employees7" Name="employees7" />
            <dx:GridViewDataTextColumn FieldName="hours7" Name="hours7" />
            <dx:GridViewDataTextColumn FieldName="tasks7" Name="tasks7" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
