/*
 * Lets a portal user request a password-change link by email. Page_Load loads the application
 * context on a first view and stops at the licence checks before any captions are set. The
 * language buttons switch the thread UI culture, store the choice in languageSession and refresh
 * the captions. cmdLogin_Click checks the input, loads the cloud context for the entered account,
 * finds the user and the matching employee, picks an address, stores a change request and mails a
 * link built from that request's ID and the account ID.
 */
using System;
using System.Linq;
using System.Web.UI;
using track.application.Logic;
using track.domain.Entities;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.resources.Resources.Localization;

public class FormRequestPassword : BasePageExtended
{
    #region controls

    protected DevExpress.Web.ASPxTextBox txtBoxLogin1;    
    protected DevExpress.Web.ASPxImage imageClient;
    protected DevExpress.Web.ASPxTextBox ASPxTextBoxAccountID1;        
    protected DevExpress.Web.ASPxButton ButtonOk;
    protected System.Web.UI.WebControls.HyperLink HyperLink1;
    
    protected System.Web.UI.WebControls.LinkButton LinkButtonPT;
    protected System.Web.UI.WebControls.LinkButton LinkButtonEN;
    protected System.Web.UI.WebControls.LinkButton LinkButtonFR;
    protected System.Web.UI.WebControls.LinkButton LinkButtonES;
    protected System.Web.UI.WebControls.Label LabelCopyright;

    #endregion
    
    #region override

    private void Page_Load(object sender, EventArgs e)
    {
        try
        {            
            // The context is loaded when none exists or on a first, non-postback view; postbacks
            // and callbacks reuse it. The licence checks below run on every request, so a blocked
            // licence also stops button clicks.
            if (TimeTrackLogic == null || (!IsCallback && !IsPostBack))
            {
                LoadTimeTrack(false);
                if (TimeTrackLogic.UseCloud)
                {
                    ASPxTextBoxAccountID1.Visible = true;
                    imageClient.Visible = true;
                }
                LabelCopyright.Text = DateTime.Now.Year + " Copyright @ " + TimeTrackLogic.TitleApplication;
            }
            // A login-expired version shows the alert and then redirects the response away, so the
            // rest of the page never runs.
            if (TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == track.application.Logic.Version.VersionType.TimeTrackLoginExpired)
            {
                AppLog.Log.Debug("Licence BLOCK");
                ShowAlertBox("Não tem permissões para utilizar a aplicação! Contacte o fornecedor!", "error");
                Response.Redirect("http://www.google.com");
                return;
            }
            // Without the portal module the inputs are disabled and loadLanguageResources is
            // skipped, so the captions keep their markup defaults.
            if (!TimeTrackLogic.fLicence.ModulePortal)
            {
                AppLog.Log.Debug("module portal is not enabled");                
                ShowAlertBox("Não tem permissões para utilizar o Portal! Contacte o fornecedor!", "error");
                ButtonOk.Enabled = false;
                txtBoxLogin1.Enabled = false;
                return;
            }            
           
            loadLanguageResources();
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, and the page renders with whatever state was set
            // before the failure.
            AppLog.Log.Error("", ex);
        }        
    }

    #endregion

    #region methods

    /// <summary>
    /// Resx resolves its strings from the current thread UI culture, so this must run after any
    /// culture change to show the new language.
    /// </summary>
    private void loadLanguageResources()
    {        
        ButtonOk.Text = Resx.Confirm;        
        txtBoxLogin1.NullText = Resx.User;
    }

    #endregion


    #region languages
    protected void LinkButtonPT_Click(object sender, EventArgs e)
    {
        try
        {
            // The culture is set only for this request's thread; languageSession keeps the choice.
            // Any exception, such as an unsupported culture name, is swallowed and the captions
            // stay as they were.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("pt-PT");
            languageSession = "PT";
            loadLanguageResources();
        }
        catch
        {
        }
    }

    protected void LinkButtonEN_Click(object sender, EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            languageSession = "EN";
            loadLanguageResources();
        }
        catch
        {
        }
    }

    protected void LinkButtonFR_Click(object sender, EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("fr-FR");
            languageSession = "FR";
            loadLanguageResources();
        }
        catch
        {
        }
    }

    protected void LinkButtonES_Click(object sender, EventArgs e)
    {
        try
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("es-ES");
            languageSession = "ES";
            loadLanguageResources();
        }
        catch
        {
        }
    }
    #endregion

    #region Events

    protected void cmdLogin_Click(object sender, EventArgs e)
    {
        try
        {
            // Only an exactly empty username is rejected; a value made of spaces goes on to the
            // lookup.
            if (txtBoxLogin1.Text == "")
            {
                ShowAlertBox(Resx.EnterUser, "warning");
                return;
            }                 

            // The account ID is required when IsCloud() is true, while the reload below depends on
            // UseCloud; the two are checked separately.
            if (TimeTrackLogic.IsCloud())
            {
                if (ASPxTextBoxAccountID1.Text == string.Empty)
                {
                    ShowAlertBox(Resx.EnterAccountId, "warning");
                    return;
                }
            }

            string url = "";
            if (TimeTrackLogic.UseCloud)
            {
                // The reload makes the user lookup and the SMTP parameters below come from the
                // entered account. The trimmed text is passed to LoadTimeTrack, but url keeps Text
                // as typed and becomes the link's client value.
                LoadTimeTrack(false, ASPxTextBoxAccountID1.Text.Trim());
                url = ASPxTextBoxAccountID1.Text;

            }

            var user = UserService.GetByUsername(txtBoxLogin1.Text);

            if (user != null)
            {
                // A user with no matching employee in AuxiliarTables.Employees gets the same
                // message as an unknown username.
                var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == user.IdEmployees);
                if (employee != null)
                {
                    // The company email is used first, then the personal email, then the user's
                    // Email, each only when the one before is exactly "". For example, company ""
                    // and personal "a@x" gives "a@x".
                    var email = employee.CompanyEmailDecrypt;
                    if (email == "")
                        email = employee.PersonalEmailDecrypt;
                    if (email == "")
                        email = user.Email;

                    if (email != "")
                    {
                        var value = new UserPasswordRequestChangeDto
                        {
                            IdUsers = user.IdUsers
                        };
                        // The request ID in the link is read from value after Add returns true.
                        // When Add returns false, nothing is sent and no alert is shown.
                        if (CrudService.Add(value))
                        {
                            // For example, with ID 42 and account "acme" the link is PortalUrl +
                            // "Common/FormChangePassword.aspx?id=42&client=acme". Outside cloud
                            // mode the client value is empty.
                            string formLink = TimeTrackLogic.PortalUrl + "Common/FormChangePassword.aspx?id=" + value.IdUsersPasswordRequestChange.ToString() + "&client=" + url;

                            // All SMTP settings come from the loaded parameters. The body is the
                            // localized instruction, a space, and the link.
                            EmailService.SendEmail(
                                new SmtpConfig
                                {
                                    Server = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpServer,
                                    Port = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpPort,
                                    Ssl = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpSsl,
                                    Relay = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpRelay,
                                    UseCredentials = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpUseCredentials,
                                    Login = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpLogin,
                                    Password = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpPassword,
                                    Email = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpEmail,
                                    Name = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpName,
                                    Timeout = TimeTrackLogic.Logic.Parameters.ParametersDto.SmtpTimeout,
                                    SendInHtml = TimeTrackLogic.Logic.Parameters.ParametersDto.SendEmailsInHtml
                                }, Resx.PasswordChange, Resx.UseTheFollowingLinkToSetPasswordIfYouDidNotRequestIgnoreThisEmail + " " + formLink, email);

                            // The third argument passes the login page URL along with the success
                            // alert.
                            ShowAlertBox(Resx.AnEmailHasBeenSendWithInformationNeededToChangePassword, "success", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                        }                        
                    }
                    else
                    {
                        ShowAlertBox(Resx.TheUserDoesNotHaveEmailHaveToContactSuperior, "warning");
                    }
                }
                else
                {
                    ShowAlertBox(Resx.NoUserFoundWithDataEntered, "warning");
                }
            }
            else
            {
                ShowAlertBox(Resx.NoUserFoundWithDataEntered, "warning");
            }
        }
        catch (Exception ex)
        {

            // Failures in the lookup, the storage or the send are logged only; the user sees no
            // alert for them.
            AppLog.Log.Error("cmdLogin_Click: ", ex);
        }
    }


    #endregion    
}
