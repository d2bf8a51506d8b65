/*
 * Chooses a transport from config.AuthMode and forwards the message to it. The two Graph modes go
 * to Office365GraphEmailService and the Gmail API mode to GoogleGmailApiEmailService. The two SMTP
 * OAuth modes go to the EmailConfig overload of MailKit, and every other mode goes to plain
 * MailKit SMTP with only config.Smtp. The API paths take the sender name and address from
 * config.Smtp when their own are blank. SendEmail and SendAlertEmail are blocking wrappers, and
 * SendAlertEmail also prepares HTML bodies first.
 */
using System.Threading;
using System.Threading.Tasks;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    public static class EmailSendService
    {
        public static bool SendEmail(
            EmailConfig config,
            string subject,
            string body,
            string emailsToSend,
            string attachPath)
        {
            // Blocks the calling thread until the async send completes; GetResult rethrows
            // exceptions unwrapped.
            return SendEmailAsync(config, subject, body, emailsToSend, attachPath).GetAwaiter().GetResult();
        }

        public static bool SendAlertEmail(
            EmailConfig config,
            string subject,
            string body,
            string emailsToSend,
            string attachPath,
            string portalUrl)
        {
            string preparedBody = body ?? string.Empty;
            // Captured so the finally block can restore the shared config after the HTML flag is
            // forced below.
            bool originalSendInHtml = config?.Smtp?.SendInHtml ?? false;
            try
            {
                // Only bodies that contain something tag-like are rewritten; plain text goes out
                // as is, with the caller's SendInHtml setting.
                if (EmailHtmlBodyPreparer.LooksLikeHtml(preparedBody))
                {
                    preparedBody = EmailHtmlBodyPreparer.Prepare(preparedBody, portalUrl);
                    if (config?.Smtp != null)
                    {
                        config.Smtp.SendInHtml = true;
                    }
                }

                return SendEmail(config, subject, preparedBody, emailsToSend, attachPath);
            }
            finally
            {
                // Runs even when sending throws, so the temporary SendInHtml = true never outlives
                // this call on the config object.
                if (config?.Smtp != null)
                {
                    config.Smtp.SendInHtml = originalSendInHtml;
                }
            }
        }

        public static async Task<bool> SendEmailAsync(
            EmailConfig config,
            string subject,
            string body,
            string emailsToSend,
            string attachPath,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Empty or null recipients return false, while a null config is logged and returns
            // true.
            if (string.IsNullOrEmpty(emailsToSend))
            {
                return false;
            }

            if (config == null)
            {
                AppLog.Log.Error("EmailSendService: config is null.");
                return true;
            }

            if ((config.AuthMode == EmailAuthMode.Office365GraphApp ||
                 config.AuthMode == EmailAuthMode.Office365GraphDelegated))
            {
                // When config.Office365 is set, the sender fallbacks below are written into that
                // same object, so they persist on the config after this call.
                var office365Settings = config.Office365 ?? new Office365EmailSettings();
                office365Settings.FromEmail = string.IsNullOrWhiteSpace(office365Settings.FromEmail)
                    ? config.Smtp?.Email
                    : office365Settings.FromEmail;
                office365Settings.FromName = string.IsNullOrWhiteSpace(office365Settings.FromName)
                    ? config.Smtp?.Name
                    : office365Settings.FromName;

                return await Office365GraphEmailService.SendEmailAsync(
                    office365Settings,
                    subject,
                    body,
                    emailsToSend,
                    attachPath,
                    config.Smtp?.SendInHtml ?? false,
                    cancellationToken).ConfigureAwait(false);
            }

            // The full EmailConfig is passed because the MailKit path reads Office365.AuthMode and
            // Google.AuthMode to decide on XOAUTH2.
            if (config.AuthMode == EmailAuthMode.Office365SmtpOAuth)
            {
                return await EmailServiceMailKit.SendEmailAsync(
                    config,
                    subject,
                    body,
                    emailsToSend,
                    attachPath,
                    cancellationToken).ConfigureAwait(false);
            }

            if (config.AuthMode == EmailAuthMode.GoogleGmailApiDelegated)
            {
                var googleSettings = config.Google ?? new GoogleEmailSettings();
                googleSettings.FromEmail = string.IsNullOrWhiteSpace(googleSettings.FromEmail)
                    ? config.Smtp?.Email
                    : googleSettings.FromEmail;
                googleSettings.FromName = string.IsNullOrWhiteSpace(googleSettings.FromName)
                    ? config.Smtp?.Name
                    : googleSettings.FromName;

                return await GoogleGmailApiEmailService.SendEmailAsync(
                    googleSettings,
                    subject,
                    body,
                    emailsToSend,
                    attachPath,
                    config.Smtp?.SendInHtml ?? false,
                    cancellationToken).ConfigureAwait(false);
            }

            if (config.AuthMode == EmailAuthMode.GoogleSmtpOAuth)
            {
                return await EmailServiceMailKit.SendEmailAsync(
                    config,
                    subject,
                    body,
                    emailsToSend,
                    attachPath,
                    cancellationToken).ConfigureAwait(false);
            }

            // ClassicSmtp and any other mode reach this point. Only config.Smtp is passed, so no
            // OAuth settings are available and MailKit authenticates with login and password, if
            // at all.
            return EmailServiceMailKit.SendEmail(config.Smtp, subject, body, emailsToSend, attachPath);
        }
    }
}
