<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="EmployeeWorkResumeNew" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="idEmployee" Name="idEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="idWorkResume" Name="idWorkResume" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="isOnVacancies" Name="isOnVacancies" />
            <dx:GridViewDataTextColumn FieldName="isOnAbsences" Name="isOnAbsences" />
            <dx:GridViewDataTextColumn FieldName="changedSchedule" Name="changedSchedule" />
            <dx:GridViewDataTextColumn FieldName="isento" Name="isento" />
            <dx:GridViewDataTextColumn FieldName="minWorkHours" Name="minWorkHours" />
            <dx:GridViewDataTextColumn FieldName="efectiveWorkHours" Name="efectiveWorkHours" />
            <dx:GridViewDataTextColumn FieldName="extraHours" Name="extraHours" />
            <dx:GridViewDataTextColumn FieldName="late" Name="late" />
            <dx:GridViewDataTextColumn FieldName="lateTime" Name="lateTime" />
            <dx:GridViewDataTextColumn FieldName="fault" Name="fault" />
            <dx:GridViewDataTextColumn FieldName="expectedBreakHours" Name="expectedBreakHours" />
            <dx:GridViewDataTextColumn FieldName="breakHours" Name="breakHours" />
            <dx:GridViewDataTextColumn FieldName="notTratedExceptions" Name="notTratedExceptions" />
            <dx:GridViewDataTextColumn FieldName="closed" Name="closed" />
            <dx:GridViewDataTextColumn FieldName="closedToEmployees" Name="closedToEmployees" />
            <dx:GridViewDataTextColumn Name="T19"><DataItemTemplate><asp:ImageButton ID="ImageButtonApp" runat="server" OnCommand="ImageButtonApp_Command" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("name") + ";" + Eval("date") %>' /><asp:ImageButton ID="ImageButtonNotApp" runat="server" OnCommand="ImageButtonNotApp_Command" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("name") + ";" + Eval("date") %>' /><asp:ImageButton ID="ImageButtonclosedToEmployees" runat="server" OnCommand="ImageButtonclosedToEmployees_Command" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("name") + ";" + Eval("date") %>' /><asp:ImageButton ID="ImageButtonNotclosedToEmployees" runat="server" OnCommand="ImageButtonNotclosedToEmployees_Command" CommandArgument='<%# Eval("idWorkResume") + ";" + Eval("name") + ";" + Eval("date") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxButton ID="ASPxButtonRecalcData" runat="server" OnClick="ButtonRecalcData_Click" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
</asp:Content>
