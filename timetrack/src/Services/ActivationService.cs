/*
 * Exposes the licence server's version calls as blocking methods. The constructor resolves the
 * server address and builds one licensing service over a static HttpClient, with the program's
 * base directory as the licence path. Each method fills a request, waits for the asynchronous
 * call, and turns an unsuccessful result into an InvalidOperationException carrying the result's
 * message.
 */
using System;
using System.Data;
using System.Net.Http;
using System.Threading.Tasks;
using track.infrastructure.licensing.Abstractions;
using track.infrastructure.licensing.Models;
using track.infrastructure.licensing.Services;

namespace time.track.IntellilockWS
{
    /// <summary>
    /// The activation web service of the licence server, under its web-reference name: the same calls as
    /// 010's LicensingService, which does them. The address is the program's LICENCE_API_URL setting
    /// (appSettings, else the environment).
    /// </summary>
    public class ActivationService
    {
        /// <summary>
        /// Static, so every instance of this class sends through the same client.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        private readonly LicensingService _service;

        public string Url { get; }

        public ActivationService()
        {
            // The environment is read only when appSettings has no such key, and the empty string
            // is used when neither has one.
            Url = System.Configuration.ConfigurationManager.AppSettings["LICENCE_API_URL"] ?? Environment.GetEnvironmentVariable("LICENCE_API_URL") ?? string.Empty;
            _service = new LicensingService(Http, new LicensingOptions { ApiBaseUrl = Url, LicenseBasePath = AppDomain.CurrentDomain.BaseDirectory });
        }

        public int UpdateCurrentVersion(string hardwareId, string licence, string version)
        {
            var request = new UpdateCurrentVersionRequest { HardwareID = hardwareId, ProductID = licence, VersionApp = version };
            // Task.Run starts the call on the thread pool, so its continuations do not need the
            // calling thread that GetResult blocks. GetResult rethrows the original exception
            // rather than an AggregateException.
            var result = Task.Run(() => _service.UpdateCurrentVersionAsync(request)).GetAwaiter().GetResult();
            if (!result.Success)
            {
                throw new InvalidOperationException(result.Message);
            }
            return result.Data;
        }

        public byte[] GetCurrentLicenceVersionWithCompareKeys(string hardwareId, string licence, byte[] licenceFile, DataTable licenceKeys)
        {
            var request = new GetCurrentLicenceVersionRequest { HardwareID = hardwareId, ProductID = licence };
            var result = Task.Run(() => _service.GetCurrentLicenceVersionAsync(request)).GetAwaiter().GetResult();
            if (!result.Success)
            {
                throw new InvalidOperationException(result.Message);
            }
            // A successful result with no data still gives the caller a non-null, zero-length
            // array.
            return result.Data ?? new byte[0];
        }
    }
}
