/*
 * Sends mail with the SmtpClient of MailKit, optionally authenticating with an XOAUTH2 access
 * token. Both public async overloads and the blocking SendEmail funnel into
 * SendEmailInternalAsync. It validates the input, gets a token when the Office365 or Google
 * settings carry an SMTP OAuth mode, builds the MimeMessage, then connects, authenticates, sends
 * and disconnects. BuildMessage filters recipients and embeds data-URI images as linked resources,
 * and ResolveSecureSocketOptions picks the TLS mode. Exceptions after the token step are logged
 * and return false.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    public static class EmailServiceMailKit
    {
        public static bool SendEmail(SmtpConfig config, string subject, string body, string emailsToSend, string attachPath)
        {
            // Blocking wrapper over the SmtpConfig overload, so it never uses OAuth.
            return SendEmailAsync(config, subject, body, emailsToSend, attachPath).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Sends an e-mail through MailKit. When <paramref name="config"/>.AuthMode is
        /// <see cref="EmailAuthMode.Office365SmtpOAuth"/> or <see cref="EmailAuthMode.GoogleSmtpOAuth"/>,
        /// the MailKit client is connected in XOAUTH2 mode using an access token obtained from
        /// Microsoft Entra ID (see <see cref="Office365TokenProvider"/>) or Google
        /// (see <see cref="GoogleTokenProvider"/>). Otherwise classic SMTP settings are used.
        /// </summary>
        public static Task<bool> SendEmailAsync(EmailConfig config, string subject, string body, string emailsToSend, string attachPath, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null EmailConfig goes through the SmtpConfig path with a null config, which
            // returns false for empty recipients and otherwise logs and returns true.
            if (config == null)
            {
                return Task.FromResult(SendEmail(null, subject, body, emailsToSend, attachPath));
            }

            return SendEmailInternalAsync(config.Smtp, config.Office365, config.Google, subject, body, emailsToSend, attachPath, cancellationToken);
        }

        public static Task<bool> SendEmailAsync(SmtpConfig config, string subject, string body, string emailsToSend, string attachPath, CancellationToken cancellationToken = default(CancellationToken))
        {
            // No Office365 or Google settings are passed, so only login and password
            // authentication is possible here.
            return SendEmailInternalAsync(config, null, null, subject, body, emailsToSend, attachPath, cancellationToken);
        }

        private static async Task<bool> SendEmailInternalAsync(
            SmtpConfig config,
            Office365EmailSettings office365,
            GoogleEmailSettings google,
            string subject,
            string body,
            string emailsToSend,
            string attachPath,
            CancellationToken cancellationToken)
        {
            // Uses the same return convention as the other senders: false when there are no
            // recipients, true for a send skipped because the config or host is missing.
            if (string.IsNullOrEmpty(emailsToSend))
            {
                return false;
            }

            if (config == null)
            {
                AppLog.Log.Error("Error send email (MailKit): smtp config is null.");
                return true;
            }

            if (string.IsNullOrWhiteSpace(config.Server))
            {
                AppLog.Log.Warn("Skipping email send (MailKit) because SMTP host is empty.");
                return true;
            }

            // OAuth is chosen by the sub-settings' own AuthMode, and Office 365 wins if both
            // qualify. Configs from EmailConfigFactory.FromParameters carry the same mode in both
            // objects, so at most one flag is true there.
            bool useOffice365OAuth = office365 != null &&
                            office365.AuthMode == EmailAuthMode.Office365SmtpOAuth;
            bool useGoogleOAuth = google != null &&
                            google.AuthMode == EmailAuthMode.GoogleSmtpOAuth;
            bool useOAuth = useOffice365OAuth || useGoogleOAuth;

            string oauthAccessToken = null;
            string oauthEmail = string.Empty;
            if (useOffice365OAuth)
            {
                // The token is requested before the try block, so anything the provider throws is
                // not converted to false here.
                oauthAccessToken = await Office365TokenProvider.GetAccessTokenAsync(office365, cancellationToken).ConfigureAwait(false);
                // The XOAUTH2 user is FromEmail if set, else Login, else Email; because ?? only
                // skips null, an empty Login is chosen over Email.
                oauthEmail = !string.IsNullOrWhiteSpace(office365.FromEmail)
                    ? office365.FromEmail.Trim()
                    : (config.Login ?? config.Email ?? string.Empty).Trim();
            }
            else if (useGoogleOAuth)
            {
                oauthAccessToken = await GoogleTokenProvider.GetAccessTokenAsync(google, cancellationToken).ConfigureAwait(false);
                oauthEmail = !string.IsNullOrWhiteSpace(google.FromEmail)
                    ? google.FromEmail.Trim()
                    : (config.Login ?? config.Email ?? string.Empty).Trim();
            }

            // A missing token fails the send before any connection is opened.
            if (useOAuth && string.IsNullOrEmpty(oauthAccessToken))
            {
                AppLog.Log.Error("Error send email (MailKit): OAuth access token unavailable.");
                return false;
            }

            try
            {
                // The message is built before connecting, so one with no valid recipients returns
                // true without touching the server. An unreadable attachment throws here and is
                // caught as false.
                var message = BuildMessage(config, subject, body, emailsToSend, attachPath);
                if (message == null)
                {
                    return true;
                }

                // Converts seconds to milliseconds with a 10-second floor, so Timeout 0 gives
                // 10000 ms.
                int sendTimeout = config.Timeout * 1000; // ms
                if (sendTimeout < 10000)
                {
                    sendTimeout = 10000;
                }

                using (var client = new SmtpClient())
                {
                    client.Timeout = sendTimeout;
                    // Accepts the server certificate only when no SSL policy errors were reported;
                    // this callback is set on this client only, not process-wide.
                    client.ServerCertificateValidationCallback =
                        delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
                        {
                            return sslPolicyErrors == SslPolicyErrors.None;
                        };

                    AppLog.Log.Info(
                        string.Format(
                            "SMTP (MailKit) connecting: host={0}, port={1}, ssl={2}, relay={3}, auth={4}, oauth={5}",
                            config.Server,
                            config.Port,
                            config.Ssl,
                            config.Relay,
                            config.UseCredentials,
                            useOAuth));

                    var options = ResolveSecureSocketOptions(config);
                    await client.ConnectAsync(config.Server, config.Port, options, cancellationToken).ConfigureAwait(false);

                    // A relay never authenticates, even in OAuth mode. Otherwise OAuth takes
                    // precedence, and password authentication also needs UseCredentials and a
                    // non-empty Login.
                    if (!config.Relay && (config.UseCredentials || useOAuth))
                    {
                        if (useOAuth)
                        {
                            var oauthSasl = new SaslMechanismOAuth2(oauthEmail, oauthAccessToken);
                            await client.AuthenticateAsync(oauthSasl, cancellationToken).ConfigureAwait(false);
                        }
                        else if (!string.IsNullOrEmpty(config.Login))
                        {
                            await client
                                .AuthenticateAsync(
                                    config.Login,
                                    config.Password ?? string.Empty,
                                    cancellationToken)
                                .ConfigureAwait(false);
                        }
                    }

                    AppLog.Log.Info("mail (MailKit): " + config.Email);
                    AppLog.Log.Info("emailsToSend (MailKit): " + emailsToSend);

                    await client.SendAsync(message, cancellationToken).ConfigureAwait(false);
                    // Sends QUIT before closing; the using block disposes the client even when a
                    // step above throws.
                    await client.DisconnectAsync(true, cancellationToken).ConfigureAwait(false);
                }

                return true;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error send email (MailKit): ", ex);
            }

            return false;
        }

        /// <summary>
        /// Returns null when no recipient survives filtering, which the caller treats as nothing to
        /// send.
        /// </summary>
        private static MimeMessage BuildMessage(SmtpConfig config, string subject, string body, string emailsToSend, string attachPath)
        {
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress(config.Name ?? string.Empty, config.Email));

            string[] mails = emailsToSend.Split(new char[] { ';' });
            foreach (string rawEmail in mails)
            {
                // Each entry is trimmed and entries under six characters are dropped. Unparseable
                // entries are logged and skipped, so one bad address does not fail the whole send.
                var email = (rawEmail ?? string.Empty).Trim();
                if (email.Length < 6)
                {
                    continue;
                }

                try
                {
                    message.To.Add(MailboxAddress.Parse(email));
                }
                catch (ParseException parseEx)
                {
                    AppLog.Log.Warn(
                        "Skipping invalid recipient '" + email + "' (MailKit): " + parseEx.Message);
                }
            }

            if (message.To.Count == 0)
            {
                AppLog.Log.Warn("No valid recipients for email (MailKit). Nothing to send.");
                return null;
            }

            message.Subject = subject ?? string.Empty;

            var builder = new BodyBuilder();
            // HTML bodies go through this same builder, so data-URI images become linked resources
            // of this message; plain text is used verbatim.
            if (config.SendInHtml)
            {
                builder.HtmlBody = EmailLinkedResourceHelper.EmbedDataImagesAsLinkedResources(builder, body ?? string.Empty);
            }
            else
            {
                builder.TextBody = body ?? string.Empty;
            }

            if (!string.IsNullOrEmpty(attachPath))
            {
                // BodyBuilder reads the file from this path, so a missing file throws and the
                // caller returns false.
                builder.Attachments.Add(attachPath);
            }

            message.Body = builder.ToMessageBody();
            return message;
        }

        /// <summary>
        /// Maps the SMTP flags to MailKit's TLS mode: no TLS for a relay, implicit TLS on 465,
        /// required STARTTLS on other SSL ports, and Auto otherwise.
        /// </summary>
        private static SecureSocketOptions ResolveSecureSocketOptions(SmtpConfig config)
        {
            // Relay takes precedence over Ssl, so a relay on port 465 with Ssl set still connects
            // without TLS.
            if (config.Relay)
            {
                return SecureSocketOptions.None;
            }

            if (config.Ssl)
            {
                // Port 465 -> SslOnConnect (implicit TLS); other ports -> STARTTLS, which the server must offer.
                return config.Port == 465
                    ? SecureSocketOptions.SslOnConnect
                    : SecureSocketOptions.StartTls;
            }

            // Auto lets MailKit decide from the port and from what the server offers.
            return SecureSocketOptions.Auto;
        }
    }
}
