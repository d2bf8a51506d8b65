/*
 * Code-behind for the portal login page: it brands the page, gates access by configuration and
 * licence, and signs users in with a forms-authentication cookie. Page_Load loads application
 * data, then applies the brand, which sets the logo, a background image and which animation images
 * are visible. It then redirects to Azure login or blocks the page when the licence or portal
 * module disallows it. On the first non-postback request it reads optional auto-login values from
 * the query string, decrypting iPass with DecryptStringAES, and may sign in from the server's
 * AUTH_USER variable. The button handler, the query-string path and the AUTH_USER path all end in
 * doLogin, which authenticates, checks the account, records an audit entry, optionally fetches an
 * AI token, writes the cookie and redirects. TimeTrackLogic.Logic must be loaded before any of
 * that runs, which is why LoadTimeTrack comes first.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Linq;
using System.DirectoryServices.AccountManagement;
using DevExpress.Web;
using track.domain.Entities;
using track.infrastructure.logging;
using track.domain;
using track.resources.Resources.Localization;
using System.Globalization;
using track.application.Logic;
using track.application.Models;
using Newtonsoft.Json.Linq;
using System.Configuration;


namespace time.track_portal
{
    public partial class FormLogin : BasePageExtended
    {
        /// <summary>
        /// Holds the ReturnUrl from the first non-postback load. It is only used to skip the
        /// AUTH_USER sign-in right after a logout. ASP.NET creates a new page instance for each
        /// request, so this and the fields below start empty every time.
        /// </summary>
        String urlaux = "";
        /// <summary>
        /// iVerify, iLogin, iPass and iClientID are set only on the first non-postback load. A
        /// non-empty iVerify later triggers an automatic doLogin with the other three values.
        /// </summary>
        String iVerify = "";
        String iLogin = "";
        String iPass = "";
        String iClientID = "";
        /// <summary>
        ///   Load
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {

            try
            {

                // Brand setup runs when the logic object is missing or on the initial GET. On
                // postbacks and callbacks with logic already loaded, the whole block is skipped
                // and the branding is not applied again.
                if (TimeTrackLogic == null || TimeTrackLogic.Logic == null || (!IsCallback && !IsPostBack))
                {
                    // Load time track data
                    if(!LoadTimeTrack(true, string.Empty))
                        return;

                    // The year comes from the server clock at request time.
                    LabelCopyright.Text = DateTime.Now.Year.ToString() + " Copyright @ " + TimeTrackLogic.TitleApplication;
                    if (TimeTrackLogic.AccessBrand)
                    {
                        // Only the access brand swaps the logo; otherwise the image set in markup
                        // stays.
                        BrandLogo.ImageUrl = ResolveUrl("~/Content/Images/svg/logo_open_access.svg");
                        BrandLogo.AlternateText = "access.track";
                    }

                    //Adicionar background aleatorio ao login             
                    HtmlGenericControl background = FindControlRecursive(this, "background") as HtmlGenericControl;
                    // The background element is found by a full tree search and silently skipped
                    // if the markup lacks it.
                    if (background != null)
                    {
                        string backgroundImage;
                        if (TimeTrackLogic.AccessBrand)
                        {
                            Random random = new Random();
                            // For example, index 2 resolves to
                            // background_dashboard_accesstrack2.png. A new Random is created per
                            // request, so the choice is independent each load.
                            int index = random.Next(0, 4);// Range is inclusive at the lower end, exclusive at the upper end, 0-3
                            string resolvedUrl = string.Format("~/Content/Images/svg/login/access/background_dashboard_accesstrack{0}.png", index);
                            backgroundImage = ResolveUrl(resolvedUrl);
                        }
                        else
                        {
                            string resolvedUrl = "~/Content/Images/svg/login/background_dashboard_timetrack.png";
                            backgroundImage = ResolveUrl(resolvedUrl);
                        }
                        // The URL is resolved to an application path first, so the CSS url() works
                        // from any virtual directory.
                        background.Style.Add("background-image", "url('" + backgroundImage + "')");
                    }
                    // Adicionar animaçao conforme a brand no login
                    if (TimeTrackLogic.AccessBrand)
                    {
                        // Esconde os tracks
                        HtmlImage left_img = FindControlRecursive(this, "left_img") as HtmlImage;
                        HtmlImage right_img = FindControlRecursive(this, "right_img") as HtmlImage;
                        HtmlGenericControl login_background_animation = FindControlRecursive(this, "login_background_animation") as HtmlGenericControl;
                        // Each lookup is null-checked, so markup missing one of these elements
                        // does not throw.
                        if (left_img != null)
                            left_img.Visible = false;
                        if (right_img != null)
                            right_img.Visible = false;
                        if (login_background_animation != null)
                            login_background_animation.Visible = false;
                        
                        // Mostra as animaçoes do access
                        for (int i = 1; i <= 11; i++)
                        {
                            // Looks up accessimg1 through accessimg11 by ID. Any that are missing
                            // are ignored, so fewer images in markup are tolerated.
                            HtmlImage img = FindControlRecursive(this, string.Format("accessimg{0}", i)) as HtmlImage;
                            if (img != null)
                                img.Visible = true;
                        }
                    }
                    else
                    {
                        // Mostra os tracks
                        HtmlImage left_img = FindControlRecursive(this, "left_img") as HtmlImage;
                        HtmlImage right_img = FindControlRecursive(this, "right_img") as HtmlImage;
                        HtmlGenericControl login_background_animation = FindControlRecursive(this, "login_background_animation") as HtmlGenericControl;
                        if (left_img != null)
                            left_img.Visible = true;
                        if (right_img != null)
                            right_img.Visible = true;
                        if (login_background_animation != null)
                            login_background_animation.Visible = true;
                        
                        // Esconde as animaçoes do access
                        for (int i = 1; i <= 11; i++)
                        {
                            // Mirrors the access branch: the same eleven IDs are hidden, so only
                            // one animation set is ever visible.
                            HtmlImage img = FindControlRecursive(this, string.Format("accessimg{0}", i)) as HtmlImage;
                            if (img != null)
                                img.Visible = false;
                        }
                    }
                }
                // Verificar se é suposto usar AD no login
                if (!TimeTrackLogic.UseCloud && TimeTrackLogic.Logic.Parameters.ParametersDto.AzureAdEnabled)
                {
                    // On-premise installs with Azure AD enabled always leave for the Azure page,
                    // including on postbacks. Redirect with false followed by CompleteRequest ends
                    // the request without aborting the thread.
                    string redirectUrl = "~/Common/LoginAzure.aspx";
                    Response.Redirect(redirectUrl, false);
                    Context.ApplicationInstance.CompleteRequest(); // Skip stage
                    return;
                }


                // An expired licence version logs, queues an alert, redirects to an external
                // address and returns before any login handling.
                if (TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == global::track.application.Logic.Version.VersionType.Expired)
                {
                    global::track.infrastructure.logging.AppLog.Log.Debug("Licence BLOCK");
                    ShowAlertBox("Não tem permissões para utilizar a aplicação! Contacte o fornecedor!", "error", "");
                     Response.Redirect("http://www.google.com");
                    return;
                }
                // Without the portal module, the inputs and button are disabled and Page_Load
                // returns. Nothing below runs, including loadLanguageResources, so the labels keep
                // their markup text.
                if (!TimeTrackLogic.fLicence.ModulePortal)
                {
                    global::track.infrastructure.logging.AppLog.Log.Debug("module portal is not enabled");
                    ShowAlertBox("Não tem permissões para utilizar o Portal! Contacte o fornecedor!", "error", "");
                    ButtonOk.Enabled = false;
                    txtBoxLogin1.Enabled = false;
                    txtBoxPassword1.Enabled = false;
                    ASPxTextBoxAccountID1.Enabled = false;
                    return;

                }


                // Query-string parsing and the AUTH_USER sign-in only happen on the initial GET,
                // never on button postbacks.
                if (!IsCallback && !IsPostBack)
                {
                    try
                    {
                        // Each query parameter is optional; a missing one leaves the field empty.
                        if (Request.QueryString["iVerify"] != null)
                        {
                            iVerify = Request.QueryString["iVerify"].ToString();
                        }
                        if (Request.QueryString["iLogin"] != null)
                        {
                            iLogin = Request.QueryString["iLogin"].ToString();
                        }
                        if (Request.QueryString["iPass"] != null)
                        {
                            global::track.infrastructure.logging.AppLog.Log.Debug("Password received");
                            // iPass must be Base64 ciphertext. Invalid Base64 throws and reaches
                            // the catch below, while a decryption failure instead yields the text
                            // keyError, which is then used as the password.
                            iPass = DecryptStringAES(Request.QueryString["iPass"].ToString());
                            global::track.infrastructure.logging.AppLog.Log.Debug("Password decrypted");
                        }
                        if (Request.QueryString["iClientID"] != null)
                        {
                            iClientID = Request.QueryString["iClientID"].ToString();
                        }
                    }
                    catch
                    {
                        // Any exception here clears iVerify so the automatic login further down
                        // does not run; values already read are left as they are.
                        iVerify = "";
                    }

                    // Stored only so the AD check below can see whether the user came from
                    // logout.aspx.
                    if (Request.QueryString["ReturnUrl"] != null)
                    {
                        urlaux = Request.QueryString["ReturnUrl"].ToString();
                    }

                    // Cloud mode shows the account ID box that doLogin needs. The on-premise AD
                    // login page instead shows the domain box, prefilled with the default domain,
                    // plus the manual-login checkbox, and hides HyperLink1.
                    if (TimeTrackLogic.UseCloud)
                    {
                        ASPxTextBoxAccountID1.Visible = true;
                        imageClient.Visible = true;
                    }
                    else if (!TimeTrackLogic.UseCloud && TimeTrackLogic.Logic.Parameters.ParametersDto.ShowActiveDirectoryLoginPage)
                    {
                        ASPxTextBoxDomain.Visible = true;
                         imageClient.Visible = true;
                        CheckBoxLoginManual.Visible = true;
                        HyperLink1.Visible = false;
                        ASPxTextBoxDomain.Text = TimeTrackLogic.Logic.Parameters.ParametersDto.DefaultDomainName;
                    }

                    // Integrated sign-in reads AUTH_USER, the name the web server authenticated.
                    // It is skipped when ReturnUrl mentions logout.aspx, so a user who just logged
                    // out is not signed straight back in.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.LoginAD && !urlaux.ToLower().Contains("logout.aspx"))
                    {
                        String user = String.Empty;
                        user = Request.ServerVariables.Get("AUTH_USER");

                        // Every server variable is written to the debug log except those whose
                        // names contain PASSWORD, COOKIE or AUTHORIZATION, or start with ALL_.
                        foreach (string h in Request.ServerVariables)
                        {
                            if (h.Contains("PASSWORD") || h.Contains("COOKIE") || h.Contains("AUTHORIZATION") || h.StartsWith("ALL_"))
                                continue;
                            global::track.infrastructure.logging.AppLog.Log.Debug(h + ": " + Request[h]);

                        }

                        global::track.infrastructure.logging.AppLog.Log.Debug("AUTH_USER " + user);

                        // AUTH_USER is empty for anonymous requests, in which case the normal form
                        // is shown.
                        if (user != null && user != "")
                        {
                            // loginAD true makes doLogin look the user up by name only, with an
                            // empty password, unless the AD login page mode overrides it.
                            doLogin(user, "", true, "");
                        }
                    }
                }
            
                // The values are copied into the form first because doLogin reads
                // ASPxTextBoxAccountID1 in cloud mode to pick the tenant. The textboxes also keep
                // the values if the login fails.
                if (iVerify != "")
                {
                    this.txtBoxLogin1.Text = iLogin;
                    this.txtBoxPassword1.Text = iPass;
                    this.ASPxTextBoxAccountID1.Text = iClientID;
                   
                    doLogin(iLogin, iPass, false, "");
                }
         
            // Runs on every request that gets this far, so the labels follow the current UI
            // culture.
            loadLanguageResources();
            }
            catch (Exception ex)
            {
             // Every exception in Page_Load is logged with its stack trace and swallowed, and the
             // page renders in whatever state it reached.
             string message= "Error on login page: " + ex.Message + " | StackTrace: " + ex.StackTrace;
                global::track.infrastructure.logging.AppLog.Log.Error(message, ex);
            }
        }

        public static string DecryptStringAES(string cipherText)
        {
            // Key and IV are the UTF-8 bytes of the same fixed 16-character ASCII string, giving
            // 16-byte arrays and therefore a 128-bit key.
            var keybytes = System.Text.Encoding.UTF8.GetBytes("CHANGE_ME_16_CHR");
            var iv = System.Text.Encoding.UTF8.GetBytes("CHANGE_ME_16_CHR");
            // Convert.FromBase64String throws FormatException for non-Base64 input, and that
            // exception reaches the caller rather than becoming keyError.
            return string.Format(DecryptStringFromBytes(Convert.FromBase64String(cipherText), keybytes, iv));
        }



        /// <summary>
        /// Decrypts with Rijndael in CBC mode with PKCS7 padding; with the default 128-bit block
        /// size and a 16-byte key this is AES-128. Wrong key, IV or padding is reported by
        /// returning the text keyError, not by throwing.
        /// </summary>
        private static string DecryptStringFromBytes(byte[] cipherText, byte[] key, byte[] iv)
        {
            // Empty arrays are rejected as well as null ones, each with ArgumentNullException.
            if (cipherText == null || cipherText.Length <= 0)
                throw new ArgumentNullException("cipherText");
            if (key == null || key.Length <= 0)
                throw new ArgumentNullException("key");
            if (iv == null || iv.Length <= 0)
                throw new ArgumentNullException("key");

            string plaintext = null;

            using (System.Security.Cryptography.RijndaelManaged rijAlg = new System.Security.Cryptography.RijndaelManaged())
            {
                rijAlg.Mode = System.Security.Cryptography.CipherMode.CBC;
                rijAlg.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
                rijAlg.FeedbackSize = 128;

                rijAlg.Key = key;
                rijAlg.IV = iv;

                // Key or IV size problems would surface at the assignments above, outside the try,
                // so they propagate instead of producing keyError.
                System.Security.Cryptography.ICryptoTransform decryptor = rijAlg.CreateDecryptor(rijAlg.Key, rijAlg.IV);


                try
                {
                    using (System.IO.MemoryStream msDecrypt = new System.IO.MemoryStream(cipherText))
                    {
                        using (System.Security.Cryptography.CryptoStream csDecrypt = new System.Security.Cryptography.CryptoStream(msDecrypt, decryptor, System.Security.Cryptography.CryptoStreamMode.Read))
                        {
                            using (StreamReader srDecrypt = new System.IO.StreamReader(csDecrypt))
                            {
                                // StreamReader decodes the plaintext bytes as UTF-8 unless a
                                // byte-order mark says otherwise.
                                plaintext = srDecrypt.ReadToEnd();
                            }
                        }
                    }
                }
                catch
                {
                    // A failed read is reported as this literal string, so callers cannot tell it
                    // apart from a real plaintext with the same value.
                    plaintext = "keyError";
                }
            }

            return plaintext;
        }



        /// <summary>
        /// Resx lookups resolve against the thread's current UI culture. It is called after each
        /// language switch so the new text appears in the same postback.
        /// </summary>
        private void loadLanguageResources()
        {
            ButtonOk.Text = Resx.Enter;
            txtBoxLogin1.NullText = Resx.User;
            txtBoxPassword1.NullText = Resx.Password;
            HyperLink1.Text = Resx.DontKnowYourPassword;
        }
        /// <summary>
        ///   Sets webResources
        /// </summary>
        protected void LinkButtonPT_Click(object sender, EventArgs e)
        {
            try
            {
                // CurrentUICulture changes only this request's thread, so loadLanguageResources
                // below immediately uses Portuguese. The code PT goes into languageSession, and
                // any error is swallowed.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                languageSession = "PT";
                loadLanguageResources();
            }
            catch
            {
            }
        }
        /// <summary>
        ///   Sets webResources
        /// </summary>
        protected void LinkButtonEN_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as the PT handler, with culture en-US and code EN.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

                languageSession = "EN";
                loadLanguageResources();
            }
            catch
            {
            }
        }
        /// <summary>
        ///   Sets webResources
        /// </summary>
        protected void LinkButtonFR_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, with culture fr-FR and code FR.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                languageSession = "FR";
                loadLanguageResources();
            }
            catch
            {
            }
        }
        /// <summary>
        ///   Sets webResources
        /// </summary>
        protected void LinkButtonES_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern, with culture es-ES and code ES.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                languageSession = "ES";
                loadLanguageResources();
            }
            catch
            {
            }
        }
        /// <summary>
        ///   Get language company
        /// </summary>
        public void GetLanguageSession()
        {
            try
            {
                // Only fills languageSession when it is null, so a language already chosen with a
                // button is not overwritten by the company default.
                if (languageSession == null)
                {
                    languageSession = TimeTrackLogic.Logic.Parameters.GetStringLanguage(TimeTrackLogic.Logic.Parameters.Language);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with an empty message and swallowed, leaving languageSession
                // unchanged.
                global::track.infrastructure.logging.AppLog.Log.Error("", ex);
            }
        }
        /// <summary>
        ///   button login clicked
        /// </summary>
        protected void cmdLogin_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order: user, password, then account ID in cloud mode only. The
                // first missing value shows its warning and stops the login.
                if (txtBoxLogin1.Text == string.Empty)
                {
                    ShowAlertBox(Resx.EnterUser, "Warning", "");
                    return;
                }
                string password = txtBoxPassword1.Text;
                if (password == string.Empty)
                {
                    ShowAlertBox(Resx.EnterPassword, "Warning", "");
                    return;
                }

                if (TimeTrackLogic.IsCloud() && ASPxTextBoxAccountID1.Text == string.Empty)
                {
                    ShowAlertBox(Resx.EnterAccountId, "Warning", "");
                    return;
                }
                // Only the login name is trimmed; the password is passed exactly as typed. The
                // domain comes from the domain box, which may be empty.
                doLogin(txtBoxLogin1.Text.Trim(), password, false, ASPxTextBoxDomain.Text);
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("cmdLogin_Click: ", ex);
            }
        }


        /// <summary>
        /// Picks one authentication path, checked in this order: AD credential validation when the
        /// AD login page is on and manual login is unchecked, lookup by name alone when loginAD is
        /// true, otherwise application credentials. A found user must be active, enabled and have
        /// at least one function before the cookie is issued and the browser redirected.
        /// </summary>
        protected void doLogin(string login, string password, bool loginAD, string domain)
        {
            try
            {
                //remove caracteres 
                login = login.Replace("'", "");

                UserDto userDto;

              
                // In cloud mode the tenant's data is loaded by account ID before any user lookup.
                // If loading fails, doLogin returns without authenticating.
                if (TimeTrackLogic.IsCloud())
                {
                    // Load time track data
                    if (!LoadTimeTrack(false, ASPxTextBoxAccountID1.Text.Trim()))
                        return;
                    
                    // Tenants using Azure AD go to the Azure page with their account ID
                    // URL-encoded as clientId. No local password check happens.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AzureAdEnabled)
                    {
                        var clientId = ASPxTextBoxAccountID1.Text.Trim();
                        string redirectUrl = $"~/Common/LoginAzure.aspx?clientId={HttpUtility.UrlEncode(clientId)}";
                        Response.Redirect(redirectUrl, false);
                        Context.ApplicationInstance.CompleteRequest(); // Skip stage
                        return;
                    }
                }


                userDto = null;
                //Iniciar Sessão

                global::track.infrastructure.logging.AppLog.Log.Debug("Login: " + login);

                // This branch ignores the loginAD flag. With an empty domain, the credentials are
                // checked against local machine accounts; otherwise against the named domain, both
                // with Negotiate.
                if (TimeTrackLogic.Logic.Parameters.ParametersDto.ShowActiveDirectoryLoginPage && !CheckBoxLoginManual.Checked)
                {

                    bool valid = false;
                    if (string.IsNullOrEmpty(domain))
                    {
                        using (PrincipalContext pc = new PrincipalContext(ContextType.Machine))
                        {
                            valid = pc.ValidateCredentials(login, password, ContextOptions.Negotiate);
                        }
                    }
                    else
                    {
                        using (PrincipalContext pc = new PrincipalContext(ContextType.Domain, domain))
                        {
                            valid = pc.ValidateCredentials(login, password, ContextOptions.Negotiate);
                        }
                    }



                    // A rejected AD check is audited as a WindowsAd failure, and the password box
                    // is cleared.
                    if (!valid)
                    {
                        RecordPortalLoginFailure(login, AuthenticationMethod.WindowsAd, Resx.UserPasswordIncorrect);
                        txtBoxPassword1.Text = string.Empty;
                        global::track.infrastructure.logging.AppLog.Log.Info("Login failed: " + login);
                        ShowAlertBox(Resx.UserPasswordIncorrect, "Warning", "");
                        return;

                    }

                    // A valid AD check still needs an application user whose username equals the
                    // login as entered; otherwise it fails with its own audit reason.
                    userDto = TimeTrackLogic.Logic.UserService.GetByUsername(login);
                    if (userDto == null)
                    {
                        RecordPortalLoginFailure(login, AuthenticationMethod.WindowsAd, "User not found in application after AD login.");
                        txtBoxPassword1.Text = string.Empty;
                        global::track.infrastructure.logging.AppLog.Log.Info("Login failed: " + login);
                        ShowAlertBox("Login no active directory (AD) efetuado com sucesso, no entanto não foi encontrado o utilizador criado na aplicação!", "Warning", "");
                        return;

                    }

                }
                else if (loginAD)
                {

                    // No password is checked on this path; the user is found by the name alone.
                    userDto = TimeTrackLogic.Logic.UserService.GetByUsername(login);
                }
                else
                {


                    // Returns null on a wrong name or password, which leads to the failure branch
                    // at the end.
                    userDto = TimeTrackLogic.Logic.UserService.GetByCredentials(login, password);
                }

                if (userDto != null)
                {

                    // Fills EmployeeDetails, which every check, the audit, the ticket and the
                    // redirect below read.
                    TimeTrackLogic.Logic.LoadEmployeeDetails("Portal", userDto, null, true);


                    // Blocks inactive users and disabled employees. The employee whose ID equals
                    // AppIdentifiers.idEmployee passes even when disabled. This rejection records
                    // no audit entry.
                    if (!TimeTrackLogic.Logic.EmployeeDetails.User.Active || (!TimeTrackLogic.Logic.EmployeeDetails.Employee.Enable && TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees != AppIdentifiers.idEmployee))
                    {
                        global::track.infrastructure.logging.AppLog.Log.Info("User without permissions " + login);

                        ShowAlertBox (Resx.ItHasNoApplicationAccessPermissions, "Warning", "");
                        return;
                    }



                    global::track.infrastructure.logging.AppLog.Log.Info("Login success: " + login);

                    //reload parameters
                    TimeTrackLogic.LoadParameters(true);


                    // A user with a null or empty function list is refused, and both login fields
                    // are cleared.
                    if (TimeTrackLogic.Logic.EmployeeDetails.FunctionList == null || TimeTrackLogic.Logic.EmployeeDetails.FunctionList.Count == 0)
                    {

                        txtBoxLogin1.Text = string.Empty;
                        txtBoxPassword1.Text = string.Empty;
                        global::track.infrastructure.logging.AppLog.Log.Info("User does not have any function: " + login);
                        ShowAlertBox(Resx.ItHasNoApplicationAccessPermissions, "Warning", "");
                        return;
                    }

                    // Resolved again here so the audit reflects the AD page mode as well as the
                    // flag.
                    var authenticationMethod = ResolvePortalLoginMethod(loginAD);
                    RecordPortalLoginSuccess(login, userDto, authenticationMethod);

                    // Call AI login to obtain the AI access token (cloud only, optional)
                    var apiUrl = System.Configuration.ConfigurationManager.AppSettings["ApiUrl"];
                    // The AI token is only requested in cloud mode, outside the Nexus and Casulo
                    // brands, and only with ApiUrl configured. Any failure is logged at debug
                    // level and the login carries on.
                    if (TimeTrackLogic.IsCloud() && !TimeTrackLogic.NexusBrand
                                                    && !TimeTrackLogic.CasuloBrand
                                                    && !string.IsNullOrWhiteSpace(apiUrl))
                    {
                        try
                        {
                            var aiLogin = AiLoginService.FromConfig(System.Configuration.ConfigurationManager.AppSettings["ApiUrl"]);
                            var customerCode = ASPxTextBoxAccountID1.Text.Trim();
                            // customerCode is the account ID, and appName is access for the access
                            // brand or time otherwise.
                            var appName = TimeTrackLogic.AccessBrand ? "access" : "time";
                            var aiResult = aiLogin.Login(login, password, customerCode, appName);

                            if (aiResult.Success && !string.IsNullOrWhiteSpace(aiResult.AccessToken))
                            {
                                AiAccessToken = aiResult.AccessToken;
                                global::track.infrastructure.logging.AppLog.Log.Debug("AI login successful for user: " + login);
                            }
                            else
                            {
                                global::track.infrastructure.logging.AppLog.Log.Debug("AI login failed or not configured for user: " + login + ". Error: " + aiResult.ErrorMessage);
                            }
                        }
                        catch (Exception aiEx)
                        {
                            global::track.infrastructure.logging.AppLog.Log.Debug("AI login integration error for user " + login + ": " + aiEx.Message);
                        }
                    }


                    // Ticket version 1 for the login name, issued now and valid for one calendar
                    // month. It is persistent and carries the employee ID as its user data, using
                    // the configured forms cookie path.
                    FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, login, DateTime.Now, DateTime.Now.AddMonths(1), true, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString(), FormsAuthentication.FormsCookiePath);

                    // Encrypt the ticket.
                    string encTicket = FormsAuthentication.Encrypt(ticket);
                    // Create the cookie
                    HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, encTicket);
                    // The ticket is always persistent, so the cookie always gets the one-month
                    // expiry and survives browser restarts.
                    if (ticket.IsPersistent) cookie.Expires = ticket.Expiration;


                    Response.Cookies.Add(cookie);

                    String url = "";


                    // ReturnUrl is read again rather than taken from urlaux, because urlaux is
                    // only set on non-postback requests and would be empty on a button postback.
                    try
                    {
                        if (Request.QueryString["ReturnUrl"] != null)
                        {
                            url = Request.QueryString["ReturnUrl"].ToString();
                        }
                    }
                    catch
                    {
                        url = "";
                    }

                  

                    // send to change password  
                    if (TimeTrackLogic.Logic.EmployeeDetails.User.ChangePasswordNextLogin)
                    {
                        this.Page.Response.Redirect("../Common/EditAcount.aspx", false);

                    }
                    else if (url == "" || url.ToLower().Contains("logout") || url.ToLower().Contains("panel") || url.Contains("Default.aspx") || url =="/")
                    {
                        if (TimeTrackLogic.AccessBrand)
                        {
                            this.Page.Response.Redirect(TimeTrackLogic.Logic.EmployeeDetails.HomeUrlAccess, false);
                        }
                        else
                        {
                            this.Page.Response.Redirect(TimeTrackLogic.Logic.EmployeeDetails.HomeUrl, false);
                        }
                    }
                    else
                    {
                        // Keeps the last two path segments relative to the parent folder. For
                        // example, /app/track_portal/Report.aspx splits into four parts and
                        // becomes ../track_portal/Report.aspx. /Report.aspx gives two parts and
                        // falls back to HomeUrl, whatever the brand.
                        string[] urlSplit = url.Split('/');
                        if (urlSplit.Length > 2)
                        {
                            string formRedirect = string.Format("../{0}/{1}", urlSplit[urlSplit.Length - 2], urlSplit[urlSplit.Length - 1]);
                            Page.Response.Redirect(formRedirect, false);
                        }
                        else
                        {
                            this.Page.Response.Redirect(TimeTrackLogic.Logic.EmployeeDetails.HomeUrl, false);
                        }
                    }

                    // After Redirect with false, this skips the remaining pipeline events, but the
                    // rest of this page's lifecycle still runs.
                    Context.ApplicationInstance.CompleteRequest(); // Skip stage
                }
                else
                {
                    // A null user is audited with the resolved method, the password box is
                    // cleared, and the generic incorrect-credentials message is shown.
                    RecordPortalLoginFailure(login, ResolvePortalLoginMethod(loginAD), Resx.UserPasswordIncorrect);
                    txtBoxPassword1.Text = string.Empty;
                    global::track.infrastructure.logging.AppLog.Log.Info("Login failed: " + login);
                    ShowAlertBox(Resx.UserPasswordIncorrect, "Warning", "");

                }
            }
            catch (Exception ex)
            {
                // Any exception counts as a failed login with the same message the user sees for
                // wrong credentials; the details go only to the error log.
                RecordPortalLoginFailure(login, ResolvePortalLoginMethod(loginAD), Resx.UserPasswordIncorrect);
                ShowAlertBox(Resx.UserPasswordIncorrect, "Warning", "");
                global::track.infrastructure.logging.AppLog.Log.Error("Error in login", ex);
            }

        }


        /// <summary>
        /// Swaps between two CSS classes so an empty password box keeps its placeholder styling.
        /// </summary>
        protected void TextBoxPassword_TextChanged(Object sender, EventArgs e)
        {
            if (txtBoxPassword1.Text == "")
            {
                txtBoxPassword1.CssClass = "defTitle login_password_text";
            }
            else
            {
                txtBoxPassword1.CssClass = "defTitle login_password_text_default";
            }
        }

        /// <summary>
        /// Same styling swap for the login box.
        /// </summary>
        protected void TextBoxLogin_TextChanged(Object sender, EventArgs e)
        {
            if (txtBoxLogin1.Text == "")
            {
                txtBoxLogin1.CssClass = "defTitle login_utilizador_text";
            }
            else
            {
                txtBoxLogin1.CssClass = "defTitle login_utilizador_text_default";
            }
        }

        /// <summary>
        /// Depth-first, pre-order search that checks the root itself and returns the first control
        /// with the given ID, or null. Unlike Page.FindControl it crosses naming containers. Each
        /// call walks the tree, and the brand setup calls it fifteen times.
        /// </summary>
        private System.Web.UI.Control FindControlRecursive(System.Web.UI.Control root, string id)
        {
            if (root.ID == id)
            {
                return root;
            }

            foreach (System.Web.UI.Control control in root.Controls)
            {
                System.Web.UI.Control found = FindControlRecursive(control, id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// The parameter chain is null-safe, so this also works from doLogin's catch when data
        /// failed to load. For example, with the AD page off and loginAd false the result is
        /// Credentials.
        /// </summary>
        private AuthenticationMethod ResolvePortalLoginMethod(bool loginAd)
        {
            if ((TimeTrackLogic?.Logic?.Parameters?.ParametersDto?.ShowActiveDirectoryLoginPage ?? false) && !CheckBoxLoginManual.Checked)
            {
                return AuthenticationMethod.WindowsAd;
            }

            return loginAd ? AuthenticationMethod.WindowsAd : AuthenticationMethod.Credentials;
        }

        /// <summary>
        /// Needs EmployeeDetails already loaded, so it is only called after LoadEmployeeDetails.
        /// The audit gets the user and employee IDs plus the current client context, with Portal as
        /// the source.
        /// </summary>
        private void RecordPortalLoginSuccess(string login, UserDto userDto, AuthenticationMethod method)
        {
            var context = global::track.application.Services.AuthenticationAuditService.CreateWebContextFromClient(
                "Portal",
                login,
                userDto.IdUsers,
                TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees,
                method,
                "~/Common/FormLogin.aspx",
                global::track.application.Helpers.ClientAuditContextHolder.Current);

            global::track.application.Services.AuthenticationAuditService.RecordLoginSuccess(TimeTrackLogic.Logic, context);
        }

        /// <summary>
        /// No user is confirmed on failure, so both IDs are Guid.Empty. A null reason is stored as
        /// an empty string.
        /// </summary>
        private void RecordPortalLoginFailure(string login, AuthenticationMethod method, string failureReason)
        {
            var context = global::track.application.Services.AuthenticationAuditService.CreateWebContextFromClient(
                "Portal",
                login,
                Guid.Empty,
                Guid.Empty,
                method,
                "~/Common/FormLogin.aspx",
                global::track.application.Helpers.ClientAuditContextHolder.Current);

            context.FailureReason = failureReason ?? string.Empty;
            global::track.application.Services.AuthenticationAuditService.RecordLoginFailure(TimeTrackLogic.Logic, context);
        }

    }
}
