/*
 * Posts login credentials as JSON to a login endpoint and reports the outcome as an AiLoginResult
 * rather than throwing. FromConfig builds that endpoint from a base URL. A service built from a
 * blank URL fails every call with a configuration message. Login blocks on LoginAsync. LoginAsync
 * accepts the reply only when an access token turns up under one of several JSON keys; every
 * failure is reported through ErrorMessage.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace track.application.Logic;

public class AiLoginService
{
    private readonly string _apiUrl;

    public AiLoginService(string apiUrl)
    {
        _apiUrl = apiUrl;
    }

    /// <summary>
    /// A trailing slash is trimmed first, so "x/" and "x" both become "x/api/auth/login", while
    /// "x/api/auth/login/" is kept as "x/api/auth/login" with no second suffix.
    /// </summary>
    public static AiLoginService FromConfig(string baseUrl)
    {
        if (string.IsNullOrWhiteSpace(baseUrl))
        {
            return new AiLoginService(null);
        }

        baseUrl = baseUrl.TrimEnd('/');
        if (baseUrl.EndsWith("/api/auth/login", StringComparison.OrdinalIgnoreCase))
        {
            return new AiLoginService(baseUrl);
        }

        return new AiLoginService(baseUrl + "/api/auth/login");
    }

    public AiLoginResult Login(string login, string password, string clientId, string appName = "time.track")
    {
        // Blocks the calling thread until the async call completes; LoginAsync uses
        // ConfigureAwait(false), so its continuations do not wait for the caller's context.
        return LoginAsync(login, password, clientId, appName).GetAwaiter().GetResult();
    }

    public async Task<AiLoginResult> LoginAsync(string login, string password, string clientId, string appName = "time.track")
    {
        // Without an endpoint no request is made.
        if (string.IsNullOrWhiteSpace(_apiUrl))
        {
            return new AiLoginResult { Success = false, ErrorMessage = "AI login API URL is not configured." };
        }

        try
        {
            // This static setting is process-wide and replaces the enabled protocol set for every
            // ServicePointManager-based connection, not just this call.
            System.Net.ServicePointManager.SecurityProtocol =
                System.Net.SecurityProtocolType.Tls12;

            using var httpClient = new HttpClient();
            // A null clientId is sent as an empty string; the other fields go out exactly as
            // passed.
            var requestObject = new { login = login, password = password, clientId = clientId ?? string.Empty, appName = appName };
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(requestObject);

            using var requestContent = new StringContent(json, Encoding.UTF8, "application/json");
            // The header is added only for a non-blank clientId, while the body always carries the
            // field.
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                httpClient.DefaultRequestHeaders.TryAddWithoutValidation("X-Client-Id", clientId);
            }

            var httpResponse = await httpClient.PostAsync(_apiUrl, requestContent).ConfigureAwait(false);
            var responseJson = await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false);

            // A non-success status or an empty body fails; a 401 gives "…status code 401." and the
            // body is kept in RawJson.
            if (!httpResponse.IsSuccessStatusCode || string.IsNullOrWhiteSpace(responseJson))
            {
                return new AiLoginResult
                {
                    Success = false,
                    ErrorMessage = $"AI login API call failed with status code {(int)httpResponse.StatusCode}.",
                    RawJson = responseJson
                };
            }

            try
            {
                var tokenObject = Newtonsoft.Json.Linq.JObject.Parse(responseJson);
                // Keys are tried in order: top-level "token", then "accessToken", then
                // "userDto.accessToken"; the first one present wins.
                var accessToken = tokenObject["token"]?.ToString() ?? tokenObject["accessToken"]?.ToString() ?? tokenObject["userDto"]?["accessToken"]?.ToString();
                var refreshToken = tokenObject["refreshToken"]?.ToString() ?? tokenObject["userDto"]?["refreshToken"]?.ToString();

                // Token and AccessToken carry the same value; a missing refresh token does not
                // affect success.
                var success = !string.IsNullOrWhiteSpace(accessToken);
                return new AiLoginResult
                {
                    Success = success,
                    AccessToken = accessToken,
                    RefreshToken = refreshToken,
                    Token = accessToken,
                    ErrorMessage = success ? null : "Access token not found in API response.",
                    RawJson = responseJson
                };
            }
            catch (Newtonsoft.Json.JsonException je)
            {
                return new AiLoginResult { Success = false, ErrorMessage = "Failed to parse API response: " + je.Message, RawJson = responseJson };
            }
        }
        catch (Exception ex)
        {
            // Network and other errors end here, so RawJson stays unset.
            return new AiLoginResult { Success = false, ErrorMessage = "Exception while calling AI login API: " + ex.Message };
        }
    }
}
