using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using track.infrastructure.logging;

namespace track.infrastructure.notifications
{
    /// <summary>
    /// Gets an access token from Microsoft Entra ID: the client-credentials grant for Graph with
    /// application rights, the stored refresh token for Graph with delegated rights and for OAuth
    /// SMTP. The token endpoint comes from the Office365TokenUrl setting ({0} = tenant), Microsoft's
    /// own by default.
    /// </summary>
    public static class Office365TokenProvider
    {
        public static string TokenUrl =>
            ConfigurationManager.AppSettings["Office365TokenUrl"] ?? "https://login.microsoftonline.com/{0}/oauth2/v2.0/token";

        /// <summary>
        /// Returns null, after logging why, when a setting the mode needs is missing or the token
        /// endpoint refuses.
        /// </summary>
        public static async Task<string> GetAccessTokenAsync(Office365EmailSettings settings, CancellationToken cancellationToken)
        {
            if (settings == null || string.IsNullOrWhiteSpace(settings.ClientId))
            {
                AppLog.Log.Error("Office365TokenProvider: no client id is stored.");
                return null;
            }

            var fields = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("client_id", settings.ClientId.Trim())
            };
            if (!string.IsNullOrWhiteSpace(settings.ClientSecret))
            {
                fields.Add(new KeyValuePair<string, string>("client_secret", settings.ClientSecret.Trim()));
            }

            if (settings.AuthMode == EmailAuthMode.Office365GraphApp)
            {
                fields.Add(new KeyValuePair<string, string>("grant_type", "client_credentials"));
                fields.Add(new KeyValuePair<string, string>("scope", "https://graph.microsoft.com/.default"));
            }
            else
            {
                if (string.IsNullOrWhiteSpace(settings.RefreshToken))
                {
                    AppLog.Log.Error("Office365TokenProvider: no refresh token is stored.");
                    return null;
                }

                fields.Add(new KeyValuePair<string, string>("grant_type", "refresh_token"));
                fields.Add(new KeyValuePair<string, string>("refresh_token", settings.RefreshToken.Trim()));
                fields.Add(new KeyValuePair<string, string>("scope", settings.AuthMode == EmailAuthMode.Office365SmtpOAuth
                    ? "https://outlook.office.com/SMTP.Send offline_access"
                    : "https://graph.microsoft.com/Mail.Send offline_access"));
            }

            string tenant = string.IsNullOrWhiteSpace(settings.TenantId) ? "common" : settings.TenantId.Trim();
            return await OAuthTokenRequest.PostAsync("Office365TokenProvider", string.Format(TokenUrl, Uri.EscapeDataString(tenant)), fields, cancellationToken).ConfigureAwait(false);
        }
    }
}
