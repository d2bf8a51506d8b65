/*
 * Lets the signed-in user change their password. On the first request it audits the view, sets
 * localized labels and shows a notice when the account must change its password at next login. The
 * save handler checks, in order, that all three fields are filled, that the old password matches
 * the stored credentials, that both new entries agree and that the new one matches the portal's
 * configured pattern. It stops at the first failure with a warning. On success it saves the hashed
 * password, clears the change-next-login flag and shows a success message that points to the
 * employee's home URL.
 */
using System;
using DevExpress.Web;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using System.Web.UI.WebControls;
using TimeTrackLogic = TimeLogic.TimeTrack;

public class Common_EditAcount : BasePageExtended
{
    protected System.Web.UI.UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonSave;
    protected ASPxLabel LabelOldPass;
    protected ASPxTextBox txtOldPass;
    protected ASPxLabel LabelPassword;
    protected ASPxTextBox txtNewPassword1;
    protected ASPxLabel Label1;
    protected ASPxTextBox txtNewPassword2;
    protected ASPxLabel lblErrMsg;

    protected void Page_Load(object sender, EventArgs e)
    {

        if (!ValidateUserAccess())
            return;

        // Runs only on the initial request, so the audit entry and the first-use notice are not
        // repeated on postbacks.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("ChangePassword");
            LoadLanguageResources();

            //First Login - Change Password
            if (TimeTrackLogic.TimeTrackLogic.Logic.EmployeeDetails.User.ChangePasswordNextLogin)
            {
                ShowAlertBox(Resx.OnFirstUseYouHaveToChangeTheDefaultPasswordEnterTheRequestedData, "Info");
            }



        }


    }

    private void LoadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Settings, Resx.ChangePassword);
        SetActiveMenuItems("ParentSettings", "ChangePassword");

        this.PageHeaderLabel.Text = Resx.ChangePassword;
        this.LabelOldPass.Text = Resx.OldPassword + ":";
        this.LabelPassword.Text = Resx.NewPassword + ":";
        this.Label1.Text = Resx.ConfirmationOfTheNewPassword + ":";
        this.ASPxButtonSave.Text = Resx.Save;
    }

    protected void ButtonSave_Click(object sender, EventArgs e)
    {

        // Only an exactly empty string fails this check; a value of spaces passes on to the
        // credential check.
        if (txtOldPass.Text == "")
        {
            ShowAlertBox(Resx.YouHaveToFillInTheOldPasswordField, "Warning");
            return;
        }

        if (txtNewPassword1.Text == "")
        {

            ShowAlertBox(Resx.YouHaveToFillInTheNewPasswordField, "Warning");
            return;
        }

        if (txtNewPassword2.Text == "")
        {

            ShowAlertBox(Resx.YouHaveToFillInTheFieldOfTheNewPasswordConfirmation, "Warning");
            return;
        }


        // The old password is verified by looking up the user by username and that password. The
        // returned object is the one that is changed and saved below.
        UserDto oUser = UserService.GetByCredentials(EmployeeDetails.User.Username, txtOldPass.Text);

        if (oUser == null)
        {

            this.ShowAlertBox(Resx.TheOldPasswordEnteredIsWrong, "Warning");
            return;
        }

        // Comes after the old-password check, so a wrong old password is reported before a
        // mismatch between the two new entries.
        if (txtNewPassword1.Text != txtNewPassword2.Text)
        {
            ShowAlertBox(Resx.ConfirmationOfTheNewPassordIsNotCorrect, "Warning");
            return;
        }


        // The pattern comes from the portal parameters. IsMatch succeeds on any matching substring
        // unless the pattern itself is anchored.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(TimeTrackLogic.TimeTrackLogic.Logic.Parameters.ParametersDto.PortalPasswordRegex);
        bool isPasswordValid = regex.IsMatch(txtNewPassword1.Text);
        if (!isPasswordValid)
        {
            ShowAlertBox(Resx.ThePasswordDoesNotMeetTheMinimumSecurityRequirements, "Warning");
            return;
        }

        // Stores the value from Conversions.GetMd5Hash. Clearing the flag stops the first-use
        // notice on later visits.
        oUser.Password = Conversions.GetMd5Hash(txtNewPassword1.Text);
        oUser.ChangePasswordNextLogin = false;

        // When the update reports false, an error is shown and the stored password stays
        // unchanged.
        if (!CrudService.Update(oUser))
        {
            ShowAlertBox(Resx.ThereWasAnErrorChangingThePassword, "Error");
            return;
        }

        // The third argument passes the employee's home URL to the alert box together with the
        // success message.
        ShowAlertBox(Resx.PasswordChangedSuccessfully, "Success", TimeTrackLogic.TimeTrackLogic.Logic.EmployeeDetails.HomeUrl);
    }
}
