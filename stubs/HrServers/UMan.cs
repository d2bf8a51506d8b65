// Stand-in for the uMan web services (SOAP, Basic authentication) that 006's uManWS calls:
// EmployeeDataForTA answers notResignedEmployees with the staff it was given (of the company
// asked for, not resigned or resigned within the days asked for); DataCollector takes
// processStreams, checking each 28-character stream (terminal, "30", yyyyMMddHHmmss, company,
// employee) against the staff it knows.
using System.Globalization;
using System.Text;
using System.Xml.Linq;

public sealed class UMan : HrServer
{
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace Service = "http://services.web.umanwork.com/";

    protected override HrReply AnswerClient(HrRequest request)
    {
        if (!HasBasicCredentials(request))
        {
            return HrReply.Status(401, "Basic authentication required.");
        }

        if (request.Is("POST", "EmployeeDataForTA"))
        {
            var call = Operation(request, "notResignedEmployees");
            var company = (string)call.Element("companyToken") ?? string.Empty;
            var days = (int?)call.Element("numberOfDays") ?? 0;
            var since = DateTime.Today.AddDays(-days);
            var items = Staff
                .Where(e => company == string.Empty || Text(e, "companyToken") == company)
                .Where(e => !DateTime.TryParse(Text(e, "resignationDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var resigned) || resigned >= since)
                .Select(e => new XElement("item", e.AsObject().Select(p => new XElement(p.Key, p.Value?.ToString()))));
            return Reply("notResignedEmployeesResponse", new XElement("return", items));
        }

        if (request.Is("POST", "DataCollector"))
        {
            var call = Operation(request, "processStreams");
            var company = (string)call.Element("companyToken") ?? string.Empty;
            var streams = call.Element("streams")?.Elements("item").Select(i => i.Value.Trim()).ToList() ?? new List<string>();
            foreach (var stream in streams)
            {
                var problem = CheckStream(stream);
                if (problem != null)
                {
                    return Fault("Stream '" + stream + "': " + problem);
                }
            }

            foreach (var stream in streams)
            {
                Received.Add(new System.Text.Json.Nodes.JsonObject { ["companyToken"] = company, ["stream"] = stream });
            }

            return Reply("processStreamsResponse", new XElement("return", streams.Count));
        }

        return HrReply.Status(404, "Unknown uMan call: " + request.Path);
    }

    private string CheckStream(string stream)
    {
        if (stream.Length != 28 || !stream.All(char.IsDigit))
        {
            return "not 28 digits";
        }

        if (stream.Substring(4, 2) != "30")
        {
            return "not a released punch";
        }

        if (!DateTime.TryParseExact(stream.Substring(6, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
        {
            return "bad date";
        }

        var employee = stream.Substring(24, 4);
        return Staff.Any(e => Text(e, "employeeId").PadLeft(4, '0') == employee) ? null : "unknown employee " + employee;
    }

    /// <summary>
    /// Any Basic pair passes here if its decoded text has a colon after at least one character,
    /// whatever the user name and password are; the real service checks the credentials themselves.
    /// Text that is not valid base64 makes the decoding throw, and Program turns that into a 400
    /// rather than this 401.
    /// </summary>
    private static bool HasBasicCredentials(HrRequest request)
    {
        if (!request.Authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var pair = Encoding.ASCII.GetString(Convert.FromBase64String(request.Authorization.Substring(6).Trim()));
        return pair.IndexOf(':') > 0;
    }

    private static XElement Operation(HrRequest request, string name) =>
        XDocument.Parse(request.Body).Root?.Element(Soap + "Body")?.Element(Service + name)
        ?? throw new InvalidOperationException("No " + name + " in the SOAP body.");

    private static HrReply Reply(string name, XElement content) =>
        HrReply.Xml(new XDocument(new XElement(Soap + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soap", Soap),
            new XElement(Soap + "Body",
                new XElement(Service + name, new XAttribute(XNamespace.Xmlns + "ns2", Service), content)))).ToString());

    private static HrReply Fault(string message) =>
        HrReply.Xml(new XDocument(new XElement(Soap + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soap", Soap),
            new XElement(Soap + "Body",
                new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Client"),
                    new XElement("faultstring", message))))).ToString(), 500);
}
