// Stand-in for IIS (Debian's xsp4 crashes at start): a small console host that serves an ASP.NET
// WebForms web root under Mono. ApplicationHost creates the web application's AppDomain; the host
// object in it listens with HttpListener and hands each request to HttpRuntime through ListenerWorkerRequest.
// Usage: PortalHost.exe <port> [web root, default time]
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace PortalHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: PortalHost.exe <port> [web root]");
                return 2;
            }
            var root = Path.GetFullPath(args.Length > 1 ? args[1] : "time");
            // The web application's AppDomain loads its types from the web root's bin/: the host goes there too.
            var self = typeof(Program).Assembly.Location;
            var copy = Path.Combine(root, "bin", Path.GetFileName(self));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            if (!File.Exists(copy) || File.GetLastWriteTimeUtc(copy) != File.GetLastWriteTimeUtc(self))
            {
                File.Copy(self, copy, true);
                File.SetLastWriteTimeUtc(copy, File.GetLastWriteTimeUtc(self));
            }
            Console.WriteLine("Serving " + root + " on http://127.0.0.1:" + port + "/");
            while (true)
            {
                // The application restarts (new AppDomain) when its bin/ or web.config changes: start it again.
                var host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", root);
                host.Start(port);
                try
                {
                    while (host.IsAlive()) Thread.Sleep(1000);
                }
                catch (AppDomainUnloadedException) { }
                catch (System.Runtime.Remoting.RemotingException) { }
            }
        }
    }

    /// <summary>Lives in the web application's AppDomain: listens and runs each request through HttpRuntime.</summary>
    public class Host : MarshalByRefObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService() => null;

        public bool IsAlive() => listener.IsListening;

        public void Start(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            AppDomain.CurrentDomain.DomainUnload += (s, e) => listener.Close();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { break; }
                    ThreadPool.QueueUserWorkItem(_ => Process(context));
                }
            }) { IsBackground = true }.Start();
        }

        private static void Process(HttpListenerContext context)
        {
            var request = new ListenerWorkerRequest(context);
            try
            {
                HttpRuntime.ProcessRequest(request);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                try { context.Response.StatusCode = 500; context.Response.Close(); } catch { }
            }
        }
    }

    /// <summary>One request from HttpListener, as System.Web reads and answers it.</summary>
    public class ListenerWorkerRequest : HttpWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly HttpListenerRequest request;
        private readonly HttpListenerResponse response;

        public ListenerWorkerRequest(HttpListenerContext context)
        {
            this.context = context;
            request = context.Request;
            response = context.Response;
        }

        public override string GetUriPath() => request.Url.AbsolutePath;
        public override string GetQueryString() => request.Url.Query.TrimStart('?');
        public override string GetRawUrl() => request.RawUrl;
        public override string GetHttpVerbName() => request.HttpMethod;
        public override string GetHttpVersion() => "HTTP/" + request.ProtocolVersion;
        public override string GetRemoteAddress() => request.RemoteEndPoint.Address.ToString();
        public override int GetRemotePort() => request.RemoteEndPoint.Port;
        public override string GetLocalAddress() => request.LocalEndPoint.Address.ToString();
        public override int GetLocalPort() => request.LocalEndPoint.Port;
        public override string GetServerName() => request.Url.Host;
        public override string GetAppPath() => HttpRuntime.AppDomainAppVirtualPath;
        public override string GetAppPathTranslated() => HttpRuntime.AppDomainAppPath;
        public override string GetFilePath() => PageEnd() < 0 ? GetUriPath() : GetUriPath().Substring(0, PageEnd());
        public override string GetFilePathTranslated() => MapPath(GetFilePath());
        public override string GetPathInfo() => PageEnd() < 0 ? "" : GetUriPath().Substring(PageEnd());

        /// <summary>As IIS splits it: a path that goes on past a page (Page.aspx/Method, a page method call) is the
        /// page's path and, after it, path info; -1 when the path ends at its file.</summary>
        private int PageEnd()
        {
            var path = GetUriPath();
            foreach (var extension in new[] { ".aspx/", ".asmx/", ".ashx/" })
            {
                var at = path.IndexOf(extension, StringComparison.OrdinalIgnoreCase);
                if (at >= 0)
                    return at + extension.Length - 1;
            }
            return -1;
        }

        public override string MapPath(string virtualPath)
        {
            var relative = virtualPath.Substring(Math.Min(virtualPath.Length, GetAppPath().TrimEnd('/').Length)).TrimStart('/');
            return Path.Combine(HttpRuntime.AppDomainAppPath, relative.Replace('/', Path.DirectorySeparatorChar));
        }

        public override string GetKnownRequestHeader(int index) => request.Headers[GetKnownRequestHeaderName(index)];

        public override string GetUnknownRequestHeader(string name) => request.Headers[name];

        public override string[][] GetUnknownRequestHeaders()
        {
            var headers = new System.Collections.Generic.List<string[]>();
            foreach (string name in request.Headers.AllKeys)
                if (GetKnownRequestHeaderIndex(name) < 0) headers.Add(new[] { name, request.Headers[name] });
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() => null;
        public override bool IsEntireEntityBodyIsPreloaded() => false;
        public override int ReadEntityBody(byte[] buffer, int size) => request.InputStream.Read(buffer, 0, size);
        public override int ReadEntityBody(byte[] buffer, int offset, int size) => request.InputStream.Read(buffer, offset, size);

        public override void SendStatus(int statusCode, string statusDescription)
        {
            response.StatusCode = statusCode;
            response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value) => SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);

        public override void SendUnknownResponseHeader(string name, string value)
        {
            // HttpListener sets these from its own properties.
            if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase)) response.ContentLength64 = long.Parse(value);
            // Mono's HttpResponse names the charset of its text/html and text/plain only once its Charset has been read or set,
            // which nothing does: name the response's encoding (web.config's responseEncoding) there, as IIS does.
            else if (name.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                response.ContentType = (value == "text/html" || value == "text/plain") && HttpContext.Current != null ? value + "; charset=" + HttpContext.Current.Response.Charset : value;
            else if (name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase)) response.SendChunked = true;
            else if (name.Equals("Keep-Alive", StringComparison.OrdinalIgnoreCase) || name.Equals("Connection", StringComparison.OrdinalIgnoreCase)) { }
            else response.Headers.Add(name, value);
        }

        public override void SendResponseFromMemory(byte[] data, int length) => response.OutputStream.Write(data, 0, length);

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename)) Send(file, offset, length);
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            using (var file = new FileStream(new Microsoft.Win32.SafeHandles.SafeFileHandle(handle, false), FileAccess.Read)) Send(file, offset, length);
        }

        private void Send(Stream file, long offset, long length)
        {
            file.Seek(offset, SeekOrigin.Begin);
            var buffer = new byte[64 * 1024];
            int read;
            while (length > 0 && (read = file.Read(buffer, 0, (int)Math.Min(buffer.Length, length))) > 0)
            {
                response.OutputStream.Write(buffer, 0, read);
                length -= read;
            }
        }

        public override void FlushResponse(bool finalFlush) => response.OutputStream.Flush();

        public override void EndOfRequest() => response.Close();
    }
}
