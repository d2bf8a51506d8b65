<%@ Control Language="C#" Inherits="time.track_portal.Common_Loading" %>
<asp:UpdateProgress ID="UpdateProgressPage" runat="server">
    <ProgressTemplate>
        <div class="loading">...</div>
    </ProgressTemplate>
</asp:UpdateProgress>
