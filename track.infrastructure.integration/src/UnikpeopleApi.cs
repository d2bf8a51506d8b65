/*
 * Wraps a remote HR service behind two HttpClient instances built from one base URL: one posts
 * password-grant credentials with a Basic header to get a token, and the other carries that token
 * as a Bearer header for data calls. Each data call goes through SendWithRetryAsync, which first
 * authenticates if no token is held and, on a 401, re-authenticates once and repeats the request.
 * Fetched employees are deduplicated by trimmed employee number, with duplicates merged field by
 * field. Assiduity and extra-hour records are posted as JSON, and both the request and the
 * response are logged. Failures are logged and returned as empty lists or (false, message) tuples
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using track.application.Interfaces;
using track.infrastructure.logging;

namespace track.infrastructure.integration
{
    public class UnikpeopleApi
    {
        /// <summary>
        /// Both suffixes end in a slash so that relative paths such as oauth/token resolve beneath
        /// them against the HttpClient BaseAddress; without that slash, Uri resolution would
        /// replace the last segment instead of appending to it.
        /// </summary>
        private const string AuthPathSuffix = "uniksystem/";
        private const string ApiPathSuffix = "rh/api/";

        #region Fields

        private readonly ILogicContext _logic;
        /// <summary>
        /// Held without any Basic prefix; AuthenticateAsync adds the scheme word back when it
        /// builds the header.
        /// </summary>
        private readonly string _authorizationCode;
        private readonly string _username;
        private readonly string _password;
        /// <summary>
        /// Null until a token request gets a success status; every such success overwrites it, even
        /// with null when the body has no access_token.
        /// </summary>
        private string _accessToken;
        private readonly HttpClient _authClient;
        private readonly HttpClient _apiClient;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds both clients from the same base URL, so a URL stored with either suffix already
        /// on it still yields the right pair. A null or whitespace baseUrl makes both Build methods
        /// return an empty string, and new Uri then throws UriFormatException here.
        /// </summary>
        public UnikpeopleApi(ILogicContext logic, string baseUrl, string authorizationCode, string username, string password)
        {
            _logic = logic;
            _authorizationCode = NormalizeAuthorizationCode(authorizationCode);
            _username = username;
            _password = password;

            var authUrl = BuildAuthUrl(baseUrl);
            var apiUrl = BuildApiUrl(baseUrl);

            _authClient = new HttpClient(CreateHttpClientHandler())
            {
                BaseAddress = new Uri(authUrl),
                Timeout = TimeSpan.FromMinutes(1)
            };

            _apiClient = new HttpClient(CreateHttpClientHandler())
            {
                BaseAddress = new Uri(apiUrl),
                Timeout = TimeSpan.FromMinutes(2)
            };
        }

        private static HttpClientHandler CreateHttpClientHandler()
        {
            return new HttpClientHandler();
        }

        #endregion

        #region URL Resolution

        /// <summary>
        /// Accepts the code with or without a leading Basic scheme word, case-insensitively, so "
        /// basic abc= " becomes "abc=" and the header never reads "Basic Basic ...". Null or
        /// whitespace becomes empty.
        /// </summary>
        private static string NormalizeAuthorizationCode(string authorizationCode)
        {
            if (string.IsNullOrWhiteSpace(authorizationCode))
                return string.Empty;

            var normalizedCode = authorizationCode.Trim();
            if (normalizedCode.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                normalizedCode = normalizedCode.Substring("Basic ".Length).Trim();

            return normalizedCode;
        }

        internal static string NormalizeBaseUrl(string baseUrl)
        {
            if (string.IsNullOrWhiteSpace(baseUrl))
                return string.Empty;

            var normalizedBaseUrl = baseUrl.Trim().TrimEnd('/');

            if (normalizedBaseUrl.EndsWith("/" + AuthPathSuffix.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                normalizedBaseUrl = normalizedBaseUrl.Substring(0, normalizedBaseUrl.Length - ("/" + AuthPathSuffix.TrimEnd('/')).Length);
            else if (normalizedBaseUrl.EndsWith("/" + ApiPathSuffix.TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                normalizedBaseUrl = normalizedBaseUrl.Substring(0, normalizedBaseUrl.Length - ("/" + ApiPathSuffix.TrimEnd('/')).Length);

            return normalizedBaseUrl.TrimEnd('/');
        }

        internal static string BuildAuthUrl(string baseUrl)
        {
            var normalizedBaseUrl = NormalizeBaseUrl(baseUrl);
            // Empty input stays empty instead of becoming a bare "/uniksystem/".
            return string.IsNullOrEmpty(normalizedBaseUrl) ? string.Empty : normalizedBaseUrl + "/" + AuthPathSuffix;
        }

        internal static string BuildApiUrl(string baseUrl)
        {
            var normalizedBaseUrl = NormalizeBaseUrl(baseUrl);
            return string.IsNullOrEmpty(normalizedBaseUrl) ? string.Empty : normalizedBaseUrl + "/" + ApiPathSuffix;
        }

        #endregion

        #region Authentication

        /// <summary>
        /// Posts username, password and grant_type=password as form data to the token endpoint. On
        /// a success status, the parsed token replaces _accessToken and the API client's Bearer
        /// header, and true is returned only if that token is non-empty. A non-success status is
        /// logged with its body and returns false without touching the stored token. Any exception
        /// is logged and returns false.
        /// </summary>
        public async Task<bool> AuthenticateAsync()
        {
            try
            {
                // Cleared first because Authorization takes a single value, so adding it again on
                // a second authentication would fail.
                _authClient.DefaultRequestHeaders.Clear();
                _authClient.DefaultRequestHeaders.Add("Authorization", "Basic " + _authorizationCode);

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("username", _username),
                    new KeyValuePair<string, string>("password", _password),
                    new KeyValuePair<string, string>("grant_type", "password")
                });

                // Resolved against the auth base, so the request goes to
                // ".../uniksystem/oauth/token".
                var response = await _authClient.PostAsync("oauth/token", formContent).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    var tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(responseBody);
                    _accessToken = tokenResponse?.access_token;

                    // Set the bearer token for subsequent API calls
                    _apiClient.DefaultRequestHeaders.Authorization =
                        new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _accessToken);

                    // A success status with no access_token still sets a Bearer header with no
                    // parameter, but reports false.
                    return !string.IsNullOrEmpty(_accessToken);
                }

                var errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                AppLog.Log.Error($"Unikpeople authentication failed: {response.StatusCode} - {errorBody}");
                return false;
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Unikpeople AuthenticateAsync error", ex);
                return false;
            }
        }

        #endregion

        #region Connection Test

        /// <summary>
        /// Always makes a fresh token request, even when a token is held, so it exercises the
        /// credentials and the auth endpoint rather than the data API; a success also refreshes the
        /// stored token.
        /// </summary>
        public async Task<bool> TestConnectionAsync()
        {
            return await AuthenticateAsync().ConfigureAwait(false);
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// A held token is not checked for expiry; an expired one surfaces as a 401, which
        /// SendWithRetryAsync answers with one re-authentication.
        /// </summary>
        private async Task<bool> EnsureAuthenticatedAsync()
        {
            if (string.IsNullOrEmpty(_accessToken))
                return await AuthenticateAsync().ConfigureAwait(false);
            
            // If we already have a token, we assume it's valid for this session
            // or at least we don't want to re-authenticate on every call
            return true;
        }

        /// <summary>
        /// requestFunc is a factory rather than a ready request, so the retry builds a new request,
        /// and the post methods create new StringContent for each attempt. Returns null only when
        /// the initial authentication fails, and callers read null as an authentication failure.
        /// Only one retry is made: if re-authentication fails, the original 401 response is
        /// returned; if it succeeds, the second response is returned whatever its status.
        /// Exceptions from requestFunc propagate to the caller's catch.
        /// </summary>
        private async Task<HttpResponseMessage> SendWithRetryAsync(Func<Task<HttpResponseMessage>> requestFunc)
        {
            if (!await EnsureAuthenticatedAsync().ConfigureAwait(false))
                return null;

            var response = await requestFunc().ConfigureAwait(false);

            // If we get a 401 Unauthorized, try to re-authenticate once and retry
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                if (await AuthenticateAsync().ConfigureAwait(false))
                {
                    response = await requestFunc().ConfigureAwait(false);
                }
            }

            return response;
        }

        #endregion

        #region Employee Import

        public class UnikpeopleEmployee
        {
            public string codigo_entidade { get; set; }
            public string num_funcionario { get; set; }
            public string nome { get; set; }
            public string email { get; set; }
            public string nif { get; set; }
            public string sexo { get; set; }
            public string data_nascimento { get; set; }
            public string tipo_pessoa { get; set; }
            public string tipo_contrato { get; set; }
            public string horas_contrato { get; set; }
            public string data_admissao { get; set; }
            public string data_demissao { get; set; }
            public bool ativo { get; set; }
            public string departamento { get; set; }
            public string centro_custo { get; set; }
            public string categoria { get; set; }
            public string funcao { get; set; }
        }

        public async Task<List<UnikpeopleEmployee>> GetEmployeesAsync(string codigoEntidade)
        {
            try
            {
                // The lambda is invoked a second time to issue a new GET if the first attempt
                // returns 401.
                var response = await SendWithRetryAsync(() => _apiClient.GetAsync("colaboradores/" + codigoEntidade)).ConfigureAwait(false);

                if (response != null && response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    // A JSON body of null deserializes to null and is replaced by an empty list
                    // before deduplication.
                    var employees = JsonConvert.DeserializeObject<List<UnikpeopleEmployee>>(responseBody) ?? new List<UnikpeopleEmployee>();
                    return DeduplicateEmployeesByNumber(employees);
                }

                // A null response means authentication failed, and it falls through to the empty
                // list without a log line here; so do exceptions after logging, so callers cannot
                // tell an error from an empty result.
                if (response != null)
                {
                    var errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    AppLog.Log.Error($"Unikpeople GetEmployeesAsync failed: {response.StatusCode} - {errorBody}");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error($"Unikpeople GetEmployeesAsync error", ex);
            }

            return new List<UnikpeopleEmployee>();
        }

        /// <summary>
        /// Keeps the first record for each employee number, compared after Trim and ignoring case,
        /// fills its blank fields from later duplicates, and returns results in order of first
        /// appearance. Example: "A1" (departamento empty, ativo false), then " a1 " (departamento
        /// "D1", ativo true), then "B2" give two results: the first A1 object, now with "D1" and
        /// ativo true, followed by B2. Nulls and entries with a blank number are dropped, and the
        /// returned objects are the input instances mutated in place.
        /// </summary>
        internal static List<UnikpeopleEmployee> DeduplicateEmployeesByNumber(IEnumerable<UnikpeopleEmployee> employees)
        {
            if (employees == null)
                return new List<UnikpeopleEmployee>();

            var employeesByNumber = new Dictionary<string, UnikpeopleEmployee>(StringComparer.OrdinalIgnoreCase);
            // A Dictionary does not guarantee enumeration order, so first-seen order is kept in
            // this separate list.
            var orderedNumbers = new List<string>();

            foreach (var employee in employees)
            {
                if (employee == null || string.IsNullOrWhiteSpace(employee.num_funcionario))
                    continue;

                var normalizedNumber = employee.num_funcionario.Trim();
                if (!employeesByNumber.TryGetValue(normalizedNumber, out var existingEmployee))
                {
                    employeesByNumber[normalizedNumber] = employee;
                    orderedNumbers.Add(normalizedNumber);
                    continue;
                }

                MergeEmployee(existingEmployee, employee);
            }

            // Looks each number back up so that the merged instance is returned in first-seen
            // order.
            return orderedNumbers.Select(number => employeesByNumber[number]).ToList();
        }

        /// <summary>
        /// For each string field, the earlier record keeps its value unless that value is null or
        /// whitespace, in which case the later value is taken, even if it is also blank. ativo is
        /// ORed, so the employee counts as active if any duplicate is. num_funcionario stays as the
        /// first record's untrimmed value.
        /// </summary>
        private static void MergeEmployee(UnikpeopleEmployee target, UnikpeopleEmployee source)
        {
            target.codigo_entidade = CoalesceString(target.codigo_entidade, source.codigo_entidade);
            target.nome = CoalesceString(target.nome, source.nome);
            target.email = CoalesceString(target.email, source.email);
            target.nif = CoalesceString(target.nif, source.nif);
            target.sexo = CoalesceString(target.sexo, source.sexo);
            target.data_nascimento = CoalesceString(target.data_nascimento, source.data_nascimento);
            target.tipo_pessoa = CoalesceString(target.tipo_pessoa, source.tipo_pessoa);
            target.tipo_contrato = CoalesceString(target.tipo_contrato, source.tipo_contrato);
            target.horas_contrato = CoalesceString(target.horas_contrato, source.horas_contrato);
            target.data_admissao = CoalesceString(target.data_admissao, source.data_admissao);
            target.data_demissao = CoalesceString(target.data_demissao, source.data_demissao);
            target.departamento = CoalesceString(target.departamento, source.departamento);
            target.centro_custo = CoalesceString(target.centro_custo, source.centro_custo);
            target.categoria = CoalesceString(target.categoria, source.categoria);
            target.funcao = CoalesceString(target.funcao, source.funcao);
            target.ativo = target.ativo || source.ativo;
        }

        private static string CoalesceString(string primary, string secondary)
        {
            // Whitespace counts as missing: ("  ", "D1") gives "D1", and (null, null) gives null.
            return string.IsNullOrWhiteSpace(primary) ? secondary : primary;
        }

        #endregion

        #region Export

        /// <summary>
        /// Serialized with default Json.NET settings, so these property names are the exact JSON
        /// keys sent to assiduidade.
        /// </summary>
        public class UnikpeopleAssiduityRecord
        {
            public string codigo_entidade { get; set; }
            public string num_funcionario { get; set; }
            public string data_inicio { get; set; }
            public string data_fim { get; set; }
            public string hora_inicio { get; set; }
            public string hora_fim { get; set; }
            public string codigo { get; set; }
            public decimal quantidade { get; set; }
            public int qnt_subsidios { get; set; }
        }

        /// <summary>
        /// Also serialized with default settings and sent to horas-extra; compared with an
        /// assiduity record it carries tipo instead of codigo and has no end date.
        /// </summary>
        public class UnikpeopleExtraHourRecord
        {
            public string codigo_entidade { get; set; }
            public string num_funcionario { get; set; }
            public string data_inicio { get; set; }
            public string hora_inicio { get; set; }
            public string hora_fim { get; set; }
            public string tipo { get; set; }
            public decimal quantidade { get; set; }
            public int qnt_subsidios { get; set; }
        }

        /// <summary>
        /// Resolves relativePath against the API base address for log text only; thanks to the
        /// trailing slash on the base, "assiduidade" yields the base followed by "assiduidade".
        /// </summary>
        private string BuildApiRequestUrl(string relativePath)
        {
            return new Uri(_apiClient.BaseAddress, relativePath).ToString();
        }

        private static string SerializePayloadForLog(object payload)
        {
            return JsonConvert.SerializeObject(payload);
        }

        private void LogApiRequest(string operationName, string httpMethod, string relativePath, int recordCount, string requestBody)
        {
            AppLog.Log.Info($"Unikpeople {operationName} request: {httpMethod} {BuildApiRequestUrl(relativePath)} recordCount={recordCount} body={requestBody}");
        }

        private void LogApiResponseSuccess(string operationName, string relativePath, int recordCount, int statusCode, string responseBody)
        {
            AppLog.Log.Info($"Unikpeople {operationName} succeeded: POST {BuildApiRequestUrl(relativePath)} status={statusCode} recordCount={recordCount} response={responseBody}");
        }

        private void LogApiResponseFailure(string operationName, string relativePath, int recordCount, string requestBody, int statusCode, string responseBody)
        {
            AppLog.Log.Error($"Unikpeople {operationName} failed: POST {BuildApiRequestUrl(relativePath)} status={statusCode} recordCount={recordCount} body={requestBody} response={responseBody}");
        }

        /// <summary>
        /// Serializes once, logs the request and posts through SendWithRetryAsync; the lambda wraps
        /// the same JSON string in new content each time, so a 401 retry resends identical data.
        /// Returns (true, "OK") on a success status, (false, "Status: body") on any other status,
        /// (false, exception message) on a throw, and (false, "Authentication failed") when no
        /// response came back.
        /// </summary>
        public async Task<(bool Success, string Message)> PostAssiduityAsync(List<UnikpeopleAssiduityRecord> records)
        {
            // A null list is posted as an empty JSON array rather than rejected.
            var safeRecords = records ?? new List<UnikpeopleAssiduityRecord>();
            var recordCount = safeRecords.Count;
            // The same string is both logged and sent, so the log shows the exact payload,
            // including every record in the batch.
            var requestBody = SerializePayloadForLog(safeRecords);

            try
            {
                LogApiRequest("PostAssiduity", "POST", "assiduidade", recordCount, requestBody);
                var response = await SendWithRetryAsync(() =>
                {
                    var content = new StringContent(requestBody, Encoding.UTF8, "application/json");
                    return _apiClient.PostAsync("assiduidade", content);
                }).ConfigureAwait(false);

                if (response != null && response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    LogApiResponseSuccess("PostAssiduity", "assiduidade", recordCount, (int)response.StatusCode, responseBody);
                    return (true, "OK");
                }

                if (response != null)
                {
                    var errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    LogApiResponseFailure("PostAssiduity", "assiduidade", recordCount, requestBody, (int)response.StatusCode, errorBody);
                    // StatusCode formats as its enum name, for example "BadRequest: " followed by
                    // the server's body.
                    return (false, $"{response.StatusCode}: {errorBody}");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error($"Unikpeople PostAssiduity error: POST {BuildApiRequestUrl("assiduidade")} recordCount={recordCount} body={requestBody}", ex);
                return (false, ex.Message);
            }

            // Reached only when SendWithRetryAsync returned null, which means no token could be
            // obtained before sending.
            AppLog.Log.Error($"Unikpeople PostAssiduity authentication failed: POST {BuildApiRequestUrl("assiduidade")} recordCount={recordCount} body={requestBody}");
            return (false, "Authentication failed");
        }

        /// <summary>
        /// Follows the same flow and result contract as PostAssiduityAsync, but targets horas-extra
        /// with extra-hour records.
        /// </summary>
        public async Task<(bool Success, string Message)> PostExtraHoursAsync(List<UnikpeopleExtraHourRecord> records)
        {
            var safeRecords = records ?? new List<UnikpeopleExtraHourRecord>();
            var recordCount = safeRecords.Count;
            var requestBody = SerializePayloadForLog(safeRecords);

            try
            {
                LogApiRequest("PostExtraHours", "POST", "horas-extra", recordCount, requestBody);
                var response = await SendWithRetryAsync(() =>
                {
                    var content = new StringContent(requestBody, Encoding.UTF8, "application/json");
                    return _apiClient.PostAsync("horas-extra", content);
                }).ConfigureAwait(false);

                if (response != null && response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    LogApiResponseSuccess("PostExtraHours", "horas-extra", recordCount, (int)response.StatusCode, responseBody);
                    return (true, "OK");
                }

                if (response != null)
                {
                    var errorBody = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    LogApiResponseFailure("PostExtraHours", "horas-extra", recordCount, requestBody, (int)response.StatusCode, errorBody);
                    return (false, $"{response.StatusCode}: {errorBody}");
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error($"Unikpeople PostExtraHours error: POST {BuildApiRequestUrl("horas-extra")} recordCount={recordCount} body={requestBody}", ex);
                return (false, ex.Message);
            }

            AppLog.Log.Error($"Unikpeople PostExtraHours authentication failed: POST {BuildApiRequestUrl("horas-extra")} recordCount={recordCount} body={requestBody}");
            return (false, "Authentication failed");
        }

        #endregion

        #region Token Response

        /// <summary>
        /// Mirrors the token endpoint's JSON; of its fields, the class reads only access_token.
        /// </summary>
        private class TokenResponse
        {
            public string access_token { get; set; }
            public string token_type { get; set; }
            public string refresh_token { get; set; }
            public int expires_in { get; set; }
            public string scope { get; set; }
        }

        #endregion
    }
}
