/*
 * Wraps an HTTP API that issues a token on logon, then lets callers fetch the employee list as raw
 * JSON and post time movements. TestConnectionAsync exchanges the stored login and password for a
 * token and keeps it in Token. GetEmployees and AddMovements each log on first when Token is
 * empty, put the token in the client's Authorization header and send their POST. On a 401 response
 * they clear Token, so the next call logs on again. The HttpClient is static, so all instances
 * share one client and its default headers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using track.infrastructure.logging;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.application.Interfaces;
using track.application.Dtos.Aggregates;


namespace track.infrastructure.integration
{
    public class TalentiaApi
    {
        private readonly ILogicContext _logic;
        private readonly string _url;

        private readonly string Login;
        private readonly string Password;
        /// <summary>
        /// Empty or null means there is no usable session; it is set by TestConnectionAsync and
        /// cleared after a 401, so the next request starts a new logon.
        /// </summary>
        public string Token;

        HttpMessageHandler handler = new HttpClientHandler();
        /// <summary>
        /// Static and replaced by each constructor, so every instance sends through the most
        /// recently built client, with that constructor's base address and whatever Authorization
        /// header any instance last added.
        /// </summary>
        static HttpClient client;

        public TalentiaApi(ILogicContext logic, string url, string login, string password)
        {
            _logic = logic;

            _url = url;
            // The trailing slash keeps relative paths under the base path. With a base ending in
            // /api, "interop/logon" resolves below api; without the slash, the api segment would
            // be replaced.
            if (!_url.EndsWith("/"))
            {
                _url += "/";
            }
            // Requests that run past one minute are cancelled. The resulting exception reaches
            // callers of GetEmployees and TestConnectionAsync, while AddMovements swallows it.
            client = new HttpClient(handler)
            {
                BaseAddress = new Uri(_url),
                Timeout = new TimeSpan(0, 1, 0)
            };

            client.DefaultRequestHeaders.Add("ContentType", "application/json");
            Login = login;
            Password = password;
        }

        /// <summary>
        /// Maps the logon reply, from which only the token field is read.
        /// </summary>
        public class LogonResponse
        {
            public string token { get; set; }
        }

        public async Task<bool> TestConnectionAsync()
        {
            string json = JsonConvert.SerializeObject(new { UserName = Login, Password = Password });

            var httpContent = new StringContent(json, Encoding.UTF8, "application/json");

            HttpResponseMessage response = await client.PostAsync("interop/logon", httpContent);
            if (response.IsSuccessStatusCode)
            {
                var resp = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // If the reply has no token field, Token becomes null, and both callers treat that
                // like a failed logon.
                Token = JsonConvert.DeserializeObject<LogonResponse>(resp).token;
            }
            else
            {
                Token = "";
            }

            // Reports only whether the logon HTTP status was a success, so Token may still be null
            // when this returns true.
            return response.IsSuccessStatusCode;
        }

        /// <summary>
        /// These nested classes mirror a nested JSON layout: Root.data holds a PERSON list, and
        /// each person carries its company relationships with admission and inactivation dates.
        /// </summary>
        public class COMPANYRELATIONSHIP
        {
            public int PERSON_ID { get; set; }
            public DateTime DataDeAdimissao { get; set; }
            public DateTime DataDeInativacao { get; set; }
        }

        public class Data
        {
            public List<PERSON> PERSON { get; set; }
        }

        public class PERSON
        {
            public int PERSON_ID { get; set; }
            public string NomeDeColaborador { get; set; }
            public string Genero { get; set; }
            public DateTime DataDeNascimento { get; set; }
            public string NumeroDeFuncionario { get; set; }
            public List<COMPANYRELATIONSHIP> _COMPANYRELATIONSHIP { get; set; }
        }

        public class Root
        {
            public Data data { get; set; }
        }

        public async Task<string> GetEmployees()
        {
            // With no token, this logs on and removes any old Authorization header first, since
            // Add would otherwise append a second value. With a token already held, it adds the
            // header only if no earlier call has done so.
            if (string.IsNullOrEmpty(Token))
            {
                if (await TestConnectionAsync())
                {
                    client.DefaultRequestHeaders.Remove("Authorization");
                    client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
                }
                else
                {
                    return "";
                }
            }
            else
            {
                if (!client.DefaultRequestHeaders.Contains("Authorization"))
                {
                    client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
                }
            }
            // Checked again because a successful logon can still leave Token null.
            if (!string.IsNullOrEmpty(Token))
            {
                // A page size of 999999 asks for the whole employee list in a single page.
                string json = "{ \"PageSize\": 999999 }";

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                HttpResponseMessage response = await client.PostAsync("interop/skill/V1/LAACCB_TimeTrackerGetPerson_Zalranex", httpContent);
                // Returns the raw JSON text on success. Any other status returns an empty string,
                // and a 401 also clears Token so the next call logs on again.
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }
                if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    Token = "";
                }
            }
            return "";
        }

        public class Movements
        {
            /// <summary>
            /// Json.NET writes these property names unchanged as the JSON keys, and the dates go
            /// out as whatever text the caller supplies.
            /// </summary>
            public string UserIdentifier { get; set; }
            public string Startdate { get; set; }
            public string Enddate { get; set; }
        }

        public async Task<bool> AddMovements(Movements movements)
        {
            // Every exception, including network errors and timeouts, is swallowed and turned into
            // a false result.
            try
            {
                if (string.IsNullOrEmpty(Token))
                {
                    if (await TestConnectionAsync())
                    {
                        client.DefaultRequestHeaders.Remove("Authorization");
                        client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (!client.DefaultRequestHeaders.Contains("Authorization"))
                    {
                        client.DefaultRequestHeaders.Add("Authorization", "TalentiaBearer " + Token);
                    }
                }
                if (!string.IsNullOrEmpty(Token))
                {
                    string json = JsonConvert.SerializeObject(movements);

                    var httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    HttpResponseMessage rawMessage = await client.PostAsync("interop/skill/V1/LAACCB_TimeTrackerZalranex?r=0", httpContent).ConfigureAwait(false);
                    var message = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);

                    // The request body and the full response body are logged at debug level before
                    // the status is checked.
                    AppLog.Log.Debug("Message (json): " + json);
                    AppLog.Log.Debug("Response message: " + message);

                    if (rawMessage.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                    {
                        Token = "";
                    }

                    // True only for a success status. False covers a failed logon, an empty token,
                    // an error status and any exception.
                    return rawMessage.IsSuccessStatusCode;
                }
            }
            catch
            {
            }
            return false;
        }

    }
}
