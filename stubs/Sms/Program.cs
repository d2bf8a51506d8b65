// Stand-in for the SMS gateway that the service's SmsService (014) calls: JSON over HTTP on
// 127.0.0.1 at the port given on the command line. Messages sent (POST /messages/out) are kept and
// count as delivered at once (dateSend); GET /messages/out/{id} reads one back, GET /messages/out
// lists them all. Received messages are what a try puts in with POST /messages/in
// {number, message[, createdAt]}; GET /messages/in lists those not yet processed and
// PUT /messages/in/{id} stores their dateProcessed and client.
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

var port = args.Length > 0 ? int.Parse(args[0]) : 5093;
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"SMS gateway stand-in on http://127.0.0.1:{port}/");

var gate = new object();
var sent = new List<JsonObject>();
var received = new List<JsonObject>();

while (true)
{
    var context = await listener.GetContextAsync();
    _ = Task.Run(() => Serve(context));
}

void Serve(HttpListenerContext context)
{
    var request = context.Request;
    string body;
    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
    {
        body = reader.ReadToEnd();
    }

    var path = (request.Url?.AbsolutePath ?? "/").Trim('/').Split('/');
    int status = 200;
    JsonNode reply;
    lock (gate)
    {
        try
        {
            reply = Answer(request.HttpMethod, path, body, ref status);
        }
        catch (Exception ex)
        {
            status = 400;
            reply = new JsonObject { ["message"] = ex.Message };
        }
    }

    Console.WriteLine($"{request.HttpMethod} {request.Url?.PathAndQuery}: {status}");
    var bytes = Encoding.UTF8.GetBytes(reply?.ToJsonString() ?? "null");
    context.Response.StatusCode = status;
    context.Response.ContentType = "application/json";
    context.Response.ContentLength64 = bytes.Length;
    context.Response.OutputStream.Write(bytes);
    context.Response.Close();
}

JsonNode Answer(string method, string[] path, string body, ref int status)
{
    if (path.Length < 2 || path[0] != "messages" || (path[1] != "out" && path[1] != "in"))
    {
        status = 404;
        return new JsonObject { ["message"] = "Unknown path" };
    }

    var list = path[1] == "out" ? sent : received;
    if (path.Length == 2 && method == "GET")
    {
        var items = path[1] == "in" ? list.Where(m => m["dateProcessed"] == null) : list;
        return new JsonArray(items.Select(m => (JsonNode)m.DeepClone()).ToArray());
    }

    if (path.Length == 2 && method == "POST")
    {
        var message = JsonNode.Parse(body)!.AsObject();
        if (string.IsNullOrWhiteSpace(message["number"]?.ToString()))
        {
            throw new InvalidOperationException("A message needs a number.");
        }

        message["id"] = list.Count + 1;
        message["createdAt"] ??= DateTime.Now.ToString("s");
        if (path[1] == "out")
        {
            message["dateSend"] = DateTime.Now.ToString("s");
        }

        list.Add(message);
        return message.DeepClone();
    }

    var found = path.Length == 3 && int.TryParse(path[2], out var id) ? list.FirstOrDefault(m => (int)m["id"]! == id) : null;
    if (found == null)
    {
        status = 404;
        return new JsonObject { ["message"] = "No such message" };
    }

    if (method == "PUT" && path[1] == "in")
    {
        var update = JsonNode.Parse(body)!.AsObject();
        found["dateProcessed"] = update["dateProcessed"]?.DeepClone();
        found["client"] = update["client"]?.DeepClone();
    }

    return found.DeepClone();
}
