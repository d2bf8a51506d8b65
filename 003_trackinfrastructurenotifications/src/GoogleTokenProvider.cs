using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// Trades the stored Google refresh token for an access token (OAuth 2.0 refresh_token grant).
    /// The token endpoint comes from the GoogleTokenUrl setting, Google's own by default.
    /// </summary>
    public static class GoogleTokenProvider
    {
        public static string TokenUrl =>
            ConfigurationManager.AppSettings["GoogleTokenUrl"] ?? "https://oauth2.googleapis.com/token";

        /// <summary>
        /// Returns null, after logging why, when the settings lack a refresh token or the token
        /// endpoint refuses.
        /// </summary>
        public static async Task<string> GetAccessTokenAsync(GoogleEmailSettings settings, CancellationToken cancellationToken)
        {
            if (settings == null || string.IsNullOrWhiteSpace(settings.RefreshToken))
            {
                AppLog.Log.Error("GoogleTokenProvider: no refresh token is stored.");
                return null;
            }

            try
            {
                var form = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("client_id", settings.ClientId ?? string.Empty),
                    new KeyValuePair<string, string>("client_secret", settings.ClientSecret ?? string.Empty),
                    new KeyValuePair<string, string>("refresh_token", settings.RefreshToken.Trim()),
                    new KeyValuePair<string, string>("grant_type", "refresh_token")
                });

                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
                using (var response = await client.PostAsync(TokenUrl, form, cancellationToken).ConfigureAwait(false))
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        AppLog.Log.Error("GoogleTokenProvider HTTP " + ((int)response.StatusCode) + ": " + body);
                        return null;
                    }

                    return (string)JObject.Parse(body)["access_token"];
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("GoogleTokenProvider error.", ex);
                return null;
            }
        }
    }
}
