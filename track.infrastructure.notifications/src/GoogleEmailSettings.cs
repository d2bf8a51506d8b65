/*
 * Holds the Google client credentials, refresh token and sender identity, and its two methods
 * classify AuthMode.
 */
namespace track.infrastructure.notifications
{
    public class GoogleEmailSettings
    {
        public EmailAuthMode AuthMode { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string RefreshToken { get; set; }

        public string FromEmail { get; set; }

        public string FromName { get; set; }

        /// <summary>
        /// True only for GoogleSmtpOAuth and GoogleGmailApiDelegated; all other modes, including
        /// the Office 365 ones, give false.
        /// </summary>
        public bool RequiresRefreshToken()
        {
            return AuthMode == EmailAuthMode.GoogleSmtpOAuth
                || AuthMode == EmailAuthMode.GoogleGmailApiDelegated;
        }

        public bool UsesGmailApi()
        {
            return AuthMode == EmailAuthMode.GoogleGmailApiDelegated;
        }
    }
}
