using System;
using System.Collections.Generic;
using System.Linq;

namespace track.application.Helpers
{
    /// <summary>
    /// Reads who is calling from a web request, for the audit log: the client address (the first
    /// X-Forwarded-For entry when a proxy set one), the browser and the kind of device.
    /// </summary>
    public static class HttpAuditContextHelper
    {
        public static ClientAuditContext BuildClientAuditContext(string userHostAddress, string userAgent, IDictionary<string, string> headers)
        {
            var ipAddress = userHostAddress ?? string.Empty;
            if (headers != null && headers.TryGetValue("X-Forwarded-For", out var forwarded) && !string.IsNullOrWhiteSpace(forwarded))
                ipAddress = forwarded.Split(',').First().Trim();

            var browser = NormalizeUserAgent(userAgent);
            return new ClientAuditContext
            {
                IpAddress = ipAddress,
                Browser = browser,
                Device = InferDeviceFromUserAgent(browser)
            };
        }

        /// <summary>
        /// The user agent on one line, trimmed; empty when there is none.
        /// </summary>
        public static string NormalizeUserAgent(string userAgent)
        {
            if (string.IsNullOrWhiteSpace(userAgent))
                return string.Empty;

            return string.Join(" ", userAgent.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// "Tablet", "Mobile" or "Desktop" from the words of the user agent; empty when there is
        /// none.
        /// </summary>
        public static string InferDeviceFromUserAgent(string userAgent)
        {
            if (string.IsNullOrWhiteSpace(userAgent))
                return string.Empty;

            var agent = userAgent.ToLowerInvariant();
            if (agent.Contains("ipad") || agent.Contains("tablet") || (agent.Contains("android") && !agent.Contains("mobile")))
                return "Tablet";
            if (agent.Contains("mobi") || agent.Contains("iphone") || agent.Contains("android"))
                return "Mobile";

            return "Desktop";
        }
    }
}
