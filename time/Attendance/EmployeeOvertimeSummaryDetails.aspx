<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Employees_EmployeeOvertimeSummaryDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridViewSequentialScales" runat="server" OnRowUpdating="ASPxGridViewSequentialScales_RowUpdating" OnRowDeleting="ASPxGridViewSequentialScales_RowDeleting" OnRowInserting="ASPxGridViewSequentialScales_RowInserting" OnHtmlRowPrepared="ASPxGridViewSequentialScales_HtmlRowPrepared">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="idEmployee" Name="idEmployee" />
            <dx:GridViewDataTextColumn FieldName="idWorkResume" Name="idWorkResume" />
            <dx:GridViewDataTextColumn FieldName="idWorkResumeExtraHours" Name="idWorkResumeExtraHours" />
            <dx:GridViewDataTextColumn FieldName="number" Name="number" />
            <dx:GridViewDataTextColumn FieldName="name" Name="name" />
            <dx:GridViewDataTextColumn FieldName="depName" Name="depName" />
            <dx:GridViewDataTextColumn FieldName="extraStart" Name="extraStart" />
            <dx:GridViewDataTextColumn FieldName="extraEnd" Name="extraEnd" />
            <dx:GridViewDataTextColumn FieldName="extraHours" Name="extraHours" />
            <dx:GridViewDataTextColumn FieldName="extraHoursApproved" Name="extraHoursApproved" />
            <dx:GridViewDataTextColumn FieldName="compensation" Name="compensation" />
            <dx:GridViewDataTextColumn FieldName="fundament" Name="fundament" />
            <dx:GridViewDataTextColumn FieldName="validationObs" Name="validationObs" />
            <dx:GridViewDataTextColumn FieldName="closed" Name="closed" />
            <dx:GridViewDataTextColumn Name="T14"><DataItemTemplate><dx:ASPxCheckBox ID="chk" runat="server" /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ButtonRefreshData_Click" />
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxButton ID="ASPxButtonDeleteBreak" runat="server" OnClick="ButtonDelete_Click" />
    <dx:ASPxButton ID="ASPxButtonSave" runat="server" OnClick="ASPxButtonSave_Click" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxButton ID="ButtonDelete" runat="server" OnClick="ButtonDelete_Click" />
    <dx:ASPxButton ID="Button1" runat="server" OnClick="Button1_Click" />
    <dx:ASPxButton ID="ButtonRefreshData" runat="server" OnClick="ButtonRefreshData_Click" />
</asp:Content>
