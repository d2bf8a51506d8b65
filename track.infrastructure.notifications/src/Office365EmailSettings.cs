namespace track.infrastructure.notifications
{
    /// <summary>
    /// Microsoft Entra ID application and sender used by the Office 365 modes (OAuth SMTP and
    /// Graph).
    /// </summary>
    public class Office365EmailSettings
    {
        public EmailAuthMode AuthMode { get; set; }

        public string TenantId { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string RefreshToken { get; set; }

        public string FromEmail { get; set; }

        public string FromName { get; set; }
    }
}
