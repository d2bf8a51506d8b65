// Stand-in for the SAP HR web service ZWS_HR_EMPLOYEE (document/literal SOAP, Basic
// authentication) that 014's TalrirelSAP proxy calls: the six ZhrFmUpdate* functions. A call for a
// personnel number (PPernr) among the staff it was given ([{"pernr": "7"}]) is kept, with its
// fields, and answered with no return message, which the client takes as success; any other
// personnel number gets an error return (type E), as SAP answers for an unknown employee.
// The Pelbevo functions that take a table of items (ZhrWsFaltas: absences, ZhrWsSubDeslocacao:
// allocations, ZhrWsHorasextra: extra hours, ZhrWsAfetacaocustos: cost-centre shares, 004's SAP) keep each item, with its fields, and answer with no return message.
// The Pelbevo listings (SOAP 1.2: ZhrWsListagemAusencias, the absence types; ZhrWsListagemHorarios, the
// work schedules) answer the items the stand-in was given for them with
// PUT /sap/_listings ({"ZhrWsListagemAusencias": [{"Moabw": "..", "Subty": "..", ..}], ..}), each an item.
using System.Text;
using System.Text.Json.Nodes;
using System.Xml.Linq;

public sealed class Sap : HrServer
{
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private static readonly XNamespace Functions = "urn:sap-com:document:sap:soap:functions:mc-style";

    private static readonly string[] Calls =
    {
        "ZhrFmUpdateAddressData", "ZhrFmUpdateBankData", "ZhrFmUpdateFiscalData", "ZhrFmUpdatePersonalData", "ZhrFmUpdateCommData", "ZhrFmUpdateDocument"
    };

    private static readonly string[] TableCalls = { "ZhrWsFaltas", "ZhrWsSubDeslocacao", "ZhrWsHorasextra", "ZhrWsAfetacaocustos" };

    private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";

    private JsonObject listings = new();

    protected override HrReply AnswerClient(HrRequest request)
    {
        if (request.Is("PUT", "_listings"))
        {
            listings = JsonNode.Parse(request.Body)?.AsObject() ?? new JsonObject();
            return HrReply.Json(new JsonObject { ["count"] = listings.Count });
        }

        if (!request.Authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)
            || Encoding.ASCII.GetString(Convert.FromBase64String(request.Authorization.Substring(6).Trim())).IndexOf(':') <= 0)
        {
            return new HrReply { StatusCode = 401, Challenge = "Basic realm=\"SAP\"", Body = "{\"message\":\"Basic authentication required.\"}" };
        }

        var call = request.Method == "POST" ? XDocument.Parse(request.Body).Root?.Element(Soap + "Body")?.Elements().FirstOrDefault() : null;
        var listing = request.Method == "POST" ? XDocument.Parse(request.Body).Root?.Element(Soap12 + "Body")?.Elements().FirstOrDefault() : null;
        if (listing != null && listing.Name.Namespace == Functions && listing.Name.LocalName.StartsWith("ZhrWsListagem"))
        {
            var answer = new XElement(Functions + (listing.Name.LocalName + "Response"));
            foreach (var row in (listings[listing.Name.LocalName] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
            {
                answer.Add(new XElement("item", row.Select(field => new XElement(field.Key, field.Value?.ToString()))));
            }

            return new HrReply { ContentType = "application/soap+xml; charset=utf-8", Body = new XDocument(new XElement(Soap12 + "Envelope",
                new XAttribute(XNamespace.Xmlns + "env", Soap12), new XAttribute(XNamespace.Xmlns + "n0", Functions), new XElement(Soap12 + "Body", answer))).ToString() };
        }

        if (call != null && call.Name.Namespace == Functions && TableCalls.Contains(call.Name.LocalName))
        {
            foreach (var item in call.Descendants("item"))
            {
                var kept = new JsonObject { ["function"] = call.Name.LocalName };
                foreach (var field in item.Elements())
                {
                    kept[field.Name.LocalName] = field.Value;
                }

                Received.Add(kept);
            }

            return Envelope(new XElement(Functions + (call.Name.LocalName + "Response")), 200);
        }

        if (call == null || call.Name.Namespace != Functions || !Calls.Contains(call.Name.LocalName))
        {
            return Envelope(new XElement(Soap + "Fault", new XElement("faultcode", "soap-env:Client"),
                new XElement("faultstring", "Unknown SAP call: " + call?.Name)), 500);
        }

        string pernr = (string)call.Element("PPernr") ?? string.Empty;
        var response = new XElement(Functions + (call.Name.LocalName + "Response"));
        if (Staff.Any(e => Text(e, "pernr") == pernr))
        {
            var kept = new JsonObject { ["function"] = call.Name.LocalName };
            foreach (var field in call.Elements())
            {
                kept[field.Name.LocalName] = field.Value;
            }

            Received.Add(kept);
        }
        else
        {
            // The address function returns a BAPIRET2 (mixed-case fields), the others a BAPIRETURN1.
            bool ret2 = call.Name.LocalName == "ZhrFmUpdateAddressData";
            response.Add(new XElement("ObjReturn",
                new XElement(ret2 ? "Type" : "TYPE", "E"),
                new XElement(ret2 ? "Id" : "ID", "PG"),
                new XElement(ret2 ? "Number" : "NUMBER", "001"),
                new XElement(ret2 ? "Message" : "MESSAGE", "Personnel number " + pernr + " does not exist")));
        }

        return Envelope(response, 200);
    }

    private static HrReply Envelope(XElement content, int statusCode) =>
        HrReply.Xml(new XDocument(new XElement(Soap + "Envelope",
            new XAttribute(XNamespace.Xmlns + "soap-env", Soap),
            new XAttribute(XNamespace.Xmlns + "n0", Functions),
            new XElement(Soap + "Body", content))).ToString(), statusCode);
}
