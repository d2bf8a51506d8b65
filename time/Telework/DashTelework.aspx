<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Common_DashTelework" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <dx:ASPxDateEdit ID="ASPxDateEditDatedashboard" runat="server" OnDateChanged="ASPxDateEditDateDashTelework_DateChanged" />
    <div id="divOnlineTelework" runat="server"></div>
    <dx:ASPxLabel ID="PageHeaderLabel" runat="server" />
    <script type="text/javascript">
        // The chosen day's entries among the source page's telework movements, one line each, under the online count.
        function LoadDashTelework() {
            var day = document.getElementById('<%= ASPxDateEditDatedashboard.ClientID %>').value;
            var div = document.getElementById('<%= divOnlineTelework.ClientID %>');
            fetch('DashTeleworkSource.aspx').then(function (r) { return r.text(); }).then(function (text) {
                var list = div.querySelector('ul') || div.appendChild(document.createElement('ul'));
                list.innerHTML = '';
                JSON.parse(text.match(/dataSourceMoviments = (\[.*\]);/)[1]).forEach(function (m) {
                    if (m.MovimentDate == day)
                        list.appendChild(document.createElement('li')).textContent = m.MovimentHour + ' ' + m.Name + ' ' + m.MovimentType + ' ' + m.Schedule + ' ' + m.Coordinates;
                });
                if (!list.firstChild) list.appendChild(document.createElement('li')).textContent = '<%= textNoData %>';
            });
        }
        document.getElementById('<%= ASPxDateEditDatedashboard.ClientID %>').addEventListener('change', LoadDashTelework);
        LoadDashTelework();
    </script>
</asp:Content>
