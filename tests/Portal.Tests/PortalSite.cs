using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace Portal.Tests
{
    /// <summary>
    /// A copy of time's web root (markup, web.config, Content, bin from the build) with the tests' sign-in
    /// helper page added, served by stubs/PortalHost on a free port, on a new database of the SQL Server
    /// stand-in (127.0.0.1, port SQLSERVER_PORT or 1433). The licence server is the one LICENCE_API_URL names.
    /// </summary>
    public sealed class PortalSite : IDisposable
    {
        private readonly string _dir;
        private readonly Process _host;
        private readonly object _firstRunLock = new object();
        public string Root { get; }
        public Uri BaseUri { get; }
        public string DatabaseName { get; } = "portal_test" + Guid.NewGuid().ToString("N").Substring(0, 12);
        public FirstRunResult FirstRun { get; private set; }

        public PortalSite()
        {
            var repo = FindRepo();
            _dir = Path.Combine(Path.GetTempPath(), "portal-tests-" + Guid.NewGuid().ToString("N"));
            Root = Path.Combine(_dir, "web");
            CopyWebRoot(Path.Combine(repo, "time"), Root);
            CopyDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebRoot"), Root);

            var port = FreePort();
            BaseUri = new Uri("http://127.0.0.1:" + port + "/");
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(repo, "stubs", "PortalHost", "bin", "Debug", "PortalHost.exe") + "\" " + port + " \"" + Root + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            _host = Process.Start(start);
            _host.BeginOutputReadLine();
            _host.BeginErrorReadLine();
            // Ready when it answers a visitor as a site does (a redirect to its sign-in), not as soon as its port takes a
            // connection: a request in the application's first moments may be answered otherwise.
            using (var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }))
                for (var i = 0; i < 100; i++)
                {
                    try { if ((int)client.GetAsync(BaseUri).Result.StatusCode / 100 == 3) break; }
                    catch (AggregateException) { }
                    Thread.Sleep(200);
                }
        }

        public string SqlServer => "127.0.0.1," + (Environment.GetEnvironmentVariable("SQLSERVER_PORT") ?? "1433");

        /// <summary>The test database as the first run sets it up (for a step no page offers).</summary>
        public string ConnectionString => "Data Source=" + SqlServer + ";Initial Catalog=" + DatabaseName + ";User ID=sa;Password=x";

        /// <summary>The first run, once for all tests: a new visitor opens /, the portal sends him to FormDatabase, which he fills in.</summary>
        public FirstRunResult EnsureFirstRun()
        {
            lock (_firstRunLock)
            {
                if (FirstRun != null)
                    return FirstRun;
                var browser = new Browser(BaseUri);
                var result = new FirstRunResult { SettingsExistedBefore = File.Exists(Path.Combine(Root, "AppDatabase.txt")) };
                var form = browser.Get("/");
                result.RootRedirects = browser.Visited.ToList();
                result.FormPage = form;
                result.AfterSubmit = browser.Submit(form, "ButtonOk", new Dictionary<string, string>
                {
                    { "ASPxComboBoxDatabase", "SQL" },
                    { "ASPxTextBoxServer", SqlServer },
                    { "ASPxTextBoxLogin", "sa" },
                    { "ASPxTextBoxPassword", "x" },
                    { "ASPxTextBoxDatabase", DatabaseName }
                });
                result.SubmitRedirects = browser.Visited.ToList();
                return FirstRun = result;
            }
        }

        /// <summary>A browser signed in through the tests' helper page (FormLogin's calls, after its licence checks).</summary>
        public Browser SignIn(string login, string password)
        {
            EnsureFirstRun();
            var browser = new Browser(BaseUri);
            browser.Get("/Tests/SignIn.aspx?login=" + Uri.EscapeDataString(login) + "&password=" + Uri.EscapeDataString(password));
            return browser;
        }

        /// <summary>Signed in as admin, with the session's licence granting these (tests' helper page).</summary>
        public Browser Licensed(string grants)
        {
            var browser = SignIn("admin", "admin");
            Xunit.Assert.Equal("ok", browser.Get("/Tests/Licence.aspx?" + grants).Html.Trim());
            return browser;
        }

        public void Dispose()
        {
            try { if (!_host.HasExited) _host.Kill(); } catch (InvalidOperationException) { }
            try { Directory.Delete(_dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }

        private static string FindRepo()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Program.sln")))
                dir = dir.Parent;
            return dir?.FullName ?? throw new DirectoryNotFoundException("Program.sln not found above the test assembly");
        }

        /// <summary>The web root is time less its sources and build leftovers (src, obj) and any settings of a local run.</summary>
        private static void CopyWebRoot(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var dir in Directory.GetDirectories(from))
            {
                var name = Path.GetFileName(dir);
                if (name != "src" && name != "obj")
                    CopyDirectory(dir, Path.Combine(to, name));
            }
            foreach (var file in Directory.GetFiles(from))
            {
                var name = Path.GetFileName(file);
                if (name != "AppDatabase.txt" && name != "lastUpdate.txt" && !name.EndsWith(".csproj"))
                    File.Copy(file, Path.Combine(to, name));
            }
        }

        private static void CopyDirectory(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from))
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
            foreach (var dir in Directory.GetDirectories(from))
                CopyDirectory(dir, Path.Combine(to, Path.GetFileName(dir)));
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    public class FirstRunResult
    {
        public bool SettingsExistedBefore;
        public List<Uri> RootRedirects;
        public Page FormPage;
        public Page AfterSubmit;
        public List<Uri> SubmitRedirects;
    }

    /// <summary>A page as the browser got it: its address (after redirects) and its HTML.</summary>
    public class Page
    {
        public Uri Url;
        public HttpStatusCode Status;
        public string Html;

        /// <summary>The form's fields as a browser posts them: hidden and text inputs, selected options, checked boxes (none disabled).</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input\\b[^>]*>", RegexOptions.IgnoreCase))
            {
                var type = Attribute(input.Value, "type") ?? "text";
                var name = Attribute(input.Value, "name");
                if (name == null || type == "submit" || type == "image" || Attribute(input.Value, "disabled") != null)
                    continue;
                if ((type == "checkbox" || type == "radio") && Attribute(input.Value, "checked") == null)
                    continue;
                fields[name] = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : ""));
            }
            foreach (Match select in Regex.Matches(Html, "<select\\b([^>]*)>(.*?)</select>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                var name = Attribute(select.Groups[1].Value, "name");
                var option = Regex.Matches(select.Groups[2].Value, "<option\\b[^>]*>", RegexOptions.IgnoreCase).Cast<Match>()
                    .FirstOrDefault(o => Attribute(o.Value, "selected") != null);
                if (name != null && Attribute(select.Groups[1].Value, "disabled") == null)
                    fields[name] = WebUtility.HtmlDecode(option == null ? "" : Attribute(option.Value, "value") ?? "");
            }
            return fields;
        }

        /// <summary>The full name of the control whose ID is <paramref name="id"/> (names carry the naming containers: ctl00$MainContent$id).</summary>
        public string NameOf(string id)
        {
            var match = Regex.Matches(Html, "name=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)
                .FirstOrDefault(n => n == id || n.EndsWith("$" + id));
            return match ?? throw new InvalidOperationException("no control " + id + " on " + Url);
        }

        /// <summary>The tag of the element with this ID, if any.</summary>
        public string Tag(string id)
        {
            var match = Regex.Match(Html, "<[a-z]+\\b[^>]*\\bid=\"([^\"]*_)?" + Regex.Escape(id) + "\"[^>]*>", RegexOptions.IgnoreCase);
            return match.Success ? match.Value : null;
        }

        internal static string Attribute(string tag, string name)
        {
            var match = Regex.Match(tag, "\\s" + name + "(?:=\"([^\"]*)\")?", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }
    }

    /// <summary>A browser session: cookies kept, redirects followed and recorded, forms posted back.</summary>
    public class Browser
    {
        private readonly HttpClient _client;
        private readonly Uri _base;
        public CookieContainer Cookies { get; } = new CookieContainer();
        public List<Uri> Visited { get; } = new List<Uri>();
        public Page Last { get; private set; }

        public Browser(Uri baseUri)
        {
            _base = baseUri;
            _client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromMinutes(3) };
        }

        public Page Get(string url)
        {
            Visited.Clear();
            return Follow(_client.GetAsync(new Uri(_base, url)).Result);
        }

        /// <summary>A page method called as the page's script calls it (JSON posted to Page.aspx/Method, with the session's cookies
        /// and, where given, the calling page's address as the browser's Referer); the answer.</summary>
        public string PostJson(string url, string json, Page from = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(_base, url)) { Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json") };
            request.Headers.Referrer = from?.Url;
            return _client.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>Posts the page's form back as a click on the button whose ID is <paramref name="button"/>, with fields set by control ID.</summary>
        public Page Submit(Page page, string button, IDictionary<string, string> values)
        {
            var fields = page.Fields();
            foreach (var value in values)
                fields[page.NameOf(value.Key)] = value.Value;
            fields[page.NameOf(button)] = "x";
            var action = Regex.Match(page.Html, "<form\\b[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            Visited.Clear();
            var content = FormContent(fields);
            return Follow(_client.PostAsync(new Uri(page.Url, WebUtility.HtmlDecode(action)), content).Result);
        }

        /// <summary>Posts the page's form back as a control's own postback (__doPostBack(target, argument)), e.g. a grid's
        /// NEW / UPDATE / CANCEL / DELETE|i commands, with fields set by control ID (or ID path such as "ASPxGridView1$E2").</summary>
        public Page PostBack(Page page, string target, string argument, IDictionary<string, string> values)
        {
            var fields = page.Fields();
            foreach (var value in values)
                fields[page.NameOf(value.Key)] = value.Value;
            fields["__EVENTTARGET"] = Regex.Matches(page.Html, "name=\"([^\"]*)\"|__doPostBack\\(&#39;([^&]*)&#39;").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
                .Select(n => n.EndsWith("$" + target) ? n : n.Contains("$" + target + "$") ? n.Substring(0, n.IndexOf("$" + target + "$") + target.Length + 1) : null)
                .FirstOrDefault(n => n != null) ?? throw new InvalidOperationException("no control " + target + " on " + page.Url);
            fields["__EVENTARGUMENT"] = argument;
            var action = Regex.Match(page.Html, "<form\\b[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            Visited.Clear();
            return Follow(_client.PostAsync(new Uri(page.Url, WebUtility.HtmlDecode(action)), FormContent(fields)).Result);
        }

        /// <summary>As <see cref="Submit"/>, with a field posted once per value (check boxes of one name, such as a tree's ticked nodes).</summary>
        public Page Submit(Page page, string button, IDictionary<string, string> values, string multiple, IEnumerable<string> multipleValues)
        {
            var fields = page.Fields();
            foreach (var value in values)
                fields[page.NameOf(value.Key)] = value.Value;
            fields[page.NameOf(button)] = "x";
            var name = page.NameOf(multiple);
            fields.Remove(name);
            var action = Regex.Match(page.Html, "<form\\b[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            Visited.Clear();
            var all = fields.Concat(multipleValues.Select(v => new KeyValuePair<string, string>(name, v)));
            return Follow(_client.PostAsync(new Uri(page.Url, WebUtility.HtmlDecode(action)), FormContent(all)).Result);
        }

        /// <summary>As <see cref="Submit"/>, with several fields each posted once per value (a tree's ticked nodes and a grid's selected rows).</summary>
        public Page Submit(Page page, string button, IDictionary<string, string> values, IDictionary<string, IEnumerable<string>> multiple)
        {
            var fields = page.Fields();
            foreach (var value in values)
                fields[page.NameOf(value.Key)] = value.Value;
            fields[page.NameOf(button)] = "x";
            var all = multiple.SelectMany(m => { var name = page.NameOf(m.Key); fields.Remove(name); return m.Value.Select(v => new KeyValuePair<string, string>(name, v)); }).ToList();
            var action = Regex.Match(page.Html, "<form\\b[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase).Groups[1].Value;
            Visited.Clear();
            return Follow(_client.PostAsync(new Uri(page.Url, WebUtility.HtmlDecode(action)), FormContent(fields.Concat(all))).Result);
        }

        /// <summary>The form url-encoded (FormUrlEncodedContent refuses a form longer than a URI, as a big page's view state is).</summary>
        private static HttpContent FormContent(IEnumerable<KeyValuePair<string, string>> fields)
        {
            var body = string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value ?? "")));
            return new StringContent(body, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
        }

        private Page Follow(HttpResponseMessage response)
        {
            for (var i = 0; i < 10 && (int)response.StatusCode >= 300 && (int)response.StatusCode < 400; i++)
            {
                var next = new Uri(response.RequestMessage.RequestUri, response.Headers.Location);
                Visited.Add(next);
                if (next.Host != _base.Host)
                    return Last = new Page { Url = next, Status = response.StatusCode, Html = "" };
                response = _client.GetAsync(next).Result;
            }
            return Last = new Page { Url = response.RequestMessage.RequestUri, Status = response.StatusCode, Html = response.Content.ReadAsStringAsync().Result };
        }
    }
}
