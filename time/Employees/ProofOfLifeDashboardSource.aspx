<%@ Page Language="C#" Inherits="time.track_portal.Temperature.ProofOfLifeDashboardSource" %>
<script type="text/javascript">
    var dataSourceProofOfLife = [<%= dataSourceProofOfLife %>];
    var dataSourceProofOfLifePie = [<%= dataSourceProofOfLifePie %>];
    var dataSourceProofOfLifeLine = [<%= dataSourceProofOfLifeLine %>];
    var dataSourceProofOfLifeBar = [<%= dataSourceProofOfLifeBar %>];
</script>
