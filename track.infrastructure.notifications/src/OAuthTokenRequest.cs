using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// The OAuth 2.0 token request both token providers make: the form POSTed to the token
    /// endpoint, access_token read from the JSON answer.
    /// </summary>
    internal static class OAuthTokenRequest
    {
        /// <summary>
        /// Returns null, after logging the answer or the error under the provider's name, when the
        /// endpoint refuses or cannot be reached.
        /// </summary>
        internal static async Task<string> PostAsync(string provider, string tokenUrl, IEnumerable<KeyValuePair<string, string>> fields, CancellationToken cancellationToken)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) })
                using (var response = await client.PostAsync(tokenUrl, new FormUrlEncodedContent(fields), cancellationToken).ConfigureAwait(false))
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        AppLog.Log.Error(provider + " HTTP " + ((int)response.StatusCode) + ": " + body);
                        return null;
                    }

                    return (string)JObject.Parse(body)["access_token"];
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(provider + " error.", ex);
                return null;
            }
        }
    }
}
