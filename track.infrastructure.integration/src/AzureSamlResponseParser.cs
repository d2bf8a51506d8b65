/*
 * Checks an incoming SAML response in two separate steps. TryParse decodes the Base64, loads the
 * XML with external resolution turned off, requires a success status, and reads the NameID plus
 * the email and name claims from the assertion directly under Response. VerifyAllSignatures does
 * not run during TryParse: the caller must pass it the Document from a successful parse, together
 * with a certificate file path. That check requires exactly one assertion in the document,
 * requires every XML-DSig signature to verify against the certificate, and requires at least one
 * signature to cover the whole document or that assertion. Expected failures come back as result
 * objects carrying an error code instead of exceptions.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace track.infrastructure.integration
{
    public class AzureSamlResponseParser
    {
        /// <summary>
        /// ExtractAttribute compares this value case-insensitively against each Attribute element's
        /// Name.
        /// </summary>
        public const string EmailAddressClaimUri =
            "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress";

        public const string NameClaimUri =
            "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name";

        /// <summary>
        /// The failure codes are checked in order: InvalidBase64 for blank or malformed input,
        /// InvalidXml when the text will not load, AuthenticationNotSuccessful when the status is
        /// not success, and UserIdentifierMissing when all three identifiers are blank.
        /// </summary>
        public virtual AzureSamlParseResult TryParse(string samlResponseBase64)
        {
            if (string.IsNullOrWhiteSpace(samlResponseBase64))
                return AzureSamlParseResult.Failed(AzureSamlResponseError.InvalidBase64);

            byte[] responseBytes;

            try
            {
                responseBytes = Convert.FromBase64String(samlResponseBase64);
            }
            catch (FormatException)
            {
                return AzureSamlParseResult.Failed(AzureSamlResponseError.InvalidBase64);
            }

            // The bytes are always decoded as UTF-8, whatever encoding the XML declaration names.
            string responseXml = Encoding.UTF8.GetString(responseBytes);

            // PreserveWhitespace keeps the text exactly as received, so signature digests later
            // computed over this same document match. A null XmlResolver stops external entities
            // and DTDs from being fetched while loading.
            var xmlDoc = new XmlDocument
            {
                PreserveWhitespace = true,
                XmlResolver = null
            };

            try
            {
                xmlDoc.LoadXml(responseXml);
            }
            catch (XmlException)
            {
                return AzureSamlParseResult.Failed(AzureSamlResponseError.InvalidXml);
            }

            if (!IsSuccessStatus(xmlDoc))
                return AzureSamlParseResult.Failed(AzureSamlResponseError.AuthenticationNotSuccessful);

            var namespaceManager = CreateNamespaceManager(xmlDoc);

            string nameId = ExtractNameId(xmlDoc, namespaceManager);
            string email = ExtractAttribute(xmlDoc, namespaceManager, EmailAddressClaimUri);
            string upn = ExtractAttribute(xmlDoc, namespaceManager, NameClaimUri);

            // One non-blank identifier is enough; the other two may be returned as null or empty.
            if (string.IsNullOrWhiteSpace(nameId)
                && string.IsNullOrWhiteSpace(email)
                && string.IsNullOrWhiteSpace(upn))
            {
                return AzureSamlParseResult.Failed(AzureSamlResponseError.UserIdentifierMissing);
            }

            // The loaded document is handed back so signature checking runs on exactly the tree
            // the identifiers were read from.
            return AzureSamlParseResult.Succeeded(
                xmlDoc,
                nameId,
                email,
                upn);
        }

        /// <summary>
        /// The certificate file is only checked for existence; any exception raised while loading
        /// it is not caught here.
        /// </summary>
        public virtual AzureSamlSignatureResult VerifyAllSignatures(XmlDocument xmlDoc, string certificateFilePath)
        {
            if (string.IsNullOrWhiteSpace(certificateFilePath))
                return AzureSamlSignatureResult.Failed(AzureSamlResponseError.CertificateNotConfigured);

            if (!File.Exists(certificateFilePath))
                return AzureSamlSignatureResult.Failed(AzureSamlResponseError.CertificateFileNotFound);

            var certificate = new X509Certificate2(certificateFilePath);

            // GetElementsByTagName searches at every depth, so signatures anywhere in the
            // document, not only on the assertion, must pass.
            XmlNodeList signatureNodes = xmlDoc.GetElementsByTagName(
                "Signature",
                "http://www.w3.org/2000/09/xmldsig#");

            if (signatureNodes.Count == 0)
                return AzureSamlSignatureResult.Failed(AzureSamlResponseError.NoSignatureFound);

            var namespaceManager = CreateNamespaceManager(xmlDoc);

            // This query finds only assertions that are direct children of the Response root,
            // which is the path the extraction XPaths read from.
            XmlNodeList assertionNodes = xmlDoc.SelectNodes(
                "/samlp:Response/saml:Assertion",
                namespaceManager);

            XmlNodeList allAssertionNodes = xmlDoc.GetElementsByTagName(
                "Assertion",
                "urn:oasis:names:tc:SAML:2.0:assertion");

            // Both counts must be 1. For example, one assertion under Response plus another nested
            // elsewhere gives counts of 1 and 2 and fails, so the assertion checked here is the
            // one whose values TryParse extracted.
            if (assertionNodes == null || assertionNodes.Count != 1 || allAssertionNodes.Count != 1)
                return AzureSamlSignatureResult.Failed(AzureSamlResponseError.SignatureVerificationFailed);

            var assertion = (XmlElement)assertionNodes[0];
            bool assertionCovered = false;

            // The loop fails on the first signature that does not verify, so a single bad
            // signature rejects the whole response.
            for (int i = 0; i < signatureNodes.Count; i++)
            {
                // A new SignedXml is created for each signature because each one loads its own
                // SignedInfo and references.
                var signedXml = new SignedXml(xmlDoc);
                signedXml.LoadXml((XmlElement)signatureNodes[i]);

                // Passing true checks only the signature value against this certificate's key; the
                // certificate chain and its validity are not checked.
                if (!signedXml.CheckSignature(certificate, true))
                    return AzureSamlSignatureResult.Failed(AzureSamlResponseError.SignatureVerificationFailed);

                if (ReferencesAssertion(signedXml, xmlDoc, assertion))
                    assertionCovered = true;
            }

            if (!assertionCovered)
                return AzureSamlSignatureResult.Failed(AzureSamlResponseError.SignatureVerificationFailed);

            return AzureSamlSignatureResult.Succeeded();
        }

        /// <summary>
        /// A reference counts when its URI is empty, which denotes the whole document, or when it
        /// is "#id" and that id resolves to the root element or to the assertion. Any other URI
        /// form is skipped, and the method returns false when nothing matches.
        /// </summary>
        private static bool ReferencesAssertion(SignedXml signedXml, XmlDocument xmlDoc, XmlElement assertion)
        {
            foreach (Reference reference in signedXml.SignedInfo.References)
            {
                string uri = reference.Uri;

                if (uri == string.Empty)
                    return true;

                if (uri == null || !uri.StartsWith("#", StringComparison.Ordinal))
                    continue;

                XmlElement referenced = signedXml.GetIdElement(xmlDoc, uri.Substring(1));

                if (referenced != null
                    && (referenced == xmlDoc.DocumentElement || referenced == assertion))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only the top-level StatusCode is read. A missing node or attribute becomes an empty
        /// string and fails. The suffix test is case-insensitive, so the standard
        /// "urn:oasis:names:tc:SAML:2.0:status:Success" value passes.
        /// </summary>
        private static bool IsSuccessStatus(XmlDocument xmlDoc)
        {
            var namespaceManager = CreateNamespaceManager(xmlDoc);

            XmlNode statusNode = xmlDoc.SelectSingleNode(
                "/samlp:Response/samlp:Status/samlp:StatusCode",
                namespaceManager);

            string statusValue = statusNode?.Attributes?["Value"]?.Value ?? string.Empty;

            return statusValue.EndsWith(
                "status:Success",
                StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// These prefixes serve only the XPath queries here. They match elements by namespace URI,
        /// whatever prefixes the document itself uses.
        /// </summary>
        private static XmlNamespaceManager CreateNamespaceManager(XmlDocument xmlDoc)
        {
            var namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);

            namespaceManager.AddNamespace(
                "samlp",
                "urn:oasis:names:tc:SAML:2.0:protocol");

            namespaceManager.AddNamespace(
                "saml",
                "urn:oasis:names:tc:SAML:2.0:assertion");

            return namespaceManager;
        }

        /// <summary>
        /// Only the first NameID under the direct assertion's Subject is read. The result is
        /// trimmed, or null when that element is absent.
        /// </summary>
        private static string ExtractNameId(XmlDocument xmlDoc, XmlNamespaceManager namespaceManager)
        {
            XmlNode nameIdNode = xmlDoc.SelectSingleNode(
                "/samlp:Response/saml:Assertion/saml:Subject/saml:NameID",
                namespaceManager);

            return nameIdNode != null
                ? nameIdNode.InnerText?.Trim()
                : null;
        }

        /// <summary>
        /// Returns the first AttributeValue of the first Attribute whose Name matches, trimmed.
        /// Later duplicates of that attribute and any further values are ignored, and null means no
        /// match or no value.
        /// </summary>
        private static string ExtractAttribute(
            XmlDocument xmlDoc,
            XmlNamespaceManager namespaceManager,
            string attributeName)
        {
            XmlNodeList attributeNodes = xmlDoc.SelectNodes(
                "/samlp:Response/saml:Assertion/saml:AttributeStatement/saml:Attribute",
                namespaceManager);

            if (attributeNodes == null)
                return null;

            foreach (XmlNode attributeNode in attributeNodes)
            {
                string name = attributeNode.Attributes?["Name"]?.Value;

                if (!string.Equals(name, attributeName, StringComparison.OrdinalIgnoreCase))
                    continue;

                XmlNode valueNode = attributeNode.SelectSingleNode(
                    "saml:AttributeValue",
                    namespaceManager);

                return valueNode != null
                    ? valueNode.InnerText?.Trim()
                    : null;
            }

            return null;
        }
    }

    /// <summary>
    /// Instances are made only through the two factories. A failed result leaves Document, NameId,
    /// Email and Upn null, so they should be read only when Success is true.
    /// </summary>
    public sealed class AzureSamlParseResult
    {
        public bool Success { get; private set; }
        public AzureSamlResponseError Error { get; private set; }
        public XmlDocument Document { get; private set; }
        public string NameId { get; private set; }
        public string Email { get; private set; }
        public string Upn { get; private set; }

        public static AzureSamlParseResult Succeeded(
            XmlDocument document,
            string nameId,
            string email,
            string upn)
        {
            return new AzureSamlParseResult
            {
                Success = true,
                Error = AzureSamlResponseError.None,
                Document = document,
                NameId = nameId,
                Email = email,
                Upn = upn
            };
        }

        public static AzureSamlParseResult Failed(AzureSamlResponseError error)
        {
            return new AzureSamlParseResult
            {
                Success = false,
                Error = error
            };
        }
    }

    /// <summary>
    /// Holds only the outcome and the error code; Error is None exactly when Success is true.
    /// </summary>
    public sealed class AzureSamlSignatureResult
    {
        public bool Success { get; private set; }
        public AzureSamlResponseError Error { get; private set; }

        public static AzureSamlSignatureResult Succeeded()
        {
            return new AzureSamlSignatureResult
            {
                Success = true,
                Error = AzureSamlResponseError.None
            };
        }

        public static AzureSamlSignatureResult Failed(AzureSamlResponseError error)
        {
            return new AzureSamlSignatureResult
            {
                Success = false,
                Error = error
            };
        }
    }
}
