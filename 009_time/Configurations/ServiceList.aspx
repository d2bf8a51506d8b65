<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ServiceList" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxGridView ID="ASPxGridView1" runat="server" OnRowDeleting="ASPxGridView1_RowDeleting" OnRowUpdating="ASPxGridView1_RowUpdating" OnRowValidating="ASPxGridView1_RowValidating" OnInitNewRow="ASPxGridView1_InitNewRow" OnRowInserting="ASPxGridView1_RowInserting" OnDataBound="ASPxListBoxDaysToRepeat_DataBound" KeyFieldName="IdCloudServiceType">
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowNewButtonInHeader="true" ShowEditButton="true" ShowDeleteButton="true" />
            <dx:GridViewDataTextColumn FieldName="IdCloudServiceType" Name="IdCloudServiceType" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="IdCloudService" Name="IdCloudService" />
            <dx:GridViewDataTextColumn FieldName="TimeDateTime" Name="TimeDateTime" />
            <dx:GridViewDataTextColumn FieldName="Date" Name="Date" />
            <dx:GridViewDataTextColumn FieldName="Active" Name="Active" />
            <dx:GridViewDataTextColumn FieldName="Repeat" Name="Repeat" />
            <dx:GridViewDataTextColumn FieldName="NumberDaysBack" Name="NumberDaysBack" />
            <dx:GridViewDataTextColumn FieldName="RepeatTime" Name="RepeatTime" />
            <dx:GridViewDataTextColumn FieldName="TimeToRepeatDateTime" Name="TimeToRepeatDateTime" />
            <dx:GridViewDataTextColumn FieldName="RepeatDurationDateTime" Name="RepeatDurationDateTime" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeat" Name="DaysToRepeat" />
            <dx:GridViewDataTextColumn FieldName="DaysToRepeatString" Name="DaysToRepeatString"><EditItemTemplate><dx:ASPxListBox ID="ASPxListBoxDaysToRepeat" runat="server" /></EditItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonNew" runat="server" OnClick="ButtonNew_Click" />
</asp:Content>
