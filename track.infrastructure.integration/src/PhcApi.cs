/*
 * Client for a remote REST API reached through one HttpClient, which carries a fixed base address,
 * Basic authentication and a one-minute timeout. The Get methods send a GET to a resource path and
 * return the raw JSON body, or an empty string when the status is not a success. The Add and
 * Update methods fill a string.Format JSON template that mixes fixed fields with caller values,
 * then POST (Add) or PUT (Update) it to that same path. They return only whether the status was a
 * success, and return false when any exception occurs. The nested classes mirror the JSON field
 * names of each resource, so callers can deserialize the returned text with them.
 */
using Newtonsoft.Json;
using track.application.Interfaces;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;


namespace track.infrastructure.integration
{
    public class PhcApi
    {
        private readonly ILogicContext _logic;
        private readonly string _url;
        private readonly HttpMessageHandler handler = new HttpClientHandler();
        /// <summary>
        /// This single client is created in the constructor and shared by every request the
        /// instance sends.
        /// </summary>
        private HttpClient client = null;


        public PhcApi(ILogicContext logic, string url, string login, string password)
        {
            _logic = logic;
            _url = url;

            if (!_url.EndsWith("/"))
            {
                _url = _url + "/";
            }

            // TimeSpan(0, 1, 0) is hours, minutes, seconds, so each request times out after one
            // minute.
            client = new HttpClient(handler)
            {
                BaseAddress = new Uri(_url),
                Timeout = new TimeSpan(0, 1, 0)
            };
            // This is sent on every request as a custom header named ContentType. The real
            // Content-Type of each body comes from its StringContent.
            client.DefaultRequestHeaders.Add("ContentType", "application/json");

            // Basic credentials are "login:password" encoded as UTF-8 bytes and then Base64. For
            // example, login "a" and password "b" give "a:b", which becomes "YTpi".
            var byteArray = new UTF8Encoding().GetBytes(login + ":" + password);
            var data = Convert.ToBase64String(byteArray);
            client.DefaultRequestHeaders.Add("Authorization", "Basic " + data);
        }

        /// <summary>
        /// JsonConvert.ToString returns a quoted JSON string literal with escapes applied.
        /// Stripping the first and last characters leaves escaped text that fits inside the
        /// templates' own quotes: He said "hi" becomes He said \"hi\". A null input returns null,
        /// which string.Format renders as empty.
        /// </summary>
        private static string JsonText(string value)
        {
            if (value == null) return null;
            var quoted = JsonConvert.ToString(value);
            return quoted.Substring(1, quoted.Length - 2);
        }

        /// <summary>
        /// This requests the absence-type list only to check reachability. The body is read and
        /// discarded, and network errors or timeouts are not caught here.
        /// </summary>
        public async Task<bool> TestConnectionAsync()
        {
            var response = await client.GetAsync("api/AbsenceType");
            if (response.IsSuccessStatusCode)
            {
                string content = await response.Content.ReadAsStringAsync();
            }
            return response.IsSuccessStatusCode;
        }

        //Employees
        public async Task<string> GetEmployees()
        {
            // A non-success status returns an empty string; exceptions from the request itself are
            // not caught.
            var response = await client.GetAsync("api/Employee");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }

            return "";
        }

        /// <summary>
        /// Property names are lower-case so they match the API's JSON keys by name.
        /// </summary>
        public class Employee
        {
            public string tlmvl { get; set; }
            public string email { get; set; }
            public string tele { get; set; }
            public string nacnat { get; set; }
            public string codpost { get; set; }
            public int nhabil { get; set; }
            public int nacionali { get; set; }
            public int sscodigo { get; set; }
            public string ncont { get; set; }
            public string imagem { get; set; }
            public string bilocal { get; set; }
            public string bidata { get; set; }
            public string bino { get; set; }
            public string sexo { get; set; }
            public string dataadm { get; set; }
            public string nasc { get; set; }
            public string morada { get; set; }
            public int no { get; set; }
            public string nome { get; set; }
            public string pestamp { get; set; }
            public string status { get; set; }
        }

        //ExtraHours
        public async Task<string> GetAllExtraHours()
        {
            var response = await client.GetAsync("api/OverTime");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }

            return "";
        }

        /// <summary>
        /// In the template, factor and quantity go in as bare JSON numbers. typeEhCode and emplNumb
        /// are also bare numbers, so they must already be numeric text. id is quoted as hsstamp,
        /// and the description and name are escaped with JsonText. "ADM", "time.track" and ntipo 1
        /// are fixed.
        /// </summary>
        public async Task<bool> AddExtraHours(string id, string empName, DateTime date, string emplNumb, string typeEhCode, string typeEhDesc, decimal quantity, decimal factor)
        {
            try
            {
                // decimal.ToString uses the current culture, which may use a comma as the decimal
                // separator. Replacing the comma gives valid JSON: 1,5 becomes 1.5.
                var json = string.Format("{{ \"factor\": {0}," +
                    "\"obs\": \"time.track\"," +
                    "\"horas\": {1}," +
                    "\"tipohora\": \"{2}\"," +
                    "\"ousrinis\": \"ADM\"," +
                    "\"usrinis\": \"ADM\"," +
                    "\"hshecod\": {3}," +
                    "\"ntipo\": 1," +
                    "\"no\": {4}," +
                    "\"ntipo1\": \"Horas Extraordinárias\"," +
                    "\"data\": \"{5:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"nome\": \"{6}\"," +
                    "\"hsstamp\": \"{7}\"}}",
                    factor.ToString().Replace(",", "."),
                    quantity.ToString().Replace(",", "."),
                    JsonText(typeEhDesc),
                    typeEhCode,
                    emplNumb,
                    date,
                    JsonText(empName),
                    id);

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
                // ConfigureAwait(false) lets the continuation run without returning to the
                // caller's synchronization context.
                var rawMessage = await client.PostAsync("api/OverTime", httpContent).ConfigureAwait(false);
                // The response body is read but never used; only the status code decides the
                // result.
                var resp = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                return rawMessage.IsSuccessStatusCode;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The body is the same as AddExtraHours, sent with PUT. The URL holds no key, so id in
        /// hsstamp is the only part of the request that identifies the record.
        /// </summary>
        public async Task<bool> UpdateExtraHours(string id, string empName, DateTime date, string emplNumb, string typeEhCode, string typeEhDesc, decimal quantity, decimal factor)
        {
            try
            {
                var json = string.Format("{{ \"factor\": {0}," +
                    "\"obs\": \"time.track\"," +
                    "\"horas\": {1}," +
                    "\"tipohora\": \"{2}\"," +
                    "\"ousrinis\": \"ADM\"," +
                    "\"usrinis\": \"ADM\"," +
                    "\"hshecod\": {3}," +
                    "\"ntipo\": 1," +
                    "\"no\": {4}," +
                    "\"ntipo1\": \"Horas Extraordinárias\"," +
                    "\"data\": \"{5:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"nome\": \"{6}\"," +
                    "\"hsstamp\": \"{7}\"}}",
                    factor.ToString().Replace(",", "."),
                    quantity.ToString().Replace(",", "."),
                    JsonText(typeEhDesc),
                    typeEhCode,
                    emplNumb,
                    date,
                    JsonText(empName),
                    id);

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
                var rawMessage = await client.PutAsync("api/OverTime", httpContent).ConfigureAwait(false);
                var resp = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                return rawMessage.IsSuccessStatusCode;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Matches the fields of the overtime JSON template and can be used to deserialize
        /// GetAllExtraHours output.
        /// </summary>
        public class OverTime
        {
            public double factor { get; set; }
            public string obs { get; set; }
            public double horas { get; set; }
            public string tipohora { get; set; }
            public string ousrinis { get; set; }
            public string usrinis { get; set; }
            public int hshecod { get; set; }
            public int ntipo { get; set; }
            public int no { get; set; }
            public string ntipo1 { get; set; }
            public string data { get; set; }
            public string nome { get; set; }
            public string hsstamp { get; set; }
        }

        //Vacations
        public async Task<string> GetAllVacations()
        {
            var response = await client.GetAsync("api/Vacations");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }

            return "";
        }

        /// <summary>
        /// pano and ano both come from startDate's year and pmes from its month. A vacation that
        /// starts in month 12 of year Y and ends in the next year is therefore sent as year Y,
        /// month 12. numbDays is sent as given and is not derived from the two dates. Unlike the
        /// overtime payload, no is quoted as a string.
        /// </summary>
        public async Task<bool> AddVacations(string id, DateTime startDate, DateTime endDate, string emplNumb, int numbDays)
        {
            try
            {
                var json = string.Format("{{ \"ousrinis\": \"ADM\"," +
                    "\"usrinis\": \"ADM\"," +
                    "\"obs\": \"time.track\"," +
                    "\"fechado\": true," +
                    "\"pano\": {0}," +
                    "\"pmes\": {1}," +
                    "\"dias\": {2}," +
                    "\"ano\": {3}," +
                    "\"dataf\": \"{4:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"datai\": \"{5:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"no\": \"{6}\"," +
                    "\"fpstamp\": \"{7}\"}}",
                    startDate.Year, startDate.Month, numbDays, startDate.Year,
                    endDate, startDate, emplNumb, id);

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
                var rawMessage = await client.PostAsync("api/Vacations", httpContent).ConfigureAwait(false);
                var resp = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                return rawMessage.IsSuccessStatusCode;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The body is the same as AddVacations, sent with PUT; id in fpstamp is the only part of
        /// the request that identifies the record.
        /// </summary>
        public async Task<bool> UpdateVacations(string id, DateTime startDate, DateTime endDate, string emplNumb, int numbDays)
        {
            try
            {
                var json = string.Format("{{ \"ousrinis\": \"ADM\"," +
                    "\"usrinis\": \"ADM\"," +
                    "\"obs\": \"time.track\"," +
                    "\"fechado\": true," +
                    "\"pano\": {0}," +
                    "\"pmes\": {1}," +
                    "\"dias\": {2}," +
                    "\"ano\": {3}," +
                    "\"dataf\": \"{4:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"datai\": \"{5:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"no\": \"{6}\"," +
                    "\"fpstamp\": \"{7}\"}}",
                    startDate.Year, startDate.Month, numbDays, startDate.Year,
                    endDate, startDate, emplNumb, id);

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
                var rawMessage = await client.PutAsync("api/Vacations", httpContent).ConfigureAwait(false);
                var resp = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                return rawMessage.IsSuccessStatusCode;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Matches the vacation fields for reading GetAllVacations output.
        /// </summary>
        public class Vacation
        {
            public string ousrinis { get; set; }
            public string usrinis { get; set; }
            public string obs { get; set; }
            public bool fechado { get; set; }
            public int pano { get; set; }
            public int pmes { get; set; }
            public int dias { get; set; }
            public string ano { get; set; }
            public DateTime dataf { get; set; }
            public DateTime datai { get; set; }
            public int no { get; set; }
            public string fpstamp { get; set; }
        }

        //Absences
        public async Task<string> GetAllAbsences()
        {
            var response = await client.GetAsync("api/Absence");

            if (response.IsSuccessStatusCode)
            {
                return await response.Content.ReadAsStringAsync();
            }

            return "";
        }

        /// <summary>
        /// The month is sent twice, as quoted text in fmes and as a number in nfmes. fano is the
        /// year, fdia is numbDays, and idReason is inserted unquoted, so it must be numeric text.
        /// </summary>
        public async Task<bool> AddAbsences(string id, string empName, DateTime date, string emplNumb, bool descontaVenc, bool absenceJustified, bool discontaSubsidioRefe, int numbDays, string idReason, string nameReason, string horasfalta)
        {
            try
            {
                var json = string.Format("{{ \"ousrinis\": \"ADM\"," +
                    "\"usrinis\": \"ADM\"," +
                    "\"anabsen\": true," +
                    "\"fano\": {0}," +
                    "\"fmes\": \"{1}\"," +
                    "\"nfmes\": {2}," +
                    "\"tydescricao\": \"{3}\"," +
                    "\"tyfalta\": {4}," +
                    "\"ocorrencia\": 1," +
                    "\"fdia\": {5}," +
                    "\"refe\": {6}," +
                    "\"just\": {7}," +
                    "\"desconta\": {8}," +
                    "\"obs\": \"time.track\"," +
                    "\"ntipo\": 2," +
                    "\"no\": {9}," +
                    "\"ntipo1\": \"Faltas\"," +
                    "\"data\": \"{10:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"nome\": \"{11}\"," +
                    "\"hsstamp\": \"{12}\"}}",
                    date.Year, date.Month, date.Month, JsonText(nameReason), idReason, numbDays, discontaSubsidioRefe.ToString().ToLower(), absenceJustified.ToString().ToLower(), descontaVenc.ToString().ToLower(), emplNumb, date, JsonText(empName), id);

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
                var rawMessage = await client.PostAsync("api/Absence", httpContent).ConfigureAwait(false);
                var resp = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                return rawMessage.IsSuccessStatusCode;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// The body is the same as AddAbsences, sent with PUT; id in hsstamp is the only part of
        /// the request that identifies the record.
        /// </summary>
        public async Task<bool> UpdateAbsences(string id, string empName, DateTime date, string emplNumb, bool descontaVenc, bool absenceJustified, bool discontaSubsidioRefe, int numbDays, string idReason, string nameReason, string horasfalta)
        {
            try
            {
                var json = string.Format("{{ \"ousrinis\": \"ADM\"," +
                    "\"usrinis\": \"ADM\"," +
                    "\"anabsen\": true," +
                    "\"fano\": {0}," +
                    "\"fmes\": \"{1}\"," +
                    "\"nfmes\": {2}," +
                    "\"tydescricao\": \"{3}\"," +
                    "\"tyfalta\": {4}," +
                    "\"ocorrencia\": 1," +
                    "\"fdia\": {5}," +
                    "\"refe\": {6}," +
                    "\"just\": {7}," +
                    "\"desconta\": {8}," +
                    "\"obs\": \"time.track\"," +
                    "\"ntipo\": 2," +
                    "\"no\": {9}," +
                    "\"ntipo1\": \"Faltas\"," +
                    "\"data\": \"{10:yyyy-MM-ddTHH:mm:ss.fffffff+00:00}\"," +
                    "\"nome\": \"{11}\"," +
                    "\"hsstamp\": \"{12}\"}}",
                    date.Year, date.Month, date.Month, JsonText(nameReason), idReason, numbDays, discontaSubsidioRefe.ToString().ToLower(), absenceJustified.ToString().ToLower(), descontaVenc.ToString().ToLower(), emplNumb, date, JsonText(empName), id);

                var httpContent = new StringContent(json, Encoding.UTF8, "application/json");
                var rawMessage = await client.PutAsync("api/Absence", httpContent).ConfigureAwait(false);
                var resp = await rawMessage.Content.ReadAsStringAsync().ConfigureAwait(false);
                return rawMessage.IsSuccessStatusCode;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Matches the absence fields for reading GetAllAbsences output.
        /// </summary>
        public class Absence
        {
            public string ousrinis { get; set; }
            public string usrinis { get; set; }
            public bool anabsen { get; set; }
            public int fano { get; set; }
            public string fmes { get; set; }
            public int nfmes { get; set; }
            public string tydescricao { get; set; }
            public int tyfalta { get; set; }
            public int ocorrencia { get; set; }
            public int fdia { get; set; }
            public bool refe { get; set; }
            public bool just { get; set; }
            public bool desconta { get; set; }
            public string obs { get; set; }
            public int ntipo { get; set; }
            public int no { get; set; }
            public string ntipo1 { get; set; }
            public DateTime data { get; set; }
            public string nome { get; set; }
            public string hsstamp { get; set; }
        }
    }
}
