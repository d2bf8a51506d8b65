<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="AuxiliaryTables_Contingents" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxButton ID="ASPxButtonDelete" runat="server" OnClick="ASPxButtonDelete_Click" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowInserting="ASPxGridView1_RowInserting" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" KeyFieldName="IdContingent">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" ShowSelectCheckbox="true" />
            <dx:GridViewDataTextColumn FieldName="IdContingent" Name="IdContingent" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="CalcValues" Name="CalcValues" />
            <dx:GridViewDataTextColumn FieldName="Code" Name="Code" />
            <dx:GridViewDataTextColumn FieldName="DaysOrHours" Name="DaysOrHours" />
            <dx:GridViewDataTextColumn FieldName="Description" Name="Description" />
            <dx:GridViewDataTextColumn FieldName="FixedValue" Name="FixedValue" />
            <dx:GridViewDataCheckColumn FieldName="IsOfficialHoliday" Name="IsOfficialHoliday" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="Period" Name="Period" />
        </Columns>
    </dx:ASPxGridView>
</asp:Content>
