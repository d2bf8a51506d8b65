<%@ Page Language="C#" Inherits="time.track_portal.Temperature.DashTemperatureSource" %>
<script type="text/javascript">
    var dataSourceMoviments = [<%= dataSourceMoviments %>];
</script>
