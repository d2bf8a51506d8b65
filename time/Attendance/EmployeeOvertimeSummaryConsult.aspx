<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Employees_EmployeeOvertimeSummaryConsult" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewSequentialScales" runat="server" OnRowUpdating="ASPxGridViewSequentialScales_RowUpdating" OnHtmlRowPrepared="ASPxGridViewSequentialScales_HtmlRowPrepared" KeyFieldName="idWorkResume">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowEditButton="true" />
            <dx:GridViewDataTextColumn FieldName="idEmployee" Name="idEmployee" />
            <dx:GridViewDataTextColumn FieldName="idWorkResume" Name="idWorkResume" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="depName" Name="depName" />
            <dx:GridViewDataTextColumn FieldName="date" Name="date" />
            <dx:GridViewDataTextColumn FieldName="mov1" Name="mov1" />
            <dx:GridViewDataTextColumn FieldName="mov2" Name="mov2" />
            <dx:GridViewDataTextColumn FieldName="extraHours" Name="extraHours" />
            <dx:GridViewDataTextColumn FieldName="extraHoursAproved" Name="extraHoursAproved" />
            <dx:GridViewDataTextColumn FieldName="compensation" Name="compensation" />
            <dx:GridViewDataTextColumn FieldName="fundament" Name="fundament" />
            <dx:GridViewDataTextColumn FieldName="validationObs" Name="validationObs" />
            <dx:GridViewDataTextColumn FieldName="extraHoursOriginalValue" Name="extraHoursOriginalValue" />
            <dx:GridViewDataTextColumn FieldName="extraHoursManualValue" Name="extraHoursManualValue" />
            <dx:GridViewDataTextColumn FieldName="extraHoursToDisplay" Name="extraHoursToDisplay" />
            <dx:GridViewDataTextColumn FieldName="closed" Name="closed" />
            <dx:GridViewDataTextColumn Name="T17"><DataItemTemplate><dx:ASPxCheckBox ID="chk" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <uc:GenericExport ID="btnExport" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDeleteBreak" runat="server" OnClick="ButtonDelete_Click" />
    <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ASPxButtonSave_Click" />
    <dx:ASPxButton ID="ButtonDelete" runat="server" OnClick="ButtonDelete_Click" />
    <dx:ASPxButton ID="Button1" runat="server" OnClick="Button1_Click" />
    <dx:ASPxButton ID="ButtonRefreshData" runat="server" OnClick="ButtonRefreshData_Click" />
</asp:Content>
