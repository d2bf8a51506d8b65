/*
 * Handles the configuration page's events: company picture and Azure AD certificate uploads,
 * enabling or disabling controls that depend on the two-factor and approval checkboxes, a test
 * email, vacation configuration rows in a grid, and filling the rounding combo box and the weekday
 * list boxes. Grid edits are written through CrudService and mirrored in the in-memory
 * VacationConfigurationList, and BindGridView then redraws the grid. A picture upload runs
 * SavePostedFile, which sets photoFileName before LoadImage builds its path from that field.
 * LoadImage then sets sessionPhotoPath, which the callback panel later shows.
 */
using DevExpress.Utils.Controls;
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.infrastructure.notifications;
using track.resources.Resources.Localization;

public partial class Configuration : BasePageExtended
{
    protected void ButtonBack_Click(object sender, EventArgs e)
    {
        // Response.Redirect without an endResponse argument ends the current response, so no code
        // after this call runs.
        Page.Response.Redirect("~/Common/DashboardStack.aspx");
    }

    //Atualiza a imagem
    protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        // The client gets an empty string when the upload is invalid or its name is rejected, and
        // otherwise gets the picture URL.
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    // Upload do certificado
    protected void UploadControlCertificate_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
    {
        if (!e.UploadedFile.IsValid)
            return;

        // Path.GetFileName keeps only the last segment of the client's name, so "C:\certs\app.pfx"
        // becomes "app.pfx" and the file is written directly under CertificatesPath.
        string fileName = Path.GetFileName(e.UploadedFile.FileName);
        if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
            return;
        // The parameters store only the bare file name; this full path is used only for writing
        // the file and for the log line.
        string certificatePath = Path.Combine(TimeTrackLogic.CertificatesPath, fileName);

        // Salva o certificado
        e.UploadedFile.SaveAs(certificatePath);

        // Atualiza as configurações
        ParameterSettings parameters = TimeTrackLogic.Logic.Parameters.ParametersDto.DeepCopy();
        // Only the deep copy changes, so SaveParameters receives the current settings and the
        // edited settings as separate objects.
        parameters.AzureAdCertificateFile = fileName;
        TimeTrackLogic.Logic.Parameters.SaveParameters(
            TimeTrackLogic.Logic.Parameters.ParametersDto, 
            parameters);

        // Reloads the parameters after saving, so that ParametersDto carries the new certificate
        // file name for later requests.
        TimeTrackLogic.Logic.LoadParameters(TimeTrackLogic.PicturesPath, true);

        // Only the file name goes back to the browser; the server path appears only in the log
        // line.
        e.CallbackData = fileName;
        AppLog.Log.Info("Azure certificate uploaded: " + certificatePath);


    }

    //Carrega a nova imagem
    protected void ASPxCallbackPanel1_Callback(object sender, CallbackEventArgsBase e)
    {
        // Get a reference to the ASPxImage control.
        ASPxImage imgTest = ((ASPxCallbackPanel)sender).FindControl("ASPxImagePhoto") as ASPxImage;

        // Set the image URL.
        imgTest.ImageUrl = sessionPhotoPath;
    }

    #region upload imagem
    /// <summary>
    /// Returns the picture URL from sessionPhotoPath, or an empty string for an invalid upload or a
    /// rejected name. If Image.FromStream cannot read the content as an image, its exception is not
    /// caught here and reaches the upload handler.
    /// </summary>
    string SavePostedFile(UploadedFile uploadedFile)
    {
        if (!uploadedFile.IsValid)
            return string.Empty;
        string fileName = Path.GetFileName(uploadedFile.FileName);
        if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
            return string.Empty;
        string filePath = Path.Combine(TimeTrackLogic.PicturesPath, fileName);
        System.Drawing.Image img = System.Drawing.Image.FromStream(uploadedFile.FileContent);
        img.Save(filePath);

        //Variavel global -imagem
        photoFileName = fileName;
        //Carrega foto
        LoadImage(filePath);

        // sessionPhotoPath is set inside LoadImage; if loading failed before that assignment, this
        // returns whatever value the field already held.
        return sessionPhotoPath;
    }

    /// <summary>
    /// Despite its name, the parameter receives the full path written by SavePostedFile. The outer
    /// catch turns a load failure into a user alert, while the inner catch only logs a failure to
    /// save or to update the image control.
    /// </summary>
    void LoadImage(string fileName)
    {
        try
        {
            //carrega imagem da pasta 
            companyPhoto = ImageHelper.LoadImageFromFileEx(fileName) as Bitmap;
            try
            {
                // The path is rebuilt from the photoFileName field rather than from the parameter,
                // so callers must set photoFileName before calling this method.
                string filePath = Path.Combine(TimeTrackLogic.PicturesPath, photoFileName);

                //Variavel de sessão atualizada com o caminho da imagem
                sessionPhotoPath = TimeTrackLogic.PicturesUrl + photoFileName;

                //Salva a imagem na pasta /pictures
                companyPhoto.Save(filePath);

                // The URL is set first and DataBind is then called, so the image control shows the
                // new picture within this request.
                ASPxImagePhoto.ImageUrl = sessionPhotoPath;
                ASPxImagePhoto.DataBind();

            }
            catch (Exception ex)
            {
                // When this runs, sessionPhotoPath may already point to the new file even though
                // the save or the control update failed.
                AppLog.Log.Error("Error creating pictures directory or save file!", ex);
            }

        }
        catch(Exception)
        {
            ShowAlertBox(Resx.ErrorSelectTheImage, "Error");
        }
    }
    #endregion

    //enable ou disable o 2FA
    protected void EnableDisable2FA()
    {
        // Uses the same rules as the CheckedChanged handler below. The SMS option is enabled only
        // when the license has the SMS module; otherwise it keeps its previous Enabled state while
        // two-factor is on, and all three controls are disabled when two-factor is off.
        if (ASPxCheckBoxNeedTwoFactors.Checked)
        {
            ASPxSpinEditMaxMinutes.Enabled = true;
            ASPxCheckBoxCodeAuth.Enabled = true;

            if (TimeTrackLogic.fLicence.ModuleSMS)
                ASPxCheckBoxCodeAuthSms.Enabled = true;
        }
        else
        {
            ASPxSpinEditMaxMinutes.Enabled = false;
            ASPxCheckBoxCodeAuth.Enabled = false;
            ASPxCheckBoxCodeAuthSms.Enabled = false;
        }
    }

    /// <summary>
    /// Repeats the rules of EnableDisable2FA for the checkbox's change event.
    /// </summary>
    protected void ASPxCheckBoxNeedTwoFactors_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxNeedTwoFactors.Checked)
        {
            ASPxSpinEditMaxMinutes.Enabled = true;
            ASPxCheckBoxCodeAuth.Enabled = true;

            if (TimeTrackLogic.fLicence.ModuleSMS)
                ASPxCheckBoxCodeAuthSms.Enabled = true;
        }
        else
        {
            ASPxSpinEditMaxMinutes.Enabled = false;
            ASPxCheckBoxCodeAuth.Enabled = false;
            ASPxCheckBoxCodeAuthSms.Enabled = false;
        }
    }

    protected void ASPxCheckBoxApprovalByLevels_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCheckBoxsState();
    }

    private void UpdateCheckBoxsState()
    {
        ASPxCheckBoxApprovalLevelUp.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsVacations.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsAbsences.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsMoviments.Enabled = ASPxCheckBoxApprovalByLevels.Checked;
        ASPxCheckBoxApprovalByLevelsExtraHours.Enabled = ASPxCheckBoxApprovalByLevels.Checked;

        if (ASPxCheckBoxApprovalByLevels.Checked)
        {
            ASPxCheckBoxRequiredNumberOfApprovals.Checked = !ASPxCheckBoxApprovalByLevels.Checked;
        } else
        {
            ASPxCheckBoxApprovalByLevelsVacations.Checked = false;
            ASPxCheckBoxApprovalByLevelsAbsences.Checked = false;
            ASPxCheckBoxApprovalByLevelsMoviments.Checked = false;
            ASPxCheckBoxApprovalByLevelsExtraHours.Checked = false;
        }

        ASPxSpinEditNumberDaysToLevelUpApproval.Enabled = ASPxCheckBoxApprovalLevelUp.Checked;

        ASPxSpinEditNumberRequiredApprovals.Enabled = ASPxCheckBoxRequiredNumberOfApprovals.Checked;

        if (ASPxCheckBoxRequiredNumberOfApprovals.Checked)
        {
            ASPxCheckBoxApprovalByLevels.Checked = !ASPxCheckBoxRequiredNumberOfApprovals.Checked;
        }
    }

    protected void ASPxCheckBoxApprovalLevelUp_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCheckBoxsState();
    }

    protected void ASPxCheckBoxRequiredNumberOfApprovals_CheckedChanged(object sender, EventArgs e)
    {
        UpdateCheckBoxsState();
    }

    //teste do  email
    protected void ASPxButtonTestSendEmail_Click(object sender, EventArgs e)
    {

        //valida se preencheu o campo para testar
        if (ASPxTextBoxEmailTest.Text != "")
        {
            // The test uses the SMTP settings last saved in ParametersDto, not the page's current
            // field values, so unsaved edits are not tested.
            var smtpConfig = new SmtpConfig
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
            };


            // SendEmail reports success as a boolean, and that result picks the success or error
            // alert.
            if (EmailService.SendEmail(smtpConfig, Resx.SendingTest, Resx.EmailSentToTestSmtpSettings, ASPxTextBoxEmailTest.Text))
            {
                ShowAlertBox(Resx.EmailSuccessfullySent, "Success");
            }
            else
            {
                ShowAlertBox(Resx.ErrorSendingEmailCheckTheDataEntered, "Error");
            }
        }
        else
        {
            ShowAlertBox(Resx.YouMustCompleteAllTheData, "Info");
        }
    }

    /// <summary>
    /// Convert.ToInt32 and Convert.ToBoolean are applied to each value's ToString, so a null value
    /// throws here; RowValidating requires all five fields before this runs.
    /// </summary>
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {

        VacationConfigurationDto newVacation = new VacationConfigurationDto()
        {
            FirstYear = Convert.ToInt32(e.NewValues["FirstYear"].ToString()),
            LastYear = Convert.ToInt32(e.NewValues["LastYear"].ToString()),
            NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString()),
            TwoDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["TwoDayForEachMonthOfWork"].ToString()),
            OneDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["OneDayForEachMonthOfWork"].ToString())
        };

        //adiciona na lista de férias
        TimeTrackLogic.Logic.CrudService.Add(newVacation);

        // The new row is added to the in-memory list so that BindGridView shows it without
        // reloading from storage.
        VacationConfigurationList.Add(newVacation);
        // Cancelling stops the grid from running its own insert, because the row has already been
        // stored through CrudService. CancelEdit then closes the edit form.
        e.Cancel = true;

        ASPxGridView1.CancelEdit();
        BindGridView();
    }
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        // The grid's key field holds a Guid, so this cast fails if the key column carries any
        // other type.
        var idToDelete = (Guid)e.Keys["IdVacationsConfiguration"];

        var vacationToDelete = VacationConfigurationList.FirstOrDefault(x => x.IdVacationsConfiguration == idToDelete);
        // The row is removed from the list only when Delete returns true, so a failed delete stays
        // visible after the rebind.
        if (vacationToDelete != null)
        {
            //deleta configuração de férias
            if (TimeTrackLogic.Logic.CrudService.Delete<VacationConfigurationDto>(idToDelete))
                VacationConfigurationList.Remove(vacationToDelete);
        }

        e.Cancel = true;
        BindGridView();
    }

    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        var idToUpdate = (Guid)e.Keys["IdVacationsConfiguration"];

        // The list entry is edited in place, so Update receives the same object the grid is bound
        // to. An id that is not in the list is skipped without notice.
        var vacationToUpdate = VacationConfigurationList.FirstOrDefault(x => x.IdVacationsConfiguration == idToUpdate);
        if (vacationToUpdate != null)
        {
            vacationToUpdate.FirstYear = Convert.ToInt32(e.NewValues["FirstYear"].ToString());
            vacationToUpdate.LastYear = Convert.ToInt32(e.NewValues["LastYear"].ToString());
            vacationToUpdate.NumberDaysToAdd = Convert.ToInt32(e.NewValues["NumberDaysToAdd"].ToString());
            vacationToUpdate.TwoDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["TwoDayForEachMonthOfWork"].ToString());
            vacationToUpdate.OneDayForEachMonthOfWork = Convert.ToBoolean(e.NewValues["OneDayForEachMonthOfWork"].ToString());

            //atualiza
            TimeTrackLogic.Logic.CrudService.Update(vacationToUpdate);
        }
        e.Cancel = true;
        ASPxGridView1.CancelEdit();
        BindGridView();
    }

    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        // Names the five editable columns; each must be filled before RowInserting or RowUpdating
        // runs.
        ValidateRequiredFields((ASPxGridView)sender, e, new[] { "FirstYear", "LastYear", "NumberDaysToAdd", "TwoDayForEachMonthOfWork", "OneDayForEachMonthOfWork" }, "Campo obrigatório");
    }

    //Deleta linhas selecionadas 
    protected void ASPxButtonDeleteVacations_Click(object sender, EventArgs e)
    {
        try
        {
            // Recupera IDs selecionados
            List<object> selectedValues = ASPxGridView1.GetSelectedFieldValues("IdVacationsConfiguration");
            // With no rows selected, a warning is shown and nothing is deleted or rebound.
            if (selectedValues.Count == 0)
            {
                ShowAlertBox(Resx.YouHaveToChooseALineToDelete, "Warning");
                return;
            }

            var allDeleted = true;

            foreach (var selectedId in selectedValues)
            {
                // The selected values are parsed from their string form, which works whether the
                // grid returns Guid objects or strings.
                Guid idToDelete = Guid.Parse(selectedId.ToString());
                var vacationToDelete = VacationConfigurationList.FirstOrDefault(x => x.IdVacationsConfiguration == idToDelete);
                // Ids that are not in the list are skipped and do not clear allDeleted, so they
                // count as success.
                if (vacationToDelete != null)
                {
                    // Deleta do banco de dados
                    if (TimeTrackLogic.Logic.CrudService.Delete<VacationConfigurationDto>(idToDelete))
                        VacationConfigurationList.Remove(vacationToDelete);
                    else
                        allDeleted = false;
                }
            }

            // A partial failure shows no message, but the grid is still rebound so that it shows
            // which rows remain.
            if (allDeleted)
                ShowAlertBox(Resx.SuccessfullyDeleted, "Success");
            BindGridView();
        }
        catch (Exception ex)
        {
            // Exceptions are only logged, so the user sees no alert when the loop fails partway.
            AppLog.Log.Error("Error delete! ", ex);
        }
    }

    //build listBox
    void buildListBox()
    {
        // Configura o combo box de minutos
        dtRoundMinutes = new DataTable();
        // Both columns are strings, so the selected rounding value comes back as text such as
        // "30", not as a number.
        dtRoundMinutes.Columns.Add("id", typeof(string));
        dtRoundMinutes.Columns.Add("name", typeof(string));

        dtRoundMinutes.Rows.Add(new object[] { "15", "15" });
        dtRoundMinutes.Rows.Add(new object[] { "30", "30" });
        dtRoundMinutes.Rows.Add(new object[] { "60", "60" });

        ASPxComboBoxRoundMinutes.ValueField = "id";
        ASPxComboBoxRoundMinutes.TextField = "name";
        ASPxComboBoxRoundMinutes.DataSource = dtRoundMinutes;
        ASPxComboBoxRoundMinutes.DataBind();

        // Busca o ListBox principal do DropDownEdit
        var listBox = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

        // FindControl returns null when the drop-down's template does not contain the named list
        // box, and the fill is then skipped.
        if (listBox != null)
        {
            // Clearing first stops the items from doubling when this method runs on a later
            // request.
            listBox.Items.Clear(); // Garante que não haja itens duplicados
            listBox.DataSource = WeekDayDto.GetDataWithHoliday();
            listBox.DataBind();

            // Marca todos os itens como selecionados
            listBox.SelectAll();
        }

        // Busca o segundo ListBox
        var daysToUsePackageHoursNegative = (ASPxListBox)ASPxDropDownEditDaysToUsePackageHoursNegative.FindControl("listBoxDaysToUsePackageHoursNegative");

        if (daysToUsePackageHoursNegative != null)
        {
            daysToUsePackageHoursNegative.Items.Clear(); // Garante que não haja itens duplicados
            daysToUsePackageHoursNegative.DataSource = WeekDayDto.GetDataWithHoliday();
            daysToUsePackageHoursNegative.DataBind();

            // Marca todos os itens como selecionados
            daysToUsePackageHoursNegative.SelectAll();
        }

        // Busca o terceiro ListBox
        var hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours = (ASPxListBox)ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.FindControl("listBoxHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours");

        if (hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours != null)
        {
            // Same fill as the two list boxes above: every weekday plus holiday, all selected.
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Items.Clear(); // Garante que não haja itens duplicados
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataSource = WeekDayDto.GetDataWithHoliday();
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.DataBind();

            // Marca todos os itens como selecionados
            hourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.SelectAll();
        }

        // Atualiza o texto do campo com todos os valores
        ASPxDropDownEdit1.Text = $"{Resx.Sunday};{Resx.Monday};{Resx.Tuesday};{Resx.Wednesday};{Resx.Thursday};{Resx.Friday};{Resx.Saturday};{Resx.Holiday};";

        // The text is set even when the list box was not found; it lists all eight localized day
        // names, each followed by a semicolon, to match the all-selected state.
        ASPxDropDownEditDaysToUsePackageHoursNegative.Text = $"{Resx.Sunday};{Resx.Monday};{Resx.Tuesday};{Resx.Wednesday};{Resx.Thursday};{Resx.Friday};{Resx.Saturday};{Resx.Holiday};";

        // Uses the same eight-entry text, so all three drop-downs start showing every day
        // selected.
        ASPxDropDownEditHourPackageDaysToUseNumberOfMinutesToAccumulateForEachExtraHours.Text = $"{Resx.Sunday};{Resx.Monday};{Resx.Tuesday};{Resx.Wednesday};{Resx.Thursday};{Resx.Friday};{Resx.Saturday};{Resx.Holiday};";
    }
}
