<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="MaterialRequestDetails" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ButtonBack" runat="server" OnClick="ButtonCancel_Click" />
    <dx:ASPxButton ID="ButtonSave" runat="server" OnClick="ButtonNew_Click" />
    <dx:ASPxLabel ID="ASPxLabelDep" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" Type="DepartmentsEmployees" AllowFocusedNode="true" />
    <dx:ASPxLabel ID="ASPxLabelSize" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxSize" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMaterialRequestOptions" runat="server" />
    <dx:ASPxComboBox ID="ASPxComboBoxMaterialRequestOptions" runat="server" ValueField="Id" TextField="Name" />
    <dx:ASPxLabel ID="ASPxLabelQuantity" runat="server" />
    <dx:ASPxTextBox ID="ASPxTextBoxQuantity" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelDescription" runat="server" />
    <dx:ASPxMemo ID="ASPxMemoDescription" runat="server" />
    <asp:Label ID="LabelMessages" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMessage" runat="server" />
    <dx:ASPxTextBox ID="ASPxTexTBoxMessage" runat="server" />
    <dx:ASPxButton ID="ASPxButtonAddMessage" runat="server" OnClick="ASPxButtonAddMessage_Click" />
    <dx:ASPxGridView ID="ASPxGridViewMaterialRequestMessages" runat="server" KeyFieldName="IdEmployees">
        <Columns>
            <dx:GridViewDataComboBoxColumn FieldName="IdEmployees" Name="IdEmployees" Visible="false" PropertiesComboBox-ValueField="IdEmployees" PropertiesComboBox-TextField="Name" PropertiesComboBox-ValueType="System.Guid" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
            <dx:GridViewDataTextColumn FieldName="Message" Name="Message" />
            <dx:GridViewDataTextColumn Name="T3"><DataItemTemplate><asp:ImageButton ID="ImageButtonDownload" runat="server" OnCommand="ImageButtonDownload_Command" CommandArgument='<%# Container.KeyValue %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
        </Columns>
    </dx:ASPxGridView>
    <asp:Label ID="LabelFiles" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewMaterialRequestFiles" runat="server" KeyFieldName="IdMaterialRequest">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="FileName" Name="FileName" />
            <dx:GridViewDataTextColumn FieldName="IdMaterialRequest" Name="IdMaterialRequest" Visible="false" />
            <dx:GridViewDataCheckColumn FieldName="IsNew" Name="IsNew" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxUploadControl ID="UploadControl" runat="server" OnFileUploadComplete="UploadFile" />
</asp:Content>
