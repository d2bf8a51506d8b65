/*
 * Names the outcomes of checking an Azure SAML response, from a None value through decoding, XML,
 * certificate, signature and user identifier failures.
 */
using System.Data.SqlClient;
using System.Net.Http;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Web;

namespace track.infrastructure.integration
{
    public enum AzureSamlResponseError
    {
        None, // this isn't really an error
        InvalidBase64,
        InvalidXml,
        AuthenticationNotSuccessful,
        CertificateNotConfigured,
        CertificateFileNotFound,
        NoSignatureFound,
        SignatureVerificationFailed,
        UserIdentifierMissing
    }
}
