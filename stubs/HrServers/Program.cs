// Stand-ins for the outside HR/ERP servers that 006's clients call: Talentia (REST), uMan (SOAP),
// Unikpeople (OAuth + REST) and SGM (REST), the SAP HR web service 014 calls (SOAP), and the
// Cezanne HR (OAuth + REST) and Eticadata (cookie session + REST) servers the portal's employee
// imports call. One listener on 127.0.0.1 at the port given on the command line serves them under
// /talentia/, /uman/, /unikpeople/, /sgm/, /sap/, /cezanne/ and /eticadata/; each client's base
// URL setting points at its folder. Each server keeps the staff (SGM: work orders) it is given
// with PUT /<server>/_staff (SGM: PUT /sgm/_workorders), answers the client's calls from that and
// from what the call sends, and keeps what is posted to it, readable with GET /<server>/_received.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

var port = args.Length > 0 ? int.Parse(args[0]) : 5091;
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"HR server stand-ins on http://127.0.0.1:{port}/ (talentia, uman, unikpeople, sgm, sap, cezanne, eticadata)");

var servers = new Dictionary<string, HrServer>(StringComparer.OrdinalIgnoreCase)
{
    ["talentia"] = new Talentia(),
    ["uman"] = new UMan(),
    ["unikpeople"] = new Unikpeople(),
    ["sgm"] = new Sgm(),
    ["sap"] = new Sap(),
    ["cezanne"] = new Cezanne(),
    ["eticadata"] = new Eticadata()
};

while (true)
{
    var context = await listener.GetContextAsync();
    _ = Task.Run(() => Serve(context));
}

async Task Serve(HttpListenerContext context)
{
    var request = new HrRequest(context.Request);
    HrReply reply;
    try
    {
        reply = servers.TryGetValue(request.Server, out var server)
            ? server.Answer(request)
            : HrReply.Status(404, "No such server: " + request.Server);
    }
    catch (Exception ex)
    {
        reply = HrReply.Status(400, ex.Message);
    }

    Console.WriteLine($"{request.Method} {context.Request.Url?.PathAndQuery}: {reply.StatusCode}");
    var bytes = Encoding.UTF8.GetBytes(reply.Body);
    context.Response.StatusCode = reply.StatusCode;
    context.Response.ContentType = reply.ContentType;
    if (reply.Challenge != null) context.Response.AddHeader("WWW-Authenticate", reply.Challenge);
    if (reply.Cookie != null) context.Response.AddHeader("Set-Cookie", reply.Cookie);
    context.Response.ContentLength64 = bytes.Length;
    await context.Response.OutputStream.WriteAsync(bytes);
    context.Response.Close();
}

/// <summary>One request: the server folder, the path below it, the headers and the body read whole.</summary>
public sealed class HrRequest
{
    public HrRequest(HttpListenerRequest request)
    {
        Method = request.HttpMethod;
        var segments = (request.Url?.AbsolutePath ?? "/").Trim('/').Split('/', 2);
        Server = segments[0];
        Path = segments.Length > 1 ? segments[1] : string.Empty;
        Authorization = request.Headers["Authorization"] ?? string.Empty;
        _cookies = request.Cookies;
        using var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8);
        Body = reader.ReadToEnd();
    }

    public string Method { get; }
    public string Server { get; }
    public string Path { get; }
    public string Authorization { get; }
    public string Body { get; }
    private readonly CookieCollection _cookies;

    /// <summary>The value of the cookie the client sent under that name, or null.</summary>
    public string Cookie(string name) => _cookies[name]?.Value;

    public bool Is(string method, string path) =>
        Method.Equals(method, StringComparison.OrdinalIgnoreCase) && Path.Equals(path, StringComparison.OrdinalIgnoreCase);
}

public sealed class HrReply
{
    public int StatusCode { get; init; } = 200;
    public string ContentType { get; init; } = "application/json";
    public string Body { get; init; } = string.Empty;
    public string Challenge { get; init; }
    public string Cookie { get; set; }

    public static HrReply Json(JsonNode node, int statusCode = 200) => new() { StatusCode = statusCode, Body = node?.ToJsonString() ?? "null" };
    public static HrReply Xml(string xml, int statusCode = 200) => new() { StatusCode = statusCode, ContentType = "text/xml; charset=utf-8", Body = xml };
    public static HrReply Status(int statusCode, string message) => Json(new JsonObject { ["message"] = message }, statusCode);
}

/// <summary>
/// What every stand-in shares: the staff it was given, what was posted to it, and the two
/// stand-in-only calls that set the one and read the other.
/// </summary>
public abstract class HrServer
{
    protected readonly object Gate = new();
    protected JsonArray Staff = new();
    protected readonly JsonArray Received = new();
    protected readonly HashSet<string> Tokens = new();

    protected virtual string StaffPath => "_staff";

    public HrReply Answer(HrRequest request)
    {
        lock (Gate)
        {
            if (request.Is("PUT", StaffPath))
            {
                Staff = JsonNode.Parse(request.Body)?.AsArray() ?? new JsonArray();
                return HrReply.Json(new JsonObject { ["count"] = Staff.Count });
            }

            if (request.Is("GET", "_received"))
            {
                return HrReply.Json(Received.DeepClone());
            }

            return AnswerClient(request);
        }
    }

    protected abstract HrReply AnswerClient(HrRequest request);

    protected string NewToken()
    {
        var token = Guid.NewGuid().ToString("N");
        Tokens.Add(token);
        return token;
    }

    protected bool HasToken(HrRequest request, string scheme) =>
        request.Authorization.StartsWith(scheme + " ", StringComparison.OrdinalIgnoreCase)
        && Tokens.Contains(request.Authorization.Substring(scheme.Length + 1).Trim());

    protected static string Text(JsonNode node, string name) => node?[name]?.ToString() ?? string.Empty;
}
