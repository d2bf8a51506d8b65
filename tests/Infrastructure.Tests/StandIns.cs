/*
 * Finds the helper servers from environment variables, falling back to fixed loopback defaults. It
 * offers blocking calls to them: reading the mail files the SMTP server writes, seeding and
 * reading an HR server over HTTP, picking a free port and making a fresh temporary path. All HTTP
 * calls share one static HttpClient and wait synchronously for their result.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using MimeKit;
using Newtonsoft.Json.Linq;

namespace Infrastructure.Tests
{
    /// <summary>
    /// Where the stand-ins that .ci/run starts are: SMTP_STANDIN (host:port) and SMTP_MAILDIR for
    /// stubs/Smtp, HR_STANDIN_URL for stubs/HrServers.
    /// </summary>
    internal static class StandIns
    {
        /// <summary>
        /// One client shared by every call in the test run.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Read as host:port. SmtpHost and SmtpPort split it at the colon, so a value with no port
        /// makes SmtpPort throw.
        /// </summary>
        private static string Smtp => Environment.GetEnvironmentVariable("SMTP_STANDIN") ?? "127.0.0.1:2525";

        public static string SmtpHost => Smtp.Split(':')[0];

        public static int SmtpPort => int.Parse(Smtp.Split(':')[1]);

        public static string MailFolder => Environment.GetEnvironmentVariable("SMTP_MAILDIR") ?? Path.Combine(Path.GetTempPath(), "smtp-standin");

        /// <summary>
        /// Trailing slashes are trimmed from the base before the server name and one slash are
        /// added, so Give and Received can append a path directly.
        /// </summary>
        public static string HrUrl(string server) => (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/" + server + "/";

        /// <summary>The message the SMTP stand-in kept with this subject.</summary>
        public static MimeMessage ReceivedMail(string subject)
        {
            // Polls up to 50 times, 200 ms apart (about 10 s). Each round reads every .eml file
            // and returns the first whose subject matches exactly.
            for (int attempt = 0; attempt < 50; attempt++)
            {
                foreach (var file in Directory.GetFiles(MailFolder, "*.eml"))
                {
                    var message = MimeMessage.Load(file);
                    if (message.Subject == subject)
                    {
                        return message;
                    }
                }

                Thread.Sleep(200);
            }

            // Reached only when no file matched in any round.
            throw new InvalidOperationException("No message '" + subject + "' reached the SMTP stand-in.");
        }

        /// <summary>Gives an HR stand-in its staff (SGM: work orders).</summary>
        public static void Give(string server, string what, object records)
        {
            // records is serialised as a JSON array, so it has to be a collection. The PUT goes to
            // the server path plus what, and a non-success status throws.
            var content = new StringContent(JArray.FromObject(records).ToString(), Encoding.UTF8, "application/json");
            Http.PutAsync(HrUrl(server) + what, content).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }

        /// <summary>What was posted to an HR stand-in.</summary>
        public static JArray Received(string server)
        {
            // Reads the server's _received list as a JSON array.
            return JArray.Parse(Http.GetStringAsync(HrUrl(server) + "_received").GetAwaiter().GetResult());
        }

        /// <summary>
        /// Binding port 0 lets the OS choose a free loopback port. The listener is stopped at once,
        /// so nothing is listening on the returned port.
        /// </summary>
        public static int ClosedPort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static string TempFile(string name)
        {
            // A new folder named by a fresh Guid on each call keeps names from clashing. Only the
            // folder is created; the file itself is not.
            var folder = Path.Combine(Path.GetTempPath(), "infrastructure-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }
    }
}
