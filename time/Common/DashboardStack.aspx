<%@ Page Language="C#" MasterPageFile="~/MasterPages/Site.master" Inherits="Common_DashboardStack" Title="Dashboard" %>
<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" runat="server">
    <asp:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <div class="dashboard">
                <% if (showWidgetMoviments) { %>
                <div class="widget" id="widgetMoviments"><h3><%: titleMoviments %></h3></div>
                <% } %>
                <% if (showWidgetMonthResume) { %>
                <div class="widget" id="widgetMonthResume"><h3><%: titleMonthlyResume %></h3></div>
                <% } %>
                <% if (showWidgetWeekSchedule) { %>
                <div class="widget" id="widgetWeekSchedule"><h3><%: titleWeeklySchedule %></h3></div>
                <% } %>
                <% if (showWidgetVacations) { %>
                <div class="widget" id="widgetVacations"><h3><%: titleVacation %></h3></div>
                <% } %>
                <% if (showWidgetBirthdays) { %>
                <div class="widget" id="widgetBirthdays"><h3><%: titleBithdays %></h3></div>
                <% } %>
                <% if (showWidgetOccupation) { %>
                <div class="widget" id="widgetOccupation"><h3><%: titleStatistics %></h3></div>
                <% } %>
                <% if (showWidgetPerformance) { %>
                <div class="widget" id="widgetPerformance"><h3><%: titlePerformanceIndicators %></h3></div>
                <% } %>
                <% if (showWidgetAlerts) { %>
                <div class="widget" id="widgetAlerts"><h3><%: titleAlerts %></h3></div>
                <% } %>
                <% if (showWidgetNews) { %>
                <div class="widget" id="widgetNews"><h3><%: titleNews %></h3><div id="newsDiv" runat="server"></div></div>
                <% } %>
                <% if (showWidgetMail) { %>
                <div class="widget" id="widgetMail"><h3><%: titleMail %></h3></div>
                <% } %>
                <% if (showWidgetComms) { %>
                <div class="widget" id="widgetComms"><h3><%: titleComms %></h3></div>
                <% } %>
                <% if (showWidgetDevices) { %>
                <div class="widget" id="widgetDevices"><h3><%: titleDevices %></h3></div>
                <% } %>
                <% if (showWidgetExceptions) { %>
                <div class="widget" id="widgetExceptions"><h3><%: titleExceptions %></h3></div>
                <% } %>
                <% if (showWidgetOccupationDevice) { %>
                <div class="widget" id="widgetOccupationDevice"><h3><%: titleOccupationDevice %></h3></div>
                <% } %>
                <% if (showWidgetAudit) { %>
                <div class="widget" id="widgetAudit"><h3><%: titleAudit %></h3></div>
                <% } %>
                <% if (showWidgetOccupationZones) { %>
                <div class="widget" id="widgetOccupationZones"><h3><%: titleOccupationZones %></h3></div>
                <% } %>
                <% if (showWidgetContingents) { %>
                <div class="widget" id="widgetContingents"><h3><%: titleContingents %></h3></div>
                <% } %>
            </div>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
