using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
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
        public static Task<string> GetAccessTokenAsync(GoogleEmailSettings settings, CancellationToken cancellationToken)
        {
            if (settings == null || string.IsNullOrWhiteSpace(settings.RefreshToken))
            {
                AppLog.Log.Error("GoogleTokenProvider: no refresh token is stored.");
                return Task.FromResult<string>(null);
            }

            return OAuthTokenRequest.PostAsync("GoogleTokenProvider", TokenUrl, new[]
            {
                new KeyValuePair<string, string>("client_id", settings.ClientId ?? string.Empty),
                new KeyValuePair<string, string>("client_secret", settings.ClientSecret ?? string.Empty),
                new KeyValuePair<string, string>("refresh_token", settings.RefreshToken.Trim()),
                new KeyValuePair<string, string>("grant_type", "refresh_token")
            }, cancellationToken);
        }
    }
}
