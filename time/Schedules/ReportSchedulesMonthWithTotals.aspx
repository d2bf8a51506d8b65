<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportSchedulesMonthWithTotals" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGerar_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelYear" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxYear" runat="server" ValueField="Year" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMonth" runat="server" ValueField="Month" TextField="Name" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated" KeyFieldName="IdEmployee">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Balance" Name="Balance" />
            <dx:GridViewDataTextColumn FieldName="BalanceMonthBefore" Name="BalanceMonthBefore" />
            <dx:GridViewDataTextColumn FieldName="DayOff" Name="DayOff" />
            <dx:GridViewDataTextColumn FieldName="Dep" Name="Dep" />
            <dx:GridViewDataTextColumn FieldName="Department" Name="Department" />
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="NumberHoursExpected" Name="NumberHoursExpected" />
            <dx:GridViewDataTextColumn FieldName="NumberHoursSchedule" Name="NumberHoursSchedule" />
            <dx:GridViewDataTextColumn FieldName="NumberHoursVacations" Name="NumberHoursVacations" />
            <dx:GridViewDataTextColumn FieldName="NumberSchedules" Name="NumberSchedules" />
            <dx:GridViewDataTextColumn FieldName="RhEmployeeNumber" Name="RhEmployeeNumber" />
            <dx:GridViewDataTextColumn FieldName="Vacations" Name="Vacations" />
            <dx:GridViewDataTextColumn FieldName="Day01" Name="Day01" Caption="1" />
            <dx:GridViewDataTextColumn FieldName="Day02" Name="Day02" Caption="2" />
            <dx:GridViewDataTextColumn FieldName="Day03" Name="Day03" Caption="3" />
            <dx:GridViewDataTextColumn FieldName="Day04" Name="Day04" Caption="4" />
            <dx:GridViewDataTextColumn FieldName="Day05" Name="Day05" Caption="5" />
            <dx:GridViewDataTextColumn FieldName="Day06" Name="Day06" Caption="6" />
            <dx:GridViewDataTextColumn FieldName="Day07" Name="Day07" Caption="7" />
            <dx:GridViewDataTextColumn FieldName="Day08" Name="Day08" Caption="8" />
            <dx:GridViewDataTextColumn FieldName="Day09" Name="Day09" Caption="9" />
            <dx:GridViewDataTextColumn FieldName="Day10" Name="Day10" Caption="10" />
            <dx:GridViewDataTextColumn FieldName="Day11" Name="Day11" Caption="11" />
            <dx:GridViewDataTextColumn FieldName="Day12" Name="Day12" Caption="12" />
            <dx:GridViewDataTextColumn FieldName="Day13" Name="Day13" Caption="13" />
            <dx:GridViewDataTextColumn FieldName="Day14" Name="Day14" Caption="14" />
            <dx:GridViewDataTextColumn FieldName="Day15" Name="Day15" Caption="15" />
            <dx:GridViewDataTextColumn FieldName="Day16" Name="Day16" Caption="16" />
            <dx:GridViewDataTextColumn FieldName="Day17" Name="Day17" Caption="17" />
            <dx:GridViewDataTextColumn FieldName="Day18" Name="Day18" Caption="18" />
            <dx:GridViewDataTextColumn FieldName="Day19" Name="Day19" Caption="19" />
            <dx:GridViewDataTextColumn FieldName="Day20" Name="Day20" Caption="20" />
            <dx:GridViewDataTextColumn FieldName="Day21" Name="Day21" Caption="21" />
            <dx:GridViewDataTextColumn FieldName="Day22" Name="Day22" Caption="22" />
            <dx:GridViewDataTextColumn FieldName="Day23" Name="Day23" Caption="23" />
            <dx:GridViewDataTextColumn FieldName="Day24" Name="Day24" Caption="24" />
            <dx:GridViewDataTextColumn FieldName="Day25" Name="Day25" Caption="25" />
            <dx:GridViewDataTextColumn FieldName="Day26" Name="Day26" Caption="26" />
            <dx:GridViewDataTextColumn FieldName="Day27" Name="Day27" Caption="27" />
            <dx:GridViewDataTextColumn FieldName="Day28" Name="Day28" Caption="28" />
            <dx:GridViewDataTextColumn FieldName="Day29" Name="Day29" Caption="29" />
            <dx:GridViewDataTextColumn FieldName="Day30" Name="Day30" Caption="30" />
            <dx:GridViewDataTextColumn FieldName="Day31" Name="Day31" Caption="31" />
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
</asp:Content>
