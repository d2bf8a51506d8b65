/*
 * Sends one mail through the Gmail REST API. It checks the recipients and the sender, gets an
 * OAuth access token from GoogleTokenProvider, and builds a MIME message with MimeKit. The message
 * is then encoded as base64url and posted as JSON with a bearer header. A temporary SmtpConfig
 * carries only the sender address, the sender name and the HTML flag into BuildMimeMessage, which
 * parses the semicolon-separated recipients. Failed checks and caught exceptions return false,
 * while a recipient list that parses to nothing returns true; SendEmail is a blocking wrapper over
 * SendEmailAsync.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MimeKit;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// Sends through the Gmail REST API as the authenticated user ("me") using a raw MIME message.
    /// </summary>
    public static class GoogleGmailApiEmailService
    {
        /// <summary>
        /// The endpoint is read once, when the class is first used, from the GmailSendUrl app
        /// setting, and a missing key falls back to the built-in send URL; later changes to the
        /// setting are not seen by this field.
        /// </summary>
        private static readonly string GmailSendUrl = System.Configuration.ConfigurationManager.AppSettings["GmailSendUrl"] ?? "https://gmail.googleapis.com/gmail/v1/users/me/messages/send";

        public static async Task<bool> SendEmailAsync(
            GoogleEmailSettings settings,
            string subject,
            string body,
            string emailsToSend,
            string attachPath,
            bool sendInHtml,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Unlike the MailKit sender, a whitespace-only recipient string is rejected here too,
            // and no token is requested.
            if (string.IsNullOrWhiteSpace(emailsToSend))
            {
                return false;
            }

            // A sender address is required here; there is no fallback to an SMTP login.
            if (settings == null || string.IsNullOrWhiteSpace(settings.FromEmail))
            {
                AppLog.Log.Error("GoogleGmailApiEmailService: from email is missing.");
                return false;
            }

            // The token is fetched before the message is built, so a token failure returns false
            // even when no recipient would have survived parsing. This call sits outside the try,
            // so an exception thrown here reaches the caller.
            string accessToken = await GoogleTokenProvider.GetAccessTokenAsync(settings, cancellationToken).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
            {
                AppLog.Log.Error("GoogleGmailApiEmailService: could not obtain access token.");
                return false;
            }

            try
            {
                // Only the fields BuildMimeMessage reads are set; server, port and credentials
                // keep their defaults because no SMTP connection is made.
                var smtpConfig = new SmtpConfig
                {
                    Email = settings.FromEmail.Trim(),
                    Name = settings.FromName ?? string.Empty,
                    SendInHtml = sendInHtml
                };

                var message = BuildMimeMessage(smtpConfig, subject, body, emailsToSend, attachPath);
                if (message == null)
                {
                    // No valid recipients is treated as done, matching the MailKit sender.
                    return true;
                }

                using (var memoryStream = new MemoryStream())
                {
                    // The whole message, including any attachment, is written into memory before
                    // encoding, and base64 then adds about a third to its size.
                    await message.WriteToAsync(memoryStream, cancellationToken).ConfigureAwait(false);
                    // The Gmail API expects base64url: '+' becomes '-', '/' becomes '_', and the
                    // '=' padding is removed.
                    string rawBase64 = Convert.ToBase64String(memoryStream.ToArray())
                        .Replace('+', '-')
                        .Replace('/', '_')
                        .TrimEnd('=');

                    // The JSON body has a single "raw" field holding the encoded message.
                    var payload = new JObject
                    {
                        ["raw"] = rawBase64
                    };

                    // A fresh HttpClient with a 60 s timeout is created for each send.
                    using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
                    using (var request = new HttpRequestMessage(HttpMethod.Post, GmailSendUrl))
                    {
                        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                        request.Content = new StringContent(payload.ToString(), Encoding.UTF8, "application/json");

                        // cancellationToken cancels the HTTP call, and a 60 s client timeout
                        // surfaces as an exception that ends in the catch below and returns false.
                        using (HttpResponseMessage response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false))
                        {
                            // Any 2xx status counts as sent, and the response body is not read on
                            // success.
                            if (response.IsSuccessStatusCode)
                            {
                                AppLog.Log.Info("GoogleGmailApiEmailService: mail sent to " + emailsToSend);
                                return true;
                            }

                            // The status code and response body are logged to diagnose rejected
                            // sends.
                            string responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            AppLog.Log.Error(
                                "GoogleGmailApiEmailService HTTP " + ((int)response.StatusCode) +
                                ": " + responseBody);
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building the message, writing the MIME stream or the HTTP call
                // are logged here and mapped to false.
                AppLog.Log.Error("GoogleGmailApiEmailService error.", ex);
                return false;
            }
        }

        public static bool SendEmail(
            GoogleEmailSettings settings,
            string subject,
            string body,
            string emailsToSend,
            string attachPath,
            bool sendInHtml)
        {
            // Blocks on the async call; the same deadlock caveat applies as for the other sync
            // wrappers.
            return SendEmailAsync(settings, subject, body, emailsToSend, attachPath, sendInHtml)
                .GetAwaiter()
                .GetResult();
        }

        private static MimeMessage BuildMimeMessage(
            SmtpConfig config,
            string subject,
            string body,
            string emailsToSend,
            string attachPath)
        {
            var message = new MimeMessage();
            // The caller has already trimmed Email, and a null FromName becomes an empty display
            // name.
            message.From.Add(new MailboxAddress(config.Name ?? string.Empty, config.Email));

            string[] mails = emailsToSend.Split(new char[] { ';' });
            foreach (string rawEmail in mails)
            {
                string email = (rawEmail ?? string.Empty).Trim();
                if (email.Length < 6)
                {
                    continue;
                }

                try
                {
                    // A ParseException skips only this entry, while any other exception type ends
                    // the build and reaches the catch in SendEmailAsync.
                    message.To.Add(MailboxAddress.Parse(email));
                }
                catch (ParseException parseEx)
                {
                    AppLog.Log.Warn("Skipping invalid recipient '" + email + "' (Gmail API): " + parseEx.Message);
                }
            }

            // A null return makes SendEmailAsync report true without calling the API.
            if (message.To.Count == 0)
            {
                AppLog.Log.Warn("No valid recipients for email (Gmail API). Nothing to send.");
                return null;
            }

            message.Subject = subject ?? string.Empty;

            var builder = new BodyBuilder();
            if (config.SendInHtml)
            {
                // Unlike the MailKit SMTP path, data-URI images are left inline and not converted
                // to linked resources.
                builder.HtmlBody = body ?? string.Empty;
            }
            else
            {
                builder.TextBody = body ?? string.Empty;
            }

            // A missing attachment file is skipped silently and the mail is still sent.
            if (!string.IsNullOrEmpty(attachPath) && File.Exists(attachPath))
            {
                builder.Attachments.Add(attachPath);
            }

            // ToMessageBody wraps the body and the attachment in a multipart/mixed part when a
            // file was added; otherwise the body is the single text or HTML part.
            message.Body = builder.ToMessageBody();
            return message;
        }
    }
}
