/*
 * Talks to a SOAP web service over one static HttpClient that carries Basic authentication and is
 * limited to TLS 1.2. The constructor builds that client, and because the field is static, every
 * instance shares it and each new instance replaces it. TestConnection and GetEmployees post a
 * request envelope to EmployeeDataForTA; GetEmployees parses the reply into EmployeeUMan records.
 * SendMovementsAsync groups movements by company, packs each movement into a fixed-layout text
 * stream, saves each envelope to a local file and posts it to DataCollector. Failed calls are
 * logged with the status, the reason and a shortened response body.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net.Sockets;
using System.Security;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using track.domain;
using track.infrastructure.logging;

namespace track.infrastructure.integration
{
    public class uManWS
    {
        private const int MaxLoggedResponseBodyLength = 500;
        private readonly string _url;
        private readonly string _username;
        private readonly string _password;

        private static HttpClient client;

        public uManWS(string url, string login, string password)
        {
            _url = url.EndsWith("/") ? url : url + "/";
            _username = login;
            _password = password;
            client = new HttpClient(CreateHttpClientHandler())
            {
                BaseAddress = new Uri(_url),
                Timeout = TimeSpan.FromMinutes(1)
            };

            // Encoding.ASCII turns any non-ASCII character in the login or password into '?', so
            // such credentials are sent as they are changed and not as typed.
            byte[] encoded = Encoding.ASCII.GetBytes($"{login}:{password}");
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(encoded));
        }

        private static HttpClientHandler CreateHttpClientHandler()
        {
            // ServicePointManager.SecurityProtocol is process-wide, so this also affects other
            // network code in the same process; if setting it fails, the failure is only logged.
            EnsureModernTlsProtocols();

            var handler = new HttpClientHandler();
            ApplySslProtocols(handler);

            return handler;
        }

        private static void EnsureModernTlsProtocols()
        {
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            }
            catch (Exception ex)
            {
                AppLog.Log.Warn("uMan WS: could not set ServicePointManager.SecurityProtocol to Tls12. " + ex.Message);
            }
        }

        private static void ApplySslProtocols(HttpClientHandler handler)
        {
            try
            {
                // The property is found by reflection, so the code still runs on a runtime whose
                // HttpClientHandler has no writable SslProtocols; in that case nothing is set and
                // there is no error.
                var protocolsProperty = typeof(HttpClientHandler)
                    .GetProperty("SslProtocols", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

                if (protocolsProperty != null && protocolsProperty.CanWrite)
                {
                    protocolsProperty.SetValue(handler, RequiredSslProtocols);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Warn("uMan WS: could not set HttpClientHandler.SslProtocols. " + ex.Message);
            }
        }

        public async Task<bool> TestConnection()
        {
            var requestUrl = _url + "EmployeeDataForTA?wsdl";

            try
            {
                // Dummy SOAP request just to check if server responds
                var dummyXml = BuildSoapEnvelope("", 0); // empty token, 0 days
                // Success only means the server answered with a 2xx status to a request with an
                // empty token and zero days; the response body is not read.
                var content = new StringContent(dummyXml, Encoding.UTF8, "text/xml");

                var response = await client.PostAsync("EmployeeDataForTA?wsdl", content).ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    AppLog.Log.Debug($"uMan WS TestConnection succeeded. URL: {requestUrl}, Status: {(int)response.StatusCode}");
                    return true;
                }

                await LogHttpFailureAsync("TestConnection", response).ConfigureAwait(false);
                return false;
            }
            catch (Exception ex)
            {
                // Every exception, including timeouts after the one-minute client limit, is turned
                // into a false result, so callers never see an exception from this method.
                AppLog.Log.Error($"uMan WS TestConnection failed. URL: {requestUrl}. {ex.Message}", ex);
                return false;
            }
        }

        public async Task<List<EmployeeUMan>> GetEmployees(string companyToken = "", int numberOfDays = 30)
        {
            var xml = BuildSoapEnvelope(companyToken, numberOfDays);
            var content = new StringContent(xml, Encoding.UTF8, "text/xml");

            var response = await client.PostAsync("EmployeeDataForTA?wsdl", content);
            // Unlike TestConnection, this method catches nothing: a non-2xx status throws
            // HttpRequestException here, and network and XML parse errors also reach the caller.
            response.EnsureSuccessStatusCode();

            var responseContent = await response.Content.ReadAsStringAsync();
            var employees = new List<EmployeeUMan>();

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities referenced by
            // the response.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responseContent);

            // Extraindo dados do XML usando XPath
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("ns", "http://services.web.umanwork.com/");

            // The query uses no prefix, so it matches only elements named return and item that are
            // in no namespace, at any depth; the prefixes registered above are not used by it.
            var nodes = xmlDoc.SelectNodes("//return/item", nsmgr);
            foreach (XmlNode node in nodes)
            {
                // The indexer returns the first child element with the given name, so a missing
                // element leaves its property null instead of failing.
                var emp = new EmployeeUMan
                {
                    companyToken = node["companyToken"]?.InnerText,
                    employeeId = node["employeeId"]?.InnerText,
                    name = node["name"]?.InnerText,
                    admissionDate = ParseDate(node["admissionDate"]),
                    resignationDate = ParseDate(node["resignationDate"]),
                    resignationTypeId = node["resignationTypeId"]?.InnerText,
                    resignationTypeDescription = node["resignationTypeDescription"]?.InnerText,
                    establishmentId = node["establishmentId"]?.InnerText,
                    establishmentDescription = node["establishmentDescription"]?.InnerText,
                    costCenterId = node["costCenterId"]?.InnerText,
                    costCenterDescription = node["costCenterDescription"]?.InnerText,
                    subDivisionId = node["subDivisionId"]?.InnerText,
                    subDivisionDescription = node["subDivisionDescription"]?.InnerText,
                    departmentId = node["departmentId"]?.InnerText,
                    departmentDescription = node["departmentDescription"]?.InnerText
                };
                employees.Add(emp);
            }

            return employees;
        }

        private string BuildSoapEnvelope(string companyToken, int numberOfDays)
        {
            return $@"<?xml version=""1.0"" encoding=""utf-8""?>
<soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:ser=""http://services.web.umanwork.com/"">
  <soapenv:Header/>
  <soapenv:Body>
    <ser:notResignedEmployees>
      <companyToken>{SecurityElement.Escape(companyToken)}</companyToken>
      <numberOfDays>{numberOfDays}</numberOfDays>
    </ser:notResignedEmployees>
  </soapenv:Body>
</soapenv:Envelope>";
        }

        private DateTime ParseDate(XmlNode node)
        {
            // Missing, blank or unparseable dates all come back as DateTime.MinValue, so callers
            // cannot tell "no date" apart from "bad date"; TryParse uses the current culture's
            // formats.
            if (node == null || string.IsNullOrWhiteSpace(node.InnerText)) return DateTime.MinValue;
            if (DateTime.TryParse(node.InnerText, out DateTime result)) return result;
            return DateTime.MinValue;
        }

        public class EmployeeUMan
        {
            public string companyToken { get; set; }
            public string employeeId { get; set; }
            public string name { get; set; }
            public DateTime admissionDate { get; set; }
            public DateTime resignationDate { get; set; }
            public string resignationTypeId { get; set; }
            public string resignationTypeDescription { get; set; }
            public string establishmentId { get; set; }
            public string establishmentDescription { get; set; }
            public string costCenterId { get; set; }
            public string costCenterDescription { get; set; }
            public string subDivisionId { get; set; }
            public string subDivisionDescription { get; set; }
            public string departmentId { get; set; }
            public string departmentDescription { get; set; }
        }

        public class MovementUMan
        {
            public string TerminalId { get; set; } = string.Empty;          // ex: "0033"
            public DateTime Timestamp { get; set; }                        // ex: 2026-03-20T08:05:00
            public string EmployeeCompany { get; set; } = string.Empty;    // ex: "0007"
            public string EmployeeId { get; set; } = string.Empty;         // ex: "5009"
        }

        public async Task<bool> SendMovementsAsync(List<MovementUMan> movements)
        {
            // An empty or null list returns false, the same value as a failed send, and no request
            // is made.
            if (movements == null || movements.Count == 0) return false;

            // Group by EmployeeCompany
            var movementsByCompany = movements.GroupBy(m => m.EmployeeCompany.PadLeft(3, '0'));

            bool allSuccess = true;

            foreach (var group in movementsByCompany)
            {
                var companyCode = group.Key;
                var streams = group.Select(FormatMovement).ToList();
                var xml = BuildMovementsEnvelope(streams, companyCode);
                var content = new StringContent(xml, Encoding.UTF8, "text/xml");

                // Log XML locally
                var logDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs", "MovementsXml");
                Directory.CreateDirectory(logDirectory);

                var timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmssfff");
                var filePath = Path.Combine(logDirectory, $"uman_{companyCode}_{timestamp}.xml");

                // The file is written before the send and outside the try, so an I/O error here
                // propagates to the caller and stops the remaining companies from being sent.
                File.WriteAllText(filePath, xml, Encoding.UTF8);

                AppLog.Log.Debug("uMan XML: " + xml);

                try
                {
                    // A failure for one company is logged and recorded in allSuccess, and the loop
                    // goes on to the remaining groups, so one failed company does not stop the
                    // others.
                    var response = await client.PostAsync("DataCollector?wsdl", content).ConfigureAwait(false);

                    if (!response.IsSuccessStatusCode)
                    {
                        allSuccess = false;
                        await LogHttpFailureAsync($"SendMovements (company {companyCode})", response).ConfigureAwait(false);
                    }

                }
                catch (Exception ex)
                {
                    allSuccess = false;
                    AppLog.Log.Error($"uMan WS SendMovements failed for company {companyCode}. URL: {_url}DataCollector?wsdl. {ex.Message}", ex);
                }
            }
            return allSuccess;
        }

        /// <summary>
        /// The stream is the 4-character terminal, the fixed code "30", a 14-character timestamp,
        /// then the 4-character company and id, which makes 28 characters when each value fits its
        /// width; for example terminal "33", 2026-03-20 08:05:00, company "7" and id "5009" give
        /// "0033302026032008050000075009". Longer values are not cut, so they push later fields to
        /// the right.
        /// </summary>
        private string FormatMovement(MovementUMan move)
        {
            var terminal = move.TerminalId.PadLeft(4, '0');
            var released = "30";
            var timestamp = move.Timestamp.ToString("yyyyMMddHHmmss"); // yyyyMMddHHmmss
            // PadLeft pads on the left, so "7" becomes "0007", like the left padding used for
            // the terminal and the id.
            var companyCode = move.EmployeeCompany.PadLeft(4, '0');
            var idNumber = move.EmployeeId.PadLeft(4, '0');
            
            return terminal + released + timestamp + companyCode + idNumber;
        }

        private static async Task LogHttpFailureAsync(string operation, HttpResponseMessage response)
        {
            // A response with no content logs an empty body instead of failing on the read.
            var responseBody = response.Content != null ? await response.Content.ReadAsStringAsync().ConfigureAwait(false) : string.Empty;

            AppLog.Log.Error(
                $"uMan WS {operation} failed. URL: {response.RequestMessage?.RequestUri}, " +
                $"Status: {(int)response.StatusCode}, Reason: {response.ReasonPhrase}, " +
                $"Body: {TruncateForLog(responseBody, MaxLoggedResponseBodyLength)}", null);
        }

        private static string TruncateForLog(string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // For example, a 700-character body is logged as its first 500 characters followed by
            // "...", while a 500-character body is logged whole.
            return value.Length <= maxLength ? value : value.Substring(0, maxLength) + "...";
        }

        private string BuildMovementsEnvelope(List<string> streams, string companyCode = "000")
        {
            var itemsBuilder = new StringBuilder();
            foreach (var s in streams)
            {
                // Each stream is escaped and written as its own item element, one per line inside
                // streams, in the order of the list.
                itemsBuilder.AppendLine($"<item>{SecurityElement.Escape(s)}</item>");
            }

            return $@"<?xml version=""1.0"" encoding=""utf-8""?>
<soapenv:Envelope xmlns:soapenv=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:ser=""http://services.web.umanwork.com/"">
  <soapenv:Header/>
  <soapenv:Body>
    <ser:processStreams>
      <streams>
        {itemsBuilder}
      </streams>
      <companyToken>{SecurityElement.Escape(companyCode)}</companyToken>
    </ser:processStreams>
  </soapenv:Body>
</soapenv:Envelope>";
        }

        /// <summary>
        /// This field is the only place that sets which protocol ApplySslProtocols gives the
        /// handler.
        /// </summary>
        private static readonly SslProtocols RequiredSslProtocols = SslProtocols.Tls12;
    }
}
