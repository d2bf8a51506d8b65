namespace track.infrastructure.notifications
{
    /// <summary>
    /// How e-mail is sent: classic SMTP login, OAuth over SMTP (Office 365, Google), Microsoft
    /// Graph with application or delegated rights, or the Gmail API. Stored by name
    /// (EmailAuthModeParser).
    /// </summary>
    public enum EmailAuthMode
    {
        ClassicSmtp,
        Office365SmtpOAuth,
        Office365GraphApp,
        Office365GraphDelegated,
        GoogleSmtpOAuth,
        GoogleGmailApiDelegated
    }
}
