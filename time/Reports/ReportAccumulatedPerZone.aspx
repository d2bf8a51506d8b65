<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="ReportAccumulatedPerZone" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxButton ID="ASPxButtonReport" runat="server" OnClick="ButtonGenerateReport_Click" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxDropDownEdit ID="ASPxDropDownEdit1" runat="server"><DropDownWindowTemplate><dx:ASPxListBox ID="listBox" runat="server" ClientSideEvents-GotFocus="function(s) { s.allSelected = s.options[0].selected; }" ClientSideEvents-SelectedIndexChanged="OnZonesSelectionChanged" /></DropDownWindowTemplate></dx:ASPxDropDownEdit>
    <dx:ASPxLabel ID="ASPxLabel3" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit1" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel2" runat="server" />
    <dx:ASPxDateEdit ID="ASPxDateEdit2" runat="server" />
    <dx:ASPxWebDocumentViewer ID="ASPxWebDocumentViewer1" runat="server" />
    <script type="text/javascript">
        // The first item, "All", selects every zone, and clearing it (all zones chosen) clears them; "All" stays chosen while every zone is.
        function OnZonesSelectionChanged(s) {
            var all = s.options[0], zones = Array.prototype.slice.call(s.options, 1);
            var chosen = zones.filter(function (o) { return o.selected; }).length;
            if (all.selected && (!s.allSelected || chosen == 0))
                zones.forEach(function (o) { o.selected = true; });
            else if (!all.selected && s.allSelected && chosen == zones.length)
                zones.forEach(function (o) { o.selected = false; });
            else
                all.selected = chosen == zones.length;
            s.allSelected = all.selected;
        }
    </script>
</asp:Content>
