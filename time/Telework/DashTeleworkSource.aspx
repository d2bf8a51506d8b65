<%@ Page Language="C#" Inherits="time.track_portal.Telework.DashTeleworkSource" %>
<script type="text/javascript">
    var dataSourceMoviments = [<%= dataSourceMoviments %>];
</script>
