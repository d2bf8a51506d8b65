<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="TruckStationConvert" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonConsult" runat="server" OnClick="ASPxButtonConsult_Click" />
    <dx:ASPxLabel ID="ASPxLabelEmployees" runat="server" />
    <uc:SelectionTree ID="SelectionTree" runat="server" />
    <dx:ASPxLabel ID="ASPxLabelMonth" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEditMonth" runat="server" />
    <dx:ASPxGridView ID="ASPxGridViewTruckStation" runat="server" OnCustomButtonInitialize="ASPxGridViewTruckStation_CustomButtonInitialize" OnCustomCallback="ASPxGridViewTruckStation_CustomCallback" KeyFieldName="IdEmployee">
        <ClientSideEvents CustomButtonClick="OnCustomButtonClick" />
        <Columns>
            <dx:GridViewCommandColumn Name="buttons" Caption="" ShowSelectCheckbox="true">
                <CustomButtons>
                    <dx:GridViewCommandColumnCustomButton ID="convertTruckStationButton" Text="Convert to truck station" />
                    <dx:GridViewCommandColumnCustomButton ID="unconvertTruckStationButton" Text="Unconvert from truck station" />
                </CustomButtons>
            </dx:GridViewCommandColumn>
            <dx:GridViewDataTextColumn FieldName="IdEmployee" Name="IdEmployee" Visible="false" />
            <dx:GridViewDataTextColumn FieldName="Number" Name="Number" />
            <dx:GridViewDataTextColumn FieldName="Name" Name="Name" />
            <dx:GridViewDataTextColumn FieldName="DepartmentName" Name="DepartmentName" />
            <dx:GridViewDataTextColumn FieldName="ApprovedWeekdayDisplay" Name="ApprovedWeekdayDisplay" />
            <dx:GridViewDataTextColumn FieldName="ApprovedSaturdayDisplay" Name="ApprovedSaturdayDisplay" />
            <dx:GridViewDataTextColumn FieldName="RemainingWeekdayDisplay" Name="RemainingWeekdayDisplay" />
            <dx:GridViewDataTextColumn FieldName="RemainingSaturdayDisplay" Name="RemainingSaturdayDisplay" />
            <dx:GridViewDataTextColumn FieldName="MaxConvertibleCount" Name="MaxConvertibleCount" />
            <dx:GridViewDataTextColumn FieldName="TruckStationConvertedCount" Name="TruckStationConvertedCount" />
            <dx:GridViewDataTextColumn FieldName="AllDaysClosedInMonth" Name="AllDaysClosedInMonth" />
        </Columns>
    </dx:ASPxGridView>
    <dx:ASPxButton ID="ASPxButtonUnconvert" runat="server" OnClick="ASPxButtonUnconvert_Click" />
    <dx:ASPxButton ID="ASPxButtonConvert" runat="server" OnClick="ASPxButtonConvert_Click" />
    <asp:HiddenField ID="HiddenConvertConfirmMessage" runat="server" />
    <asp:HiddenField ID="HiddenUnconvertConfirmMessage" runat="server" />
    <script type="text/javascript">
        // A row's convert and unconvert buttons convert or unconvert its employee through the grid's callback ("convert:" or "unconvert:" and the row's key, IdEmployee).
        function OnCustomButtonClick(s, e) {
            if (e.buttonID == 'convertTruckStationButton') s.PerformCallback('convert:' + s.GetRowKey(e.visibleIndex));
            if (e.buttonID == 'unconvertTruckStationButton') s.PerformCallback('unconvert:' + s.GetRowKey(e.visibleIndex));
        }
    </script>
</asp:Content>
