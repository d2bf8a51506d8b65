<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ExpenseDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonCancel_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployee" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="DepartmentsEmployees" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="ASPxLabelValue" runat="server" />
    <dx:ASPxSpinEdit ID="ASPxSpinEditRequestedValue" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelExpenseTypes" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxExpenseTypes" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelRequestDate" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditRequestDate" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoDescription" runat="server" />
    <asp:Label ID="LabelFiles" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewExpenseAttachments" runat="server" KeyFieldName="Id">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="Id" Name="Id" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="FileName" Name="FileName" />
            <dx:GridViewDataCheckColumn FieldName="IsDeleted" Name="IsDeleted" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn Name="T4"><DataItemTemplate><asp:ImageButton ID="ImageButtonDownload" runat="server" OnCommand="ImageButtonDownload_Command" CommandArgument='<%# Container.KeyValue %>' /><asp:ImageButton ID="ImageButtonDelete" runat="server" OnCommand="ImageButtonDelete_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadFile" />
</asp:Content>
