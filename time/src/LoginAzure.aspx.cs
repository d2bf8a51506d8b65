/*
 * Signs portal users in through a SAML 2.0 exchange with Azure AD. On a normal visit it loads the
 * application context and branding, and in cloud mode it takes the account ID from the clientId
 * query string or asks for it. The button redirects to the configured IdP with a deflated, Base64
 * AuthnRequest and passes the account ID as RelayState. The IdP posts SAMLResponse back to this
 * same page. ProcessSamlResponse then reloads the cloud context from RelayState, checks the
 * status, signatures and conditions, reads the NameID, email and UPN claims and matches a user.
 * LoginUser checks access, records an audit entry, issues a forms-authentication cookie and
 * redirects home.
 */
using DevExpress.Web;
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using track.application.Logic;
using track.application.Models;
using track.application.Services;
using track.domain;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.resources.Resources.Localization;

public class LoginAzure : BasePageExtended
{
    #region controls

    protected System.Web.UI.HtmlControls.HtmlGenericControl background;
    protected System.Web.UI.WebControls.Image BrandLogo;
    protected System.Web.UI.HtmlControls.HtmlGenericControl clientIdDiv;
    protected DevExpress.Web.ASPxImage imageClient;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxAccountID;
    protected DevExpress.Web.ASPxButton ButtonOk;
    protected System.Web.UI.WebControls.Label LabelStatus;
    protected System.Web.UI.WebControls.Label LabelCopyright;

    #endregion

    #region override

    private void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The context is loaded when it or its Logic is missing, or on a first view. If
            // LoadTimeTrack(true) fails, the page returns with nothing else set.
            if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || (!IsCallback && !IsPostBack))
            {
                if (!LoadTimeTrack(true))
                {
                    return;
                }

                InitializeBranding();
            }

            // Both licence checks run before SAMLResponse is examined, so a posted response is
            // never processed under a blocked licence.
            if (TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == track.application.Logic.Version.VersionType.TimeTrackLoginExpired)
            {
                AppLog.Log.Debug("Licence BLOCK");
                ShowAlertBox("Não tem permissões para utilizar a aplicação! Contacte o fornecedor!", "error");
                return;
            }

            if (!TimeTrackLogic.fLicence.ModulePortal)
            {
                AppLog.Log.Debug("Module portal is not enabled");
                ShowAlertBox("Não tem permissões para utilizar o Portal! Contacte o fornecedor!", "error");
                return;
            }

            // Check for SAML Response from Azure AD
            string samlResponseBase64 = Request.Form["SAMLResponse"];
            // A non-empty SAMLResponse field in the POST means the IdP is returning to this page.
            // It is processed, and the first-visit setup below is skipped.
            if (!string.IsNullOrEmpty(samlResponseBase64))
            {
                ProcessSamlResponse(samlResponseBase64);
                return;
            }

            if (!IsCallback && !IsPostBack)
            {
                LabelStatus.Visible = false;

                // In cloud mode a clientId query value fills the account box and leaves
                // clientIdDiv at its markup visibility. Without that value the div is shown so the
                // user can type an account ID.
                if (TimeTrackLogic.UseCloud)
                {
                    string clientId = Request.QueryString["clientId"];

                    if (!string.IsNullOrEmpty(clientId))
                    {
                        ASPxTextBoxAccountID.Text = clientId;
                    }
                    else
                    {
                        clientIdDiv.Visible = true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Exceptions raised anywhere in the SAML processing, including malformed date values
            // in the conditions, end here. They are logged with the stack trace and shown as a
            // generic Azure AD error.
            AppLog.Log.Error("Error on Azure login page: " + ex.Message + " | StackTrace: " + ex.StackTrace, ex);
            LabelStatus.Text = "Erro na autenticação Azure AD.";
            ShowAlertBox("Erro na autenticação Azure AD. Consulte os logs para mais detalhes.", "error");
        }
    }

    #endregion

    #region events

    protected void cmdAzureLogin_Click(object sender, EventArgs e)
    {
        try
        {
            string cloudClientId = null;

            // In cloud mode the trimmed account ID must be non-empty and must load a context
            // before the redirect. Outside cloud mode cloudClientId stays null, so no RelayState
            // is sent.
            if (TimeTrackLogic.UseCloud)
            {
                cloudClientId = ASPxTextBoxAccountID.Text.Trim();
                if (string.IsNullOrEmpty(cloudClientId))
                {
                    ShowAlertBox(Resx.EnterAccountId, "Warning");
                    return;
                }

                if (!LoadTimeTrack(false, cloudClientId))
                {
                    return;
                }

                AppLog.Log.Info("Azure SAML: Cloud client ID set: " + cloudClientId);
            }

            RedirectToAzureAd(cloudClientId);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("Error on Azure login button click: " + ex.Message, ex);
            ShowAlertBox("Erro na autenticação Azure AD.", "error");
        }
    }

    #endregion

    #region private methods

    private void InitializeBranding()
    {
        LabelCopyright.Text = DateTime.Now.Year + " Copyright @ " + TimeTrackLogic.TitleApplication;

        if (TimeTrackLogic.AccessBrand)
        {
            BrandLogo.ImageUrl = ResolveUrl("~/Content/Images/svg/logo_open_access.svg");
            BrandLogo.AlternateText = "access.track";
        }

        var bgControl = FindControlRecursive(this, "background") as System.Web.UI.HtmlControls.HtmlGenericControl;
        if (bgControl != null)
        {
            string bgImage;
            if (TimeTrackLogic.AccessBrand)
            {
                // Random.Next(0, 4) returns 0 to 3, so one of four backgrounds is used. For
                // example, 2 gives background_dashboard_accesstrack2.png.
                var number = new Random().Next(0, 4);
                bgImage = ResolveUrl(string.Format("~/Content/Images/svg/login/access/background_dashboard_accesstrack{0}.png", number));
            }
            else
            {
                bgImage = ResolveUrl("~/Content/Images/svg/login/background_dashboard_timetrack.png");
            }
            bgControl.Style.Add("background-image", "url('" + bgImage + "')");
        }
    }

    private void RedirectToAzureAd(string cloudClientId)
    {
        var parameter = TimeTrackLogic.Logic.Parameters.ParametersDto;
        var samlLoginUrl = parameter.AzureAdIdpLoginUrl;
        var spEntityId = parameter.AzureAdSpEntityId;
        // The assertion consumer URL is this page's URL without its query string, so the IdP posts
        // the response back here, where Page_Load detects SAMLResponse.
        var acsUrl = Request.Url.GetLeftPart(UriPartial.Path);

        // Both the IdP login URL and the SP entity ID are required. If either is missing, the
        // status label is shown and no redirect happens.
        if (string.IsNullOrEmpty(samlLoginUrl) || string.IsNullOrEmpty(spEntityId))
        {
            AppLog.Log.Error("Azure SAML configuration missing in database parameters (AzureAdIdpLoginUrl or AzureAdSpEntityId)");
            LabelStatus.Visible = true;
            LabelStatus.Text = "Configuração Azure AD em falta.";
            ShowAlertBox("Configuração Azure AD em falta. Configure os parâmetros Azure nas Configurações.", "error");
            return;
        }

        // SAML IDs are XML IDs, which cannot begin with a digit, so the leading underscore keeps a
        // GUID that starts with one valid. The instant is UTC in the xs:dateTime form SAML
        // expects.
        string requestId = "_" + Guid.NewGuid().ToString("N");
        string timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
        // The HTTP-POST ProtocolBinding asks the IdP to return its response as a form post to
        // acsUrl. The Issuer is the same SP entity ID that ValidateSamlConditions later requires
        // as the audience.
        string samlRequest = "<samlp:AuthnRequest xmlns:samlp=\"urn:oasis:names:tc:SAML:2.0:protocol\" xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\" ID=\"" + requestId + "\" Version=\"2.0\" "
            + "IssueInstant=\"" + timestamp + "\" Destination=\"" + samlLoginUrl + "\" AssertionConsumerServiceURL=\"" + acsUrl + "\" "
            + "ProtocolBinding=\"urn:oasis:names:tc:SAML:2.0:bindings:HTTP-POST\"><saml:Issuer>" + spEntityId + "</saml:Issuer></samlp:AuthnRequest>";

        // The HTTP-Redirect binding expects raw DEFLATE, then Base64, then URL encoding.
        // DeflateStream writes raw DEFLATE, and it must be disposed before ToArray so its final
        // block reaches memoryStream.
        byte[] samlRequestBytes = Encoding.UTF8.GetBytes(samlRequest);
        string encodedRequest;
        using (var memoryStream = new MemoryStream())
        {
            using (var deflateStream = new System.IO.Compression.DeflateStream(memoryStream, System.IO.Compression.CompressionMode.Compress))
            {
                deflateStream.Write(samlRequestBytes, 0, samlRequestBytes.Length);
            }
            encodedRequest = Convert.ToBase64String(memoryStream.ToArray());
        }

        string redirectUrl = samlLoginUrl + "?SAMLRequest=" + System.Web.HttpUtility.UrlEncode(encodedRequest);
        if (!string.IsNullOrEmpty(cloudClientId))
        {
            // RelayState carries the cloud account ID through the IdP. It comes back in the POST,
            // where ProcessSamlResponse uses it to reload the same account's context.
            redirectUrl = redirectUrl + "&RelayState=" + System.Web.HttpUtility.UrlEncode(cloudClientId);
        }

        AppLog.Log.Info("Azure SAML: Redirecting to IdP. RequestID=" + requestId + ", RelayState=" + (cloudClientId ?? "(none)"));
        // Redirect with false, followed by CompleteRequest, ends the request without the thread
        // abort that Redirect(url) raises.
        Response.Redirect(redirectUrl, false);
        Context.ApplicationInstance.CompleteRequest();
    }

    /// <summary>
    /// Each failed step sets the status label, shows an alert and returns without logging in. The
    /// RelayState reload comes first because the certificate file and the SP entity ID checked
    /// later are read from the loaded parameters.
    /// </summary>
    private void ProcessSamlResponse(string samlResponseBase64)
    {
        AppLog.Log.Info("Azure SAML: Processing SAML Response");

        // Check for RelayState (cloud clientId) from the POST body
        string relayState = Request.Form["RelayState"];
        AppLog.Log.Debug("Azure SAML: RelayState (cloudClientId)=" + (relayState ?? "(null)"));

        // If RelayState has a clientId, reload TimeTrack in cloud mode
        if (!string.IsNullOrEmpty(relayState))
        {
            AppLog.Log.Info("Azure SAML: Cloud mode - reloading TimeTrack with clientId=" + relayState);
            if (!LoadTimeTrack(false, relayState))
            {
                LabelStatus.Visible = true;
                LabelStatus.Text = "Erro na autenticação Azure AD.";
                ShowAlertBox("Cloud client not found: " + relayState, "error");
                return;
            }
        }

        byte[] samlResponseBytes;
        try
        {
            samlResponseBytes = Convert.FromBase64String(samlResponseBase64);
        }
        catch (FormatException ex)
        {
            AppLog.Log.Error("Azure SAML: Invalid Base64 in SAMLResponse", ex);
            LabelStatus.Visible = true;
            LabelStatus.Text = "Erro na autenticação Azure AD.";
            ShowAlertBox("Resposta Azure AD inválida.", "error");
            return;
        }

        var xmlResponse = Encoding.UTF8.GetString(samlResponseBytes);
        AppLog.Log.Debug("Azure SAML: Response XML received");

        // A null XmlResolver stops external resources, such as DTDs, from being fetched while
        // loading. PreserveWhitespace keeps whitespace exactly as received, which the signature
        // digests depend on.
        var xmlDoc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };

        try
        {
            xmlDoc.LoadXml(xmlResponse);
        }
        catch (XmlException ex)
        {
            AppLog.Log.Error("Azure SAML: Invalid XML in SAMLResponse", ex);
            LabelStatus.Visible = true;
            LabelStatus.Text = "Erro na autenticação Azure AD.";
            ShowAlertBox("Resposta Azure AD com formato inválido.", "error");
            return;
        }

        // Setup namespace manager for SAML namespaces
        var namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
        namespaceManager.AddNamespace("samlp", "urn:oasis:names:tc:SAML:2.0:protocol");
        namespaceManager.AddNamespace("saml", "urn:oasis:names:tc:SAML:2.0:assertion");

        // Validate SAML response status
        var statusNode = xmlDoc.SelectSingleNode("//samlp:Response/samlp:Status/samlp:StatusCode", namespaceManager);
        // A missing node or attribute yields "", which fails the check. A value such as
        // "urn:oasis:names:tc:SAML:2.0:status:Success" passes, because only its ending is
        // compared, ignoring case.
        var status = statusNode?.Attributes?["Value"]?.Value ?? string.Empty;

        if (!status.EndsWith("status:Success", StringComparison.OrdinalIgnoreCase))
        {
            AppLog.Log.Error("Azure SAML: Authentication not successful. Status=" + status);
            LabelStatus.Visible = true;
            LabelStatus.Text = "Erro na autenticação Azure AD.";
            ShowAlertBox("Autenticação Azure AD não foi bem sucedida.", "error");
            return;
        }

        // Verify signature using the IdP certificate from DB parameters
        if (!VerifySamlSignature(xmlDoc))
        {
            AppLog.Log.Error("Azure SAML: Signature verification failed");
            LabelStatus.Visible = true;
            LabelStatus.Text = "Erro na autenticação Azure AD.";
            ShowAlertBox("A assinatura da resposta Azure AD é inválida.", "error");
            return;
        }

        // Check the assertion is meant for this application, is within its validity window and is used only once
        if (!ValidateSamlConditions(xmlDoc, namespaceManager))
        {
            AppLog.Log.Error("Azure SAML: Assertion conditions validation failed");
            LabelStatus.Visible = true;
            LabelStatus.Text = "Erro na autenticação Azure AD.";
            ShowAlertBox("Resposta Azure AD inválida.", "error");
            return;
        }

        // Extract NameID from Subject
        var samlNameId = ExtractNameId(xmlDoc, namespaceManager);

        // Extract email and UPN attributes
        var email = ExtractAttribute(xmlDoc, namespaceManager, "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress");
        var upn = ExtractAttribute(xmlDoc, namespaceManager, "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name");

        AppLog.Log.Info("Azure SAML: NameID=" + samlNameId + ", Email=" + email + ", UPN=" + upn);

        // The lookup proceeds when at least one of the three identifiers is present;
        // FindUserBySamlClaims skips the empty ones.
        if (string.IsNullOrEmpty(samlNameId) && string.IsNullOrEmpty(email) && string.IsNullOrEmpty(upn))
        {
            AppLog.Log.Error("Azure SAML: Could not extract user identifier from SAML response");
            LabelStatus.Visible = true;
            LabelStatus.Text = "Erro na autenticação Azure AD.";
            ShowAlertBox("Não foi possível identificar o utilizador na resposta Azure AD.", "error");
            return;
        }

        // Look up TimeTrack user
        var user = FindUserBySamlClaims(samlNameId, email, upn);

        if (user == null)
        {
            AppLog.Log.Info("Azure SAML: User not found. NameID=" + samlNameId + ", Email=" + email + ", UPN=" + upn);
            LabelStatus.Visible = true;
            LabelStatus.Text = Resx.UserPasswordIncorrect;
            ShowAlertBox("O utilizador autenticado pelo Azure AD não foi encontrado na aplicação. Verifique que o Username AD ou o Email do utilizador corresponde ao Azure AD.", "Warning");
            return;
        }

        LoginUser(user, samlNameId, relayState);
    }

    private bool VerifySamlSignature(XmlDocument xmlDoc)
    {
        // The certificate is loaded from the file named in the parameters under CertificatesPath.
        // A missing name or a missing file rejects the response before any XML is inspected.
        var certificateFileName = TimeTrackLogic.Logic.Parameters.ParametersDto.AzureAdCertificateFile;
        if (string.IsNullOrEmpty(certificateFileName))
        {
            AppLog.Log.Error("Azure SAML: Certificate file not configured in parameters");
            return false;
        }

        var certificatePath = Path.Combine(TimeTrackLogic.CertificatesPath, certificateFileName);

        if (!File.Exists(certificatePath))
        {
            AppLog.Log.Error("Azure SAML: Certificate file not found at " + certificatePath);
            return false;
        }

        var certificate = new X509Certificate2(certificatePath);

        // The claims are read from the single assertion, so the response must have the expected shape
        var responseElement = xmlDoc.DocumentElement;
        if (responseElement == null || responseElement.LocalName != "Response" || responseElement.NamespaceURI != "urn:oasis:names:tc:SAML:2.0:protocol")
        {
            AppLog.Log.Error("Azure SAML: Unexpected root element in SAML response");
            return false;
        }

        var assertionNodes = xmlDoc.GetElementsByTagName("Assertion", "urn:oasis:names:tc:SAML:2.0:assertion");
        // GetElementsByTagName searches the whole document. A second assertion anywhere makes the
        // count 2, and a lone assertion must be a direct child of the Response root.
        if (assertionNodes.Count != 1 || assertionNodes[0].ParentNode != responseElement)
        {
            AppLog.Log.Error("Azure SAML: SAML response must contain exactly one assertion inside the response");
            return false;
        }

        var assertionElement = (XmlElement)assertionNodes[0];

        // Find ALL Signature elements and verify them
        var signatureNodes = xmlDoc.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#");

        // At least one signature is required, and every signature found in the document must pass.
        // A single failure rejects the response.
        if (signatureNodes.Count == 0)
        {
            AppLog.Log.Error("Azure SAML: No signature found in SAML response");
            return false;
        }

        for (int i = 0; i < signatureNodes.Count; i++)
        {
            var signatureElement = (XmlElement)signatureNodes[i];
            var signedElement = signatureElement.ParentNode as XmlElement;
            // A signature counts only when it sits directly inside the Response or the Assertion.
            // A Signature element anywhere else fails the whole check.
            if (signedElement != responseElement && signedElement != assertionElement)
            {
                AppLog.Log.Error("Azure SAML: Signature #" + (i + 1) + " is not placed on the response or the assertion");
                return false;
            }

            var signedXml = new SignedXml(xmlDoc);
            signedXml.LoadXml(signatureElement);

            // The signature must have exactly one reference, pointing at its own parent. For
            // example, an assertion with ID "_abc" needs the Uri "#_abc". This binds the verified
            // content to the element that holds the signature.
            var signedId = signedElement.GetAttribute("ID");
            if (string.IsNullOrEmpty(signedId)
                || signedXml.SignedInfo.References.Count != 1
                || ((Reference)signedXml.SignedInfo.References[0]).Uri != "#" + signedId)
            {
                AppLog.Log.Error("Azure SAML: Signature #" + (i + 1) + " does not reference its enclosing element");
                return false;
            }

            // With true, only the signature value is checked against the certificate's public key;
            // the certificate itself is not validated.
            if (!signedXml.CheckSignature(certificate, true))
            {
                AppLog.Log.Error("Azure SAML: Signature #" + (i + 1) + " verification failed");
                return false;
            }
        }

        AppLog.Log.Debug("Azure SAML: All signatures verified successfully");
        return true;
    }

    private bool ValidateSamlConditions(XmlDocument xmlDoc, XmlNamespaceManager namespaceManager)
    {
        // The path starts at the root, so only the assertion directly under Response is used.
        // Conditions, NotOnOrAfter and the assertion ID must all be present.
        var assertion = xmlDoc.SelectSingleNode("/samlp:Response/saml:Assertion", namespaceManager) as XmlElement;
        var conditions = assertion?.SelectSingleNode("saml:Conditions", namespaceManager) as XmlElement;
        if (conditions == null || string.IsNullOrEmpty(conditions.GetAttribute("NotOnOrAfter")) || string.IsNullOrEmpty(assertion.GetAttribute("ID")))
        {
            return false;
        }

        var now = DateTime.UtcNow;
        var notOnOrAfter = XmlConvert.ToDateTime(conditions.GetAttribute("NotOnOrAfter"), XmlDateTimeSerializationMode.Utc);
        var notBefore = conditions.GetAttribute("NotBefore");
        // The assertion is valid when NotBefore, if present, is at or before now and now is before
        // NotOnOrAfter, both in UTC with no clock allowance. For example, NotBefore 10:00 and
        // NotOnOrAfter 11:00 accept 10:00:00 through 10:59:59.
        if (now >= notOnOrAfter || (!string.IsNullOrEmpty(notBefore) && now < XmlConvert.ToDateTime(notBefore, XmlDateTimeSerializationMode.Utc)))
        {
            return false;
        }

        var spEntityId = TimeTrackLogic.Logic.Parameters.ParametersDto.AzureAdSpEntityId;
        var audienceMatch = false;
        foreach (XmlNode audience in conditions.SelectNodes("saml:AudienceRestriction/saml:Audience", namespaceManager))
        {
            // At least one Audience must equal the configured SP entity ID exactly after trimming.
            // An empty configured ID never matches.
            if (!string.IsNullOrEmpty(spEntityId) && string.Equals(audience.InnerText.Trim(), spEntityId, StringComparison.Ordinal))
            {
                audienceMatch = true;
            }
        }

        if (!audienceMatch)
        {
            return false;
        }

        // An assertion already seen within its validity window is rejected
        var existing = System.Web.HttpRuntime.Cache.Add("AzureSamlAssertion_" + assertion.GetAttribute("ID"), true, null, notOnOrAfter,
            System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.NotRemovable, null);
        return existing == null;
    }

    private string ExtractNameId(XmlDocument xmlDoc, XmlNamespaceManager namespaceManager)
    {
        // The signature check allows only one assertion in the document, so this descendant search
        // finds that assertion's NameID, trimmed; it returns null when there is none.
        var nameIdNode = xmlDoc.SelectSingleNode("//saml:Assertion/saml:Subject/saml:NameID", namespaceManager);
        return nameIdNode?.InnerText?.Trim();
    }

    private string ExtractAttribute(XmlDocument xmlDoc, XmlNamespaceManager namespaceManager, string attributeName)
    {
        var attributeNodes = xmlDoc.SelectNodes("//saml:Assertion/saml:AttributeStatement/saml:Attribute", namespaceManager);

        if (attributeNodes == null)
        {
            return null;
        }

        foreach (XmlNode attributeNode in attributeNodes)
        {
            var nameAttr = attributeNode.Attributes?["Name"]?.Value;
            // The first attribute whose Name matches, ignoring case, wins. Only its first
            // AttributeValue is returned, trimmed, and the result is null when no attribute
            // matches.
            if (string.Equals(nameAttr, attributeName, StringComparison.OrdinalIgnoreCase))
            {
                var valueNode = attributeNode.SelectSingleNode("saml:AttributeValue", namespaceManager);
                return valueNode?.InnerText?.Trim();
            }
        }

        return null;
    }

    /// <summary>
    /// The first match wins, in this order: Username equal to the NameID, the email claim or the
    /// UPN, then Email equal to the NameID or the email claim. The UPN is never compared with
    /// Email. For example, NameID "j@x" matching a Username returns at the first step, even if
    /// another user's Email is "j@x".
    /// </summary>
    private track.domain.Entities.UserDto FindUserBySamlClaims(string nameId, string email, string upn)
    {
        // 1. Lookup by Azure user identification claim/name (AD username): Users.Username = NameID
        if (!string.IsNullOrEmpty(nameId))
        {
            var user = UserService.GetByUsername(nameId);
            if (user != null)
            {
                return user;
            }
        }

        // 2. Lookup by email claim: Users.Username = email
        if (!string.IsNullOrEmpty(email))
        {
            var user = UserService.GetByUsername(email);
            if (user != null)
            {
                return user;
            }
        }

        // 3. Lookup by UPN claim: Users.Username = UPN
        if (!string.IsNullOrEmpty(upn))
        {
            var user = UserService.GetByUsername(upn);
            if (user != null)
            {
                return user;
            }
        }

        // 4. Lookup by NameID against Users.Email
        if (!string.IsNullOrEmpty(nameId))
        {
            // Several users with the same Email are possible here; FirstOrDefault takes the first
            // row returned.
            var user = CrudService.GetByColumn<track.domain.Entities.UserDto>(nameId, "Email").FirstOrDefault();
            if (user != null)
            {
                return user;
            }
        }

        // 5. Lookup by email claim against Users.Email
        if (!string.IsNullOrEmpty(email))
        {
            var user = CrudService.GetByColumn<track.domain.Entities.UserDto>(email, "Email").FirstOrDefault();
            if (user != null)
            {
                return user;
            }
        }

        return null;
    }

    private void LoginUser(track.domain.Entities.UserDto userDto, string samlNameId, string cloudClientId)
    {
        // LoadEmployeeDetails fills the EmployeeDetails that the checks, the audit entry, the
        // ticket and the home URL below all read.
        TimeTrackLogic.Logic.LoadEmployeeDetails("Portal", userDto, null, true);

        // An inactive user is refused. A disabled employee is also refused, unless its ID is
        // AppIdentifiers.idEmployee.
        if (!userDto.Active || (!TimeTrackLogic.Logic.EmployeeDetails.Employee.Enable && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees != AppIdentifiers.idEmployee))
        {
            AppLog.Log.Info("Azure SAML: User without permissions. NameID=" + samlNameId);
            LabelStatus.Visible = true;
            LabelStatus.Text = Resx.ItHasNoApplicationAccessPermissions;
            ShowAlertBox(Resx.ItHasNoApplicationAccessPermissions, "Warning");
            return;
        }

        AppLog.Log.Info("Azure SAML: Login success. Username=" + userDto.Username + ", NameID=" + samlNameId);

        TimeTrackLogic.LoadParameters(true);

        // The parameters are reloaded before the function list is checked. A null or empty list is
        // refused with the same no-permission message.
        if (TimeTrackLogic.Logic.EmployeeDetails.FunctionList == null || TimeTrackLogic.Logic.EmployeeDetails.FunctionList.Count == 0)
        {
            AppLog.Log.Info("Azure SAML: User has no functions. Username=" + userDto.Username);
            LabelStatus.Visible = true;
            LabelStatus.Text = Resx.ItHasNoApplicationAccessPermissions;
            ShowAlertBox(Resx.ItHasNoApplicationAccessPermissions, "Warning");
            return;
        }

        // Record audit trail for Azure SAML login
        var authenticationAuditContext = AuthenticationAuditService.CreateWebContextFromClient(
            "Portal",
            userDto.Username ?? samlNameId,
            userDto.IdUsers,
            TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
            AuthenticationMethod.AzureAdSaml,
            "~/Common/LoginAzure.aspx",
            track.application.Helpers.ClientAuditContextHolder.Current);
        AuthenticationAuditService.RecordLoginSuccess(TimeTrackLogic.Logic, authenticationAuditContext);

        // AI login integration for cloud mode (not for the Nexus and Casulo brands)
        if (TimeTrackLogic.IsCloud() && !TimeTrackLogic.NexusBrand && !TimeTrackLogic.CasuloBrand)
        {
            var aiApiUrl = ConfigurationManager.AppSettings["ApiUrl"];
            if (!string.IsNullOrWhiteSpace(aiApiUrl))
            {
                try
                {
                    var aiLoginService = AiLoginService.FromConfig(aiApiUrl);
                    var application = TimeTrackLogic.AccessBrand ? "access" : "time";
                    // The AI login receives an empty password and the RelayState account ID. Any
                    // failure or missing token is logged at debug level and the login continues
                    // without AiAccessToken.
                    var aiResult = aiLoginService.Login(userDto.Username, string.Empty, cloudClientId ?? string.Empty, application);
                    if (aiResult.Success && !string.IsNullOrWhiteSpace(aiResult.AccessToken))
                    {
                        AiAccessToken = aiResult.AccessToken;
                        AppLog.Log.Debug("AI login successful for Azure SAML user: " + userDto.Username);
                    }
                }
                catch (Exception aiEx)
                {
                    AppLog.Log.Debug("AI login integration error for Azure SAML user " + userDto.Username + ": " + aiEx.Message);
                }
            }
        }

        // Create FormsAuthentication ticket
        var tkt = new System.Web.Security.FormsAuthenticationTicket(
            1,
            userDto.Username,
            DateTime.Now,
            DateTime.Now.AddMonths(1),
            true,
            TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(),
            System.Web.Security.FormsAuthentication.FormsCookiePath);

        var cookiestr = System.Web.Security.FormsAuthentication.Encrypt(tkt);
        var ck = new System.Web.HttpCookie(System.Web.Security.FormsAuthentication.FormsCookieName, cookiestr);

        // Copying the ticket expiry onto the cookie makes it persist; without Expires the browser
        // would drop it when the session ends.
        if (tkt.IsPersistent)
        {
            ck.Expires = tkt.Expiration;
        }

        Response.Cookies.Add(ck);

        // The home URL depends on the brand. Redirect with false, followed by CompleteRequest,
        // ends the request without a thread abort.
        if (TimeTrackLogic.AccessBrand)
        {
            Page.Response.Redirect(TimeTrackLogic.Logic.EmployeeDetails.HomeUrlAccess, false);
        }
        else
        {
            Page.Response.Redirect(TimeTrackLogic.Logic.EmployeeDetails.HomeUrl, false);
        }
        Context.ApplicationInstance.CompleteRequest();
    }

    /// <summary>
    /// The search is depth-first and checks the root itself first. It returns the first control
    /// whose ID matches, or null if none does.
    /// </summary>
    private System.Web.UI.Control FindControlRecursive(System.Web.UI.Control root, string id)
    {
        if (root.ID == id)
        {
            return root;
        }

        foreach (System.Web.UI.Control child in root.Controls)
        {
            var result = FindControlRecursive(child, id);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    #endregion
}
