// Stand-in for the vendor's licence server (the licence API that 010's LicensingService calls).
// It listens on 127.0.0.1 at the port given on its command line and answers every request,
// whatever the endpoint, with a refusal in the API's own envelope: {Success:false, Message, Data:null}.
// It never issues a licence.
using System.Net;
using System.Text;

var port = args.Length > 0 ? int.Parse(args[0]) : 5089;
var listener = new HttpListener();
listener.Prefixes.Add($"http://127.0.0.1:{port}/");
listener.Start();
Console.WriteLine($"Licence server stand-in refusing every request on http://127.0.0.1:{port}/");

var refusal = Encoding.UTF8.GetBytes("{\"Success\":false,\"Message\":\"Licence refused by the licence server.\",\"Data\":null}");
while (true)
{
    var context = await listener.GetContextAsync();
    using (var reader = new StreamReader(context.Request.InputStream))
    {
        await reader.ReadToEndAsync();
    }

    Console.WriteLine($"{context.Request.HttpMethod} {context.Request.Url?.AbsolutePath}: refused");
    context.Response.StatusCode = 200;
    context.Response.ContentType = "application/json";
    context.Response.ContentLength64 = refusal.Length;
    await context.Response.OutputStream.WriteAsync(refusal);
    context.Response.Close();
}
