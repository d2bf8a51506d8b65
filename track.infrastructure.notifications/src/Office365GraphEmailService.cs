/*
 * Sends one e-mail through Graph's sendMail in a fixed order: check the recipients and sender,
 * parse the recipient list, get an access token, then build the JSON message with an optional file
 * attachment and POST it with a bearer token. It returns true when the mail is sent or no valid
 * recipient remains. It returns false, and logs why, when the sender is missing, no token is
 * obtained, Graph refuses the request or anything throws.
 */
using System;
using System.IO;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// Sends through Microsoft Graph's sendMail: as the sender's mailbox (users/{from}) with
    /// application rights, or as the signed-in user (me) with delegated rights. The Graph address
    /// comes from the Office365GraphUrl setting, Microsoft's own by default.
    /// </summary>
    public static class Office365GraphEmailService
    {
        public static string GraphUrl =>
            ConfigurationManager.AppSettings["Office365GraphUrl"] ?? "https://graph.microsoft.com/v1.0/";

        public static async Task<bool> SendEmailAsync(
            Office365EmailSettings settings,
            string subject,
            string body,
            string emailsToSend,
            string attachPath,
            bool sendInHtml,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // An empty list returns false with no log entry, unlike a list with no valid
            // addresses, which returns true.
            if (string.IsNullOrWhiteSpace(emailsToSend))
            {
                return false;
            }

            if (settings == null || string.IsNullOrWhiteSpace(settings.FromEmail))
            {
                AppLog.Log.Error("Office365GraphEmailService: from email is missing.");
                return false;
            }

            // Recipients follow the other senders' rule: ';'-separated, trimmed, under 6 characters
            // skipped.
            var recipients = new JArray();
            foreach (string rawEmail in emailsToSend.Split(';'))
            {
                string email = (rawEmail ?? string.Empty).Trim();
                if (email.Length >= 6)
                {
                    recipients.Add(new JObject { ["emailAddress"] = new JObject { ["address"] = email } });
                }
            }

            if (recipients.Count == 0)
            {
                AppLog.Log.Warn("No valid recipients for email (Graph). Nothing to send.");
                // Reports success although nothing is sent, so callers do not treat a list of only
                // short entries as a failure.
                return true;
            }

            // The token is requested only after at least one recipient passed, so an unusable list
            // never triggers a token request.
            string accessToken = await Office365TokenProvider.GetAccessTokenAsync(settings, cancellationToken).ConfigureAwait(false);
            if (string.IsNullOrEmpty(accessToken))
            {
                AppLog.Log.Error("Office365GraphEmailService: could not obtain access token.");
                return false;
            }

            try
            {
                var message = new JObject
                {
                    ["subject"] = subject ?? string.Empty,
                    ["body"] = new JObject
                    {
                        ["contentType"] = sendInHtml ? "HTML" : "Text",
                        ["content"] = body ?? string.Empty
                    },
                    ["from"] = new JObject
                    {
                        ["emailAddress"] = new JObject { ["address"] = settings.FromEmail.Trim(), ["name"] = settings.FromName ?? string.Empty }
                    },
                    ["toRecipients"] = recipients
                };

                // A path to a missing file sends the mail without an attachment and without a log
                // entry. An existing file is read whole into memory, and Base64 makes it about a
                // third larger.
                if (!string.IsNullOrEmpty(attachPath) && File.Exists(attachPath))
                {
                    message["attachments"] = new JArray
                    {
                        new JObject
                        {
                            ["@odata.type"] = "#microsoft.graph.fileAttachment",
                            ["name"] = Path.GetFileName(attachPath),
                            ["contentBytes"] = Convert.ToBase64String(File.ReadAllBytes(attachPath))
                        }
                    };
                }

                string url = GraphUrl.TrimEnd('/') + (settings.AuthMode == EmailAuthMode.Office365GraphApp
                    ? "/users/" + Uri.EscapeDataString(settings.FromEmail.Trim()) + "/sendMail"
                    : "/me/sendMail");
                var payload = new JObject { ["message"] = message, ["saveToSentItems"] = true };

                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
                using (var request = new HttpRequestMessage(HttpMethod.Post, url))
                {
                    // The token from the provider goes out as a Bearer header on this one request
                    // only.
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                    request.Content = new StringContent(payload.ToString(), Encoding.UTF8, "application/json");

                    using (HttpResponseMessage response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            // Logs the raw recipient string, including entries that were skipped.
                            AppLog.Log.Info("Office365GraphEmailService: mail sent to " + emailsToSend);
                            return true;
                        }

                        // The response body is read only on failure and logged with the status
                        // code.
                        string responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        AppLog.Log.Error("Office365GraphEmailService HTTP " + ((int)response.StatusCode) + ": " + responseBody);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Cancellation, the 60-second timeout, file read errors and network errors all end
                // here and return false rather than throwing.
                AppLog.Log.Error("Office365GraphEmailService error.", ex);
                return false;
            }
        }
    }
}
