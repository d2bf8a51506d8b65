/*
 * Builds a SAML 2.0 login redirect URL for the HTTP-Redirect binding. It writes an AuthnRequest
 * XML string, compresses it with raw DEFLATE, Base64-encodes it, URL-escapes the result into the
 * SAMLRequest query parameter, and adds RelayState when one is given. Nothing is kept between
 * calls, and each call makes a new request ID and timestamp.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace track.infrastructure.integration
{
    public sealed class AzureSamlRequestBuilder
    {
        public string BuildRedirectUrl(
            string idpLoginUrl,
            string spEntityId,
            string assertionConsumerServiceUrl,
            string relayState)
        {
            // The underscore is needed because an XML ID must not start with a digit, and the "N"
            // format gives 32 hex digits with no hyphens, which can start with one.
            string requestId = "_" + Guid.NewGuid().ToString("N");
            // The time is taken in UTC, so the literal Z suffix is correct.
            string issueInstant = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");

            string request =
                "<samlp:AuthnRequest xmlns:samlp=\"urn:oasis:names:tc:SAML:2.0:protocol\" "
                + "xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\" "
                + "ID=\"" + requestId + "\" "
                + "Version=\"2.0\" "
                + "IssueInstant=\"" + issueInstant + "\" "
                + "Destination=\"" + idpLoginUrl + "\" "
                + "AssertionConsumerServiceURL=\"" + assertionConsumerServiceUrl + "\" "
                + "ProtocolBinding=\"urn:oasis:names:tc:SAML:2.0:bindings:HTTP-POST\">"
                + "<saml:Issuer>" + spEntityId + "</saml:Issuer>"
                + "</samlp:AuthnRequest>";

            var requestBytes = Encoding.UTF8.GetBytes(request);

            string encodedRequest;
            using (var output = new MemoryStream())
            {
                // leaveOpen keeps the MemoryStream usable after the DeflateStream is disposed.
                // Disposing it at the end of this block flushes the last compressed bytes, so
                // ToArray must run only after the block closes.
                using (var deflate = new DeflateStream(output, CompressionLevel.Optimal, leaveOpen: true))
                {
                    deflate.Write(requestBytes, 0, requestBytes.Length);
                }

                encodedRequest = Convert.ToBase64String(output.ToArray());
            }

            string redirectUrl = idpLoginUrl
                + "?SAMLRequest=" + Uri.EscapeDataString(encodedRequest);

            // RelayState is left out entirely for null, empty or whitespace values, instead of
            // being sent as an empty parameter.
            if (!string.IsNullOrWhiteSpace(relayState))
            {
                redirectUrl += "&RelayState=" + Uri.EscapeDataString(relayState);
            }

            return redirectUrl;
        }
    }
}
