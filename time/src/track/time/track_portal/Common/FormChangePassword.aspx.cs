/*
 * Lets a user set a new password from a one-time link whose id query value is a GUID. Page_Load
 * first makes sure the application data is loaded for the client named in the query string. It
 * then checks licence and portal-module permissions, and on the first request loads the
 * password-change request, refusing it when it is missing, already used or older than 30 minutes.
 * The request is kept in session so that cmdLogin_Click, on postback, can validate the two entered
 * passwords, store the new hash on the linked user and mark the request as used.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using track.application.Logic;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace track.time.track_portal.Common
{
    public partial class FormChangePassword : BasePageExtended
    {
        /// <summary>
        /// Session-backed so the request loaded on the first GET survives postbacks; cmdLogin_Click
        /// later reads its IdUsers and sets PasswordChanged on it.
        /// </summary>
        public UserPasswordRequestChangeDto UserPasswordRequestChange
        {
            get { return GetSessionValue<UserPasswordRequestChangeDto>("UserPasswordRequestChange"); }
            set { SetSessionValue("UserPasswordRequestChange", value); }
        }

        #region LOAD_DATA

        private void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // The database is identified and the application data loaded only when the shared
                // logic is not loaded yet; otherwise the already loaded logic is reused and the
                // client value is ignored.
                if (TimeTrackLogic == null || TimeTrackLogic.Logic == null)
                {
                    //IDENTIFICAR A BASE DE DADOS
                    string client = "";
                    // A missing client value leaves client empty, and that empty value is passed
                    // to LoadTimeTrack as it is.
                    if (Request.QueryString["client"] != null)
                    {
                        client = Request.QueryString["client"].ToString();
                    }

                    //CARREGAR OS DADOS NO INICIO DA APLICACAO
                    if (!LoadTimeTrack(false, client))
                    {
                        ShowAlertBox(Resx.TheLinkIsNotValid, "warning", "FormLogin.aspx");
                        return;
                    }

                    //LABEL COPYRIGHT
                    LabelCopyright.Text = DateTime.Now.Year.ToString() + " Copyright @ " + TimeTrackLogic.TitleApplication;

                    // In cloud mode an empty client value is refused even though loading
                    // succeeded, so a cloud link must carry a client.
                    if (TimeTrackLogic.UseCloud && string.IsNullOrEmpty(client))
                    {

                        AppLog.Log.Debug("client not found");
                        ShowAlertBox(Resx.TheLinkIsNotValid, "warning", "FormLogin.aspx");
                        return;
                    }
                }

                #region VERSAO TIMEPROGRESS
                // These blocking checks run on every request, postbacks included, before any
                // request lookup.
                if (TimeTrackLogic.Logic.Parameters.TimeTrackPermitions.AppVersionType == track.application.Logic.Version.VersionType.Timeprogress)
                {
                    AppLog.Log.Debug("Licence BLOCK");
                    ShowAlertBox("Não tem permissões para utilizar a aplicação! Contacte o fornecedor!", "error", "");
                    Response.Redirect("http://www.google.com");
                    return;
                }

                // Without the portal module the page still renders, but both password boxes and
                // the confirm button are disabled, so nothing can be submitted.
                if (!TimeTrackLogic.fLicence.ModulePortal)
                {
                    AppLog.Log.Debug("module portal is not enabled");
                    ShowAlertBox("Não tem permissões para utilizar o Portal! Contacte o fornecedor!", "error", "");
                    ButtonOk.Enabled = false;
                    txtNewPassword1.Enabled = false;
                    txtNewPassword2.Enabled = false;
                    return;
                }
                #endregion

                #region CHECK ID

                // The link id is checked only on the first load; postbacks rely on the session
                // copy stored below.
                if (!IsCallback && !IsPostBack)
                {
                    string id = "";
                    if (Request.QueryString["id"] != null)
                    {
                        id = Request.QueryString["id"].ToString();
                    }

                    Guid guid;
                    // An absent id and a value that is not a GUID both end in the same "link not
                    // valid" alert.
                    if (id != "" && Guid.TryParse(id, out guid))
                    {
                        UserPasswordRequestChange = TimeTrackLogic.Logic.CrudService.Get<UserPasswordRequestChangeDto>(guid);
                        if (UserPasswordRequestChange != null)
                        {
                            if (UserPasswordRequestChange.PasswordChanged)
                            {
                                AppLog.Log.Debug("password already been changed");
                                ShowAlertBox(Resx.ThePasswordHasAlreadyBeenChanged, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                                return;
                            }
                            else if (UserPasswordRequestChange.CreatedAt.Value.AddMinutes(30) < DateTime.Now)
                            {
                                AppLog.Log.Debug("date to change password (30) already passed");
                                ShowAlertBox(Resx.ThePasswordChangeTimeHasPassed, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                                return;
                            }
                        }
                        else
                        {
                            AppLog.Log.Debug("id not found");
                            ShowAlertBox(Resx.TheLinkIsNotValid, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                            return;
                        }
                    }
                    else
                    {
                        AppLog.Log.Debug("id is EMPTY");
                        ShowAlertBox(Resx.TheLinkIsNotValid, "warning", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                        return;
                    }
                }

                #endregion

                // Reached on postbacks too, so the labels are reapplied in the current culture on
                // each request.
                LoadLanguageResources();

            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }

        #endregion

        #region LOAD_LANGUAGE_RESOURCES

        /// <summary>
        /// Called from Page_Load and again by each language handler, since those handlers fire
        /// after Page_Load has already set the texts.
        /// </summary>
        private void LoadLanguageResources()
        {
            ButtonOk.Text = Resx.Confirm;
            txtNewPassword1.NullText = Resx.Password;
            txtNewPassword2.NullText = Resx.ConfirmationOfTheNewPassword;
        }

        #endregion

        #region CHANGE_LANGUAGE

        /// <summary>
        /// Switches the UI culture for the rest of this request, records the code in
        /// languageSession and relabels the controls; the EN, FR and ES handlers below do the same
        /// with their own culture.
        /// </summary>
        protected void LinkButtonPT_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-PT");
                languageSession = "PT";
                LoadLanguageResources();
            }
            catch
            {
            }
        }

        protected void LinkButtonEN_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                languageSession = "EN";
                LoadLanguageResources();
            }
            catch
            {
            }
        }

        protected void LinkButtonFR_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr-FR");
                languageSession = "FR";
                LoadLanguageResources();
            }
            catch
            {
            }
        }

        protected void LinkButtonES_Click(object sender, EventArgs e)
        {
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("es-ES");
                languageSession = "ES";
                LoadLanguageResources();
            }
            catch
            {
            }
        }

        #endregion

        #region LOGIN

        /// <summary>
        /// Checks in order that both fields are filled, that they are equal and that the text
        /// matches PortalPasswordRegex; the first failure shows its alert and stops.
        /// </summary>
        protected void cmdLogin_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtNewPassword1.Text == "")
                {
                    ShowAlertBox(Resx.YouHaveToFillInTheNewPasswordField, "warning", "");
                    return;
                }

                if (txtNewPassword2.Text == "")
                {
                    ShowAlertBox(Resx.YouHaveToFillInTheFieldOfTheNewPasswordConfirmation, "warning", "");
                    return;
                }

                if (txtNewPassword1.Text != txtNewPassword2.Text)
                {
                    ShowAlertBox(Resx.ConfirmationOfTheNewPassordIsNotCorrect, "warning", "");
                    return;
                }

                //PASSWORD REGEX VALIDATION
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(TimeTrackLogic.Logic.Parameters.ParametersDto.PortalPasswordRegex);
                // The pattern is read from parameters on each click; IsMatch succeeds on a match
                // anywhere in the text unless the pattern itself is anchored.
                if (!regex.IsMatch(txtNewPassword1.Text))
                {
                    ShowAlertBox(Resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "warning", "");
                    return;
                }

                //VALIDAR USER E GUARDAR NA BASE DE DADOS
                var user = CrudService.Get<UserDto>(UserPasswordRequestChange.IdUsers);
                if (user != null)
                {
                    user.ChangePasswordNextLogin = false;
                    // Clears the forced-change flag and stores the MD5 hash from
                    // Conversions.GetMd5Hash, not the typed text.
                    user.Password = Conversions.GetMd5Hash(txtNewPassword1.Text);
                    if (CrudService.Update<UserDto>(user))
                    {
                        // The request is marked used only after the user update succeeds, so a
                        // failed save leaves the link usable within its 30 minutes.
                        UserPasswordRequestChange.PasswordChanged = true;
                        CrudService.Update<UserPasswordRequestChangeDto>(UserPasswordRequestChange);
                        ShowAlertBox(Resx.PasswordChangedSuccessfully, "success", TimeTrackLogic.PortalUrl + "Common/FormLogin.aspx");
                    }
                    else
                    {
                        ShowAlertBox(Resx.ThereWasAnErrorChangingThePassword, "error", "");
                    }
                }
                else
                {
                    ShowAlertBox(Resx.ThereWasAnErrorChangingThePassword, "error", "");
                }

            }
            catch (Exception ex)
            {
                // Any exception is only logged, so the user sees no alert for it.
                AppLog.Log.Error("cmdLogin_Click: ", ex);
            }
        }

        #endregion
    }
}
