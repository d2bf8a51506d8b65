<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Common_DashTemperature" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <dx:ASPxImage ID="PageHeaderImage" runat="server" />
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <dx:ASPxLabel ID="ASPxLabel1" runat="server" />
    <dx:ASPxRadioButtonList ID="ASPxRadioButtonList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ASPxRadioButtonList_SelectedIndexChanged"><Items><dx:ListEditItem Value="0" /><dx:ListEditItem Value="1" /><dx:ListEditItem Value="2" /></Items></dx:ASPxRadioButtonList>
    <div id="divOnlineTemperatureNormal" runat="server"></div>
    <div id="divOnlineTemperatureElevated" runat="server"></div>
    <dx:ASPxDateEdit ID="ASPxDateEditDateDashTemperature" runat="server" OnDateChanged="ASPxDateEditDateDashTemperature_DateChanged" />
    <div id="divTemperatureRecords"></div>
    <script type="text/javascript">
        // Today's readings from the source page (filtered there by the chosen option), one line each, in the class and colour the source gives.
        function LoadDataUpdateCharts() {
            var div = document.getElementById('divTemperatureRecords');
            fetch('DashTemperatureSource.aspx').then(function (r) { return r.text(); }).then(function (text) {
                div.innerHTML = '';
                JSON.parse(text.match(/dataSourceMoviments = (\[.*\]);/)[1]).forEach(function (m) {
                    var item = div.appendChild(document.createElement('div'));
                    item.className = m.divMovimentType;
                    item.style.color = m.EmployeeClass;
                    item.textContent = m.MovimentHour + ' ' + m.Temperature + ' ' + m.Device;
                });
                if (!div.firstChild) div.textContent = '<%= textNoData %>';
            });
        }
        LoadDataUpdateCharts();
    </script>
</asp:Content>
