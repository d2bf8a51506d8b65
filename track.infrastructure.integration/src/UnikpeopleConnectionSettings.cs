/*
 * Holds the connection values for the HR API and converts them to and from a Base64 string of
 * camel-case JSON. Encode of null gives an empty string, and TryDecode returns false instead of
 * throwing for blank, non-Base64, malformed or null JSON input.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace track.infrastructure.integration
{
    public sealed class UnikpeopleConnectionSettings
    {
        public const string BrowserStorageKey = "track_unikpeople_connection_settings";

        /// <summary>
        /// Camel case gives keys such as baseUrl and authorizationCode; TryDecode reads with the
        /// same settings so that round trips match.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            ContractResolver = new CamelCasePropertyNamesContractResolver()
        };

        public string BaseUrl { get; set; } = string.Empty;

        public string AuthorizationCode { get; set; } = string.Empty;

        public string Username { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public string EntityCode { get; set; } = string.Empty;

        /// <summary>
        /// The expression "not all four connection fields blank, or EntityCode set" is equivalent
        /// to any of the five being non-blank. Example: with only EntityCode "E1", it returns true.
        /// </summary>
        public bool HasAnyValue()
        {
            return !(string.IsNullOrWhiteSpace(BaseUrl) &&
                     string.IsNullOrWhiteSpace(AuthorizationCode) &&
                     string.IsNullOrWhiteSpace(Username) &&
                     string.IsNullOrWhiteSpace(Password))
                || !string.IsNullOrWhiteSpace(EntityCode);
        }

        public static string Encode(UnikpeopleConnectionSettings settings)
        {
            if (settings == null)
                return string.Empty;

            var json = JsonConvert.SerializeObject(settings, JsonSettings);
            // Base64 over the UTF-8 bytes turns the JSON into a single ASCII string.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
        }

        public static bool TryDecode(string encodedPayload, out UnikpeopleConnectionSettings settings)
        {
            settings = null;

            if (string.IsNullOrWhiteSpace(encodedPayload))
                return false;

            try
            {
                // Trim tolerates surrounding whitespace; bad Base64 or JSON throws into the catch.
                // Properties missing from the JSON keep their empty-string defaults, while
                // explicit nulls stay null.
                var json = Encoding.UTF8.GetString(Convert.FromBase64String(encodedPayload.Trim()));
                settings = JsonConvert.DeserializeObject<UnikpeopleConnectionSettings>(json, JsonSettings);
                return settings != null;
            }
            catch
            {
                return false;
            }
        }
    }
}
