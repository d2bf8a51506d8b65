/*
 * Opens a parking barrier by sending HTTP requests to the relay device that drives it. OpenAsync
 * checks the device address, defaults the open time to three seconds and dispatches on device.Type
 * to one of two device-specific paths. Both paths build their URL with BuildDeviceUrl and send
 * through SendAsync, which reports success as a bool and logs and swallows every exception. Any
 * other device type is reported as UnsupportedDevice without sending a request.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;

namespace track.application.Services.Parking
{
    public sealed class ParkBarrierHttpOpener : IParkBarrierOpener
    {
        /// <summary>
        /// Shared client used for the POST requests; the credentialed GET path in SendAsync builds
        /// its own client.
        /// </summary>
        private readonly HttpClient _httpClient;

        public ParkBarrierHttpOpener(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<ParkBarrierOpenResult> OpenAsync(DeviceDto device, int relay, int openSeconds, CancellationToken cancellationToken)
        {
            if (device == null || string.IsNullOrWhiteSpace(device.IpAddress))
                return new ParkBarrierOpenResult { Opened = false, Error = "MissingDeviceAddress" };

            // Zero or negative durations become 3 seconds.
            var seconds = openSeconds > 0 ? openSeconds : 3;

            if (device.Type == AppIdentifiers.idDevicesTypeKMTronic)
                return await OpenKmtronicAsync(device, relay, seconds, cancellationToken).ConfigureAwait(false);

            if (device.Type == AppIdentifiers.idDevicesTypeShelly)
                return await OpenShellyAsync(device, relay, seconds, cancellationToken).ConfigureAwait(false);

            return new ParkBarrierOpenResult { Opened = false, UnsupportedDevice = true };
        }

        private async Task<ParkBarrierOpenResult> OpenKmtronicAsync(DeviceDto device, int relay, int seconds, CancellationToken cancellationToken)
        {
            // The relay number goes into the query exactly as given.
            var url = BuildDeviceUrl(device, $"/relays.cgi?relay={relay}");
            var ok = await SendAsync(url, device, useBasic: true, cancellationToken).ConfigureAwait(false);
            if (!ok)
                return new ParkBarrierOpenResult { Opened = false, Error = "KmtronicOpenFailed" };

            // Not awaited: the result returns as soon as the first request succeeds, and the same
            // request is sent again in the background after the delay. A failure there only
            // reaches the log.
            _ = CloseKmtronicLaterAsync(url, device, seconds);
            return new ParkBarrierOpenResult { Opened = true };
        }

        private async Task CloseKmtronicLaterAsync(string url, DeviceDto device, int seconds)
        {
            try
            {
                await Task.Delay(TimeSpan.FromSeconds(seconds)).ConfigureAwait(false);
                // Uses CancellationToken.None, so cancelling the open call does not stop the
                // second request.
                await SendAsync(url, device, useBasic: true, CancellationToken.None).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("ParkBarrierHttpOpener: KMtronic close failed.", ex);
            }
        }

        private async Task<ParkBarrierOpenResult> OpenShellyAsync(DeviceDto device, int relay, int seconds, CancellationToken cancellationToken)
        {
            // relay is taken as 1-based and turned into the device's 0-based index, with 0 and
            // below mapped to index 0; relay 2 with 5 seconds gives "/relay/1?turn=on&timer=5".
            // The duration travels in the timer parameter, so no follow-up request is sent.
            var index = relay > 0 ? relay - 1 : 0;
            var url = BuildDeviceUrl(device, $"/relay/{index}?turn=on&timer={seconds}");
            var ok = await SendAsync(url, device, useBasic: false, cancellationToken).ConfigureAwait(false);
            return ok
                ? new ParkBarrierOpenResult { Opened = true }
                : new ParkBarrierOpenResult { Opened = false, Error = "ShellyOpenFailed" };
        }

        private static string BuildDeviceUrl(DeviceDto device, string pathAndQuery)
        {
            // A port of 0 or below falls back to 80; the address is inserted as stored.
            var port = device.Port > 0 ? device.Port : 80;
            return $"http://{device.IpAddress}:{port}{pathAndQuery}";
        }

        /// <summary>
        /// Handles three cases. With useBasic and a login, a POST goes through the shared client
        /// with a Basic header built from base64 of ASCII "login:password". Without useBasic but
        /// with a login, a separate client sends a GET with a 5-second timeout, and its handler
        /// answers the server's authentication challenge. With no login, a POST without credentials
        /// goes through the shared client. Only a 2xx status counts as success.
        /// </summary>
        private async Task<bool> SendAsync(string url, DeviceDto device, bool useBasic, CancellationToken cancellationToken)
        {
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Post, url);
                if (useBasic && !string.IsNullOrWhiteSpace(device.CommunicationLogin))
                {
                    var raw = device.CommunicationLogin + ":" + (device.CommunicationPassword ?? string.Empty);
                    request.Headers.Authorization = new AuthenticationHeaderValue(
                        "Basic",
                        Convert.ToBase64String(Encoding.ASCII.GetBytes(raw)));
                }
                else if (!useBasic && !string.IsNullOrWhiteSpace(device.CommunicationLogin))
                {
                    var credentials = new NetworkCredential(device.CommunicationLogin, device.CommunicationPassword ?? string.Empty);
                    using var handler = new HttpClientHandler { Credentials = credentials };
                    using var digestClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
                    using var digestRequest = new HttpRequestMessage(HttpMethod.Get, url);
                    using var digestResponse = await digestClient.SendAsync(digestRequest, cancellationToken).ConfigureAwait(false);
                    return digestResponse.IsSuccessStatusCode;
                }

                using var response = await _httpClient.SendAsync(request, cancellationToken).ConfigureAwait(false);
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex)
            {
                // Cancellation and timeouts also land here, so a cancelled call returns false
                // instead of throwing.
                AppLog.Log.Error("ParkBarrierHttpOpener: request failed for " + url + ".", ex);
                return false;
            }
        }
    }
}
