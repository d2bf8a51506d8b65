/*
 * Turns the flat ParameterSettings record into an EmailConfig with one nested settings object per
 * transport, or copies and adjusts that record. FromParameters parses the auth mode once and
 * copies it into both the Office365 and Google objects, where EmailServiceMailKit reads it to
 * decide whether to use XOAUTH2. For the two SMTP OAuth modes it replaces the stored server, port
 * and TLS flags with fixed provider values, and the two Apply methods write those same values into
 * a record. Clone gives an independent copy that can be changed without touching the caller's
 * object.
 */
namespace track.infrastructure.notifications
{
    /// <summary>
    /// EmailSendService reads AuthMode to pick a transport; the sub-objects start non-null, but
    /// their setters can replace them with null.
    /// </summary>
    public class EmailConfig
    {
        public EmailAuthMode AuthMode { get; set; }

        public SmtpConfig Smtp { get; set; } = new SmtpConfig();

        public Office365EmailSettings Office365 { get; set; } = new Office365EmailSettings();

        public GoogleEmailSettings Google { get; set; } = new GoogleEmailSettings();
    }

    public static class EmailConfigFactory
    {
        /// <summary>
        /// Makes a deep copy through a Newtonsoft.Json round trip, so only the members Newtonsoft
        /// serializes survive; a null input yields a fresh default instance rather than null.
        /// </summary>
        public static track.application.Dtos.Helpers.ParameterSettings Clone(track.application.Dtos.Helpers.ParameterSettings parameters)
        {
            if (parameters == null)
            {
                return new track.application.Dtos.Helpers.ParameterSettings();
            }

            var json = Newtonsoft.Json.JsonConvert.SerializeObject(parameters);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<track.application.Dtos.Helpers.ParameterSettings>(json);
        }

        /// <summary>
        /// A null input gives an EmailConfig with the default AuthMode and newly constructed
        /// sub-objects, not null.
        /// </summary>
        public static EmailConfig FromParameters(track.application.Dtos.Helpers.ParameterSettings parameters)
        {
            if (parameters == null)
            {
                return new EmailConfig();
            }

            var authMode = EmailAuthModeParser.Parse(parameters.EmailAuthMode);
            // The sender address falls back to the login when SmtpEmail is blank, and the result
            // feeds Smtp.Email and both FromEmail values.
            var smtpEmail = string.IsNullOrWhiteSpace(parameters.SmtpEmail)
                ? parameters.SmtpLogin
                : parameters.SmtpEmail;

            var smtpServer = parameters.SmtpServer ?? string.Empty;
            var smtpPort = parameters.SmtpPort;
            var smtpSsl = parameters.SmtpSsl;
            var smtpRelay = parameters.SmtpRelay;
            var smtpUseCredentials = parameters.SmtpUseCredentials;

            // In this mode the stored server, port, TLS, credential and relay values are ignored.
            // Port 587 with Ssl true later maps to STARTTLS in EmailServiceMailKit, and Relay
            // false keeps authentication enabled.
            if (authMode == EmailAuthMode.Office365SmtpOAuth)
            {
                smtpServer = "smtp.office365.com";
                smtpPort = 587;
                smtpSsl = true;
                smtpUseCredentials = true;
                smtpRelay = false;
            }
            else if (authMode == EmailAuthMode.GoogleSmtpOAuth)
            {
                smtpServer = "smtp.gmail.com";
                smtpPort = 587;
                smtpSsl = true;
                smtpUseCredentials = true;
                smtpRelay = false;
            }

            // Every string is coalesced to empty, so none of these string properties is null after
            // this call; Timeout and SendInHtml are copied unchanged.
            return new EmailConfig
            {
                AuthMode = authMode,
                Smtp = new SmtpConfig
                {
                    Server = smtpServer,
                    Port = smtpPort,
                    Ssl = smtpSsl,
                    Relay = smtpRelay,
                    UseCredentials = smtpUseCredentials,
                    Login = parameters.SmtpLogin ?? string.Empty,
                    Password = parameters.SmtpPassword ?? string.Empty,
                    Email = smtpEmail ?? string.Empty,
                    Name = parameters.SmtpName ?? string.Empty,
                    Timeout = parameters.SmtpTimeout,
                    SendInHtml = parameters.SendEmailsInHtml
                },
                Office365 = new Office365EmailSettings
                {
                    AuthMode = authMode,
                    TenantId = parameters.Office365TenantId ?? string.Empty,
                    ClientId = parameters.Office365ClientId ?? string.Empty,
                    ClientSecret = parameters.Office365ClientSecret ?? string.Empty,
                    RefreshToken = parameters.Office365RefreshToken ?? string.Empty,
                    FromEmail = smtpEmail ?? string.Empty,
                    FromName = parameters.SmtpName ?? string.Empty
                },
                Google = new GoogleEmailSettings
                {
                    AuthMode = authMode,
                    ClientId = parameters.GoogleClientId ?? string.Empty,
                    ClientSecret = parameters.GoogleClientSecret ?? string.Empty,
                    RefreshToken = parameters.GoogleRefreshToken ?? string.Empty,
                    FromEmail = smtpEmail ?? string.Empty,
                    FromName = parameters.SmtpName ?? string.Empty
                }
            };
        }

        /// <summary>
        /// Writes into the record itself the same fixed values that FromParameters forces for
        /// Office365SmtpOAuth; a null record is ignored.
        /// </summary>
        public static void ApplyOffice365SmtpDefaults(
            track.application.Dtos.Helpers.ParameterSettings parameters)
        {
            if (parameters == null)
            {
                return;
            }

            parameters.SmtpServer = "smtp.office365.com";
            parameters.SmtpPort = 587;
            parameters.SmtpSsl = true;
            parameters.SmtpUseCredentials = true;
            parameters.SmtpRelay = false;
        }

        /// <summary>
        /// Google counterpart of ApplyOffice365SmtpDefaults, matching the GoogleSmtpOAuth branch of
        /// FromParameters.
        /// </summary>
        public static void ApplyGoogleSmtpDefaults(
            track.application.Dtos.Helpers.ParameterSettings parameters)
        {
            if (parameters == null)
            {
                return;
            }

            parameters.SmtpServer = "smtp.gmail.com";
            parameters.SmtpPort = 587;
            parameters.SmtpSsl = true;
            parameters.SmtpUseCredentials = true;
            parameters.SmtpRelay = false;
        }
    }
}
