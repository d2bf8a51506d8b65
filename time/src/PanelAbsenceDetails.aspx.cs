/*
 * Backs a page for creating or editing one employee absence and its attached justification files.
 * Page_Load checks access and that an employee is selected. On the first load it fills the reason
 * list and locks the employee selector to that employee. It then either copies a saved absence
 * into the form or defaults both dates to the selected day with a whole-day time range. Uploaded
 * files go to tempPath and into a justification list kept in session, which the grid rebinds to on
 * later requests. ButtonAdd_Click combines the date and time fields and passes them, with the
 * paths of new files, to Core.CheckAbsencesToAddOrEdit, then shows the outcome as an alert.
 */
using DevExpress.Web;
using DevExpress.Web.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using track.application.Dtos.Helpers;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;

public partial class PanelAbsenceDetails : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxLabel ASPxLabelEmployees;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelDateStart;
    protected ASPxDateEdit ASPxDateEdit1;
    protected ASPxLabel ASPxLabelDateEnd;
    protected ASPxDateEdit ASPxDateEdit2;
    protected ASPxLabel ASPxLabelStartHour;
    protected ASPxTimeEdit ASPxTimeEditStartHour;
    protected ASPxLabel ASPxLabelEndHour;
    protected ASPxTimeEdit ASPxTimeEditEndHour;
    protected ASPxLabel ASPxLabelReason;
    protected ASPxComboBox ASPxComboBoxMotivo;
    protected System.Web.UI.HtmlControls.HtmlGenericControl packageHoursBalanceGroup;
    protected ASPxLabel ASPxLabelPackageHoursBalance;
    protected ASPxTextBox ASPxTextBoxPackageHoursBalance;
    protected ASPxCheckBox ASPxCheckBoxDaysFollow;
    protected ASPxLabel ASPxLabelDescription;
    protected ASPxMemo ASPxMemoDescription;
    protected ASPxUploadControl UploadControl;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected ASPxButton ButtonSave;

    /// <summary>
    /// Justification list stored in session under its own property name so it survives between
    /// requests; it is reset to empty for a new absence and reloaded from storage for an existing
    /// one.
    /// </summary>
    public List<AbsencesJustificationDto> PanelAbsenceDetailsJustification
    {
        get => GetSessionValue<List<AbsencesJustificationDto>>(nameof(PanelAbsenceDetailsJustification));
        set => SetSessionValue(nameof(PanelAbsenceDetailsJustification), value);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Nothing is loaded when access fails or no employee is selected, since the later
            // steps read EmployeeTreatmentViewModelSelected.
            if (!ValidateUserAccess(null) || EmployeeTreatmentViewModelSelected == null)
            {
                return;
            }

            // Labels are set on every request, not only the first.
            loadLanguageResources();

            // Initial values are set only on a plain first request; postbacks and callbacks keep
            // the control values the client sends back.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Absences");
                LoadInitData();
                UpdateTempPath();

                var employee = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(r => r.IdEmployees == EmployeeTreatmentViewModelSelected.IdEmployee);
                if (employee != null)
                {
                    SelectionTree.SetCustomSelection(new List<TreeDto> { new TreeDto { Id = employee.IdEmployees, Name = employee.Name } });
                }
                // The employee selector shows the current employee but cannot be changed.
                SelectionTree.TreeDeps.Enabled = false;

                if (PanelAbsenceAbsenceSelected != null && !PanelAbsenceAbsenceSelected.Absence.IsNew)
                {
                    BindDetails();
                }
                else
                {
                    ASPxDateEdit1.Date = EmployeeTreatmentViewModelSelected.Date;
                    ASPxDateEdit2.Date = EmployeeTreatmentViewModelSelected.Date;
                    // Defaults cover midnight through the end of today; only the time-of-day part
                    // of these values is used when saving.
                    ASPxTimeEditStartHour.DateTime = DateTime.Now.Date;
                    ASPxTimeEditEndHour.DateTime = DateTime.Now.GetEndDay();
                    // An empty list is needed here because SavePostedFile only records uploads
                    // when the list is not null.
                    PanelAbsenceDetailsJustification = new List<AbsencesJustificationDto>();
                }
            }
            else
            {
                // The grid is rebound from the session list on each postback or callback so that
                // it keeps showing the current rows.
                BindGridView();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    private void BindGridView()
    {
        ASPxGridView1.DataSource = PanelAbsenceDetailsJustification;
        ASPxGridView1.DataBind();
    }

    /// <summary>
    /// Builds a semicolon-separated string of full paths for new justifications whose files exist
    /// in tempPath, dropping duplicates case-insensitively: new files a.pdf and A.PDF that both
    /// exist yield one entry. Saved justifications are skipped. Returns an empty string when the
    /// list is null, tempPath is blank or absent, or no file qualifies.
    /// </summary>
    private string BuildNewJustificationFilesListForSave()
    {
        if (PanelAbsenceDetailsJustification == null || string.IsNullOrWhiteSpace(tempPath) || !System.IO.Directory.Exists(tempPath))
        {
            return string.Empty;
        }

        var justificationNames = PanelAbsenceDetailsJustification
            .Where(x => x.IsNew && !string.IsNullOrWhiteSpace(x.JustificationName))
            .Select(x => System.IO.Path.Combine(tempPath, x.JustificationName))
            .Where(System.IO.File.Exists)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .ToList();

        return justificationNames.Count > 0 ? string.Join(";", justificationNames) : string.Empty;
    }

    private void LoadInitData()
    {
        // This is the same reason list that UpdatePackageHoursBalanceDisplay searches by id.
        ASPxComboBoxMotivo.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ReasonList;
        ASPxComboBoxMotivo.DataBind();
    }

    private void BindDetails()
    {
        ASPxDateEdit1.Date = PanelAbsenceAbsenceSelected.StartDate;
        ASPxDateEdit2.Date = PanelAbsenceAbsenceSelected.EndDate;
        // The time editors take the full start and end values, but only their time of day is read
        // on save.
        ASPxTimeEditStartHour.DateTime = PanelAbsenceAbsenceSelected.StartDate;
        ASPxTimeEditEndHour.DateTime = PanelAbsenceAbsenceSelected.EndDate;
        ASPxMemoDescription.Text = PanelAbsenceAbsenceSelected.Absence.Comments;
        ASPxComboBoxMotivo.Value = PanelAbsenceAbsenceSelected.IdReasons;

        // Runs after the reason and start date are set, since the balance depends on both.
        UpdatePackageHoursBalanceDisplay();

        // Replaces the session list with the justifications saved for this absence, matched by its
        // id in the idAbsences column.
        PanelAbsenceDetailsJustification = TimeTrackLogic.Logic.CrudService.GetByColumn<AbsencesJustificationDto>(PanelAbsenceAbsenceSelected.IdAbsences, "idAbsences")
            .ToList();

        BindGridView();
    }

    protected void ASPxComboBoxMotivo_SelectedIndexChanged(object sender, EventArgs e)
    {
        UpdatePackageHoursBalanceDisplay();
    }

    protected void ASPxDateEdit1_DateChanged(object sender, EventArgs e)
    {
        UpdatePackageHoursBalanceDisplay();
    }

    /// <summary>
    /// Shows the package-hours balance only when the chosen reason has DiscountFromPackageHours
    /// equal to 1 and an employee id is known. The value is the employee's total as of the start
    /// date, formatted from minutes by MinutesToHourFormat. With no reason selected, or an id not
    /// found in the list, the group is hidden.
    /// </summary>
    private void UpdatePackageHoursBalanceDisplay()
    {
        ReasonDto selectedReason = null;
        if (ASPxComboBoxMotivo.SelectedItem != null)
        {
            var selectedReasonId = Conversions.GetGuid(ASPxComboBoxMotivo.Value, null);
            selectedReason = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(reason => reason.IdReasons == selectedReasonId);
        }

        var discountsFromPackageHours = selectedReason != null && selectedReason.DiscountFromPackageHours == 1;
        // Guid.Empty stands for a missing employee and keeps the balance hidden.
        var employeeId = EmployeeTreatmentViewModelSelected?.IdEmployee ?? Guid.Empty;
        var shouldShowBalance = discountsFromPackageHours && employeeId != Guid.Empty;

        packageHoursBalanceGroup.Visible = shouldShowBalance;
        if (!shouldShowBalance)
        {
            return;
        }

        var totalPackageHours = Core.GetTotalPackageHours(employeeId, ASPxDateEdit1.Date);
        ASPxTextBoxPackageHoursBalance.Text = totalPackageHours.MinutesToHourFormat();
    }

    private void loadLanguageResources()
    {
        // The asterisk marks the employee field as required.
        ASPxLabelEmployees.Text = "*" + track.resources.Resources.Localization.Resx.Employees + ":";
        ButtonSave.Text = track.resources.Resources.Localization.Resx.Save;
        ASPxLabelDateStart.Text = track.resources.Resources.Localization.Resx.StartDate + ":";
        ASPxLabelDateEnd.Text = track.resources.Resources.Localization.Resx.EndDate + ":";
        ASPxLabelReason.Text = track.resources.Resources.Localization.Resx.Reason + ":";
        ASPxLabelDescription.Text = track.resources.Resources.Localization.Resx.Description + ":";
        ASPxCheckBoxDaysFollow.Text = track.resources.Resources.Localization.Resx.AllDays;
        ASPxLabelPackageHoursBalance.Text = track.resources.Resources.Localization.Resx.PackageHoursBalance + ":";
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        // A reason is required; without it nothing is sent for saving.
        if (ASPxComboBoxMotivo.SelectedItem == null)
        {
            ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseIntroduceTheAbsencesReasean, "Error", "");
            return;
        }

        Guid idReason = Conversions.GetGuid(ASPxComboBoxMotivo.Value, null);
        // The date comes from the date editor and the time of day from the time editor. For
        // example, 3 May with 09:30 and 5 May with 17:00 give 3 May 09:30 through 5 May 17:00.
        DateTime startDateTime = ASPxDateEdit1.Date.Date.Add(ASPxTimeEditStartHour.DateTime.TimeOfDay);
        DateTime endDateTime = ASPxDateEdit2.Date.Date.Add(ASPxTimeEditEndHour.DateTime.TimeOfDay);
        // Only new uploads still present in tempPath are passed on; saved justifications are not
        // sent again.
        string justificationFilesForSave = BuildNewJustificationFilesListForSave();
        bool isAllDayAbsence = ASPxCheckBoxDaysFollow.Checked;
        string comments = ASPxMemoDescription.Text;

        try
        {
            // For a new absence with nothing selected, the absence argument is null.
            var results = Core.CheckAbsencesToAddOrEdit(PanelAbsenceAbsenceSelected?.Absence, EmployeeTreatmentViewModelSelected.IdEmployee, startDateTime, endDateTime, idReason, comments, isAllDayAbsence, justificationFilesForSave, TimeTrackLogic.PortalUrl);
            if (!results.Success)
            {
                var alertType = "Warning";
                // Save errors, insufficient package hours and validation failures show as errors;
                // any other failure type shows as a warning.
                if (results.ErrorType == ErrorType.SaveError || results.ErrorType == ErrorType.InsufficientPackageHours || results.ErrorType == ErrorType.ValidationError)
                {
                    alertType = "Error";
                }

                ShowAlertBox(results.ErrorMessage, alertType, "");
                return;
            }
            ShowAlertBox($"{track.resources.Resources.Localization.Resx.TheAbsenceOfTheEmployeeWithTheNumber} {EmployeeTreatmentViewModelSelected.Number.ToString()} - {EmployeeTreatmentViewModelSelected.Name} {track.resources.Resources.Localization.Resx.ThereWhereAddedF}", "Success", "");
        }
        catch (Exception ex)
        {
            // The exception is logged and the user sees only the generic error text.
            AppLog.Log.Error("Error: ", ex);
            ShowAlertBox(track.resources.Resources.Localization.Resx.Error, "Error", "");
        }
    }
    /// <summary>
    /// Upload-complete handler; the saved file name, or an empty string when nothing was saved,
    /// goes back to the client as callback data.
    /// </summary>
    protected void UploadFile(object sender, FileUploadCompleteEventArgs e)
    {
        e.CallbackData = SavePostedFile(e.UploadedFile);
    }

    /// <summary>
    /// Writes a valid upload into tempPath under its bare file name, overwriting any file of that
    /// name, and records it with its bytes as a new justification. Returns an empty string for an
    /// invalid file or an empty name.
    /// </summary>
    private string SavePostedFile(UploadedFile uploadedFile)
    {
        if (!uploadedFile.IsValid)
        {
            return string.Empty;
        }

        // Path.GetFileName keeps only the last segment of the name the client sent.
        var fileName = System.IO.Path.GetFileName(uploadedFile.FileName);
        if (string.IsNullOrWhiteSpace(fileName))
        {
            return string.Empty;
        }

        var tempPath = this.tempPath + "\\" + fileName;
        uploadedFile.SaveAs(tempPath, true);

        // When the list is null, the file is written to disk but not listed.
        if (PanelAbsenceDetailsJustification != null)
        {
            var justification = new AbsencesJustificationDto
            {
                IdEmployees = EmployeeTreatmentViewModelSelected.IdEmployee,
                JustificationName = fileName,
                JustificationBytes = uploadedFile.FileBytes,
                IsNew = true
            };

            PanelAbsenceDetailsJustification.Add(justification);
            BindGridView();
        }

        return fileName;
    }

    /// <summary>
    /// The grid's own delete is always cancelled because the grid is bound to the session list; the
    /// row is removed here instead. A new row is only dropped from the list, while a saved row is
    /// dropped only if CrudService.Delete reports success. Unparsable keys and unknown ids are
    /// ignored, and exceptions are logged.
    /// </summary>
    protected void ASPxGridView1_RowDeleting(object sender, ASPxDataDeletingEventArgs e)
    {
        e.Cancel = true;

        try
        {
            if (Guid.TryParse(e.Keys["IdAbsencesJustification"].ToString(), out Guid idAbsencesJustification))
            {
                var justification = PanelAbsenceDetailsJustification.FirstOrDefault(x => x.IdAbsencesJustification == idAbsencesJustification);
                if (justification != null)
                {
                    if (justification.IsNew || TimeTrackLogic.Logic.CrudService.Delete<AbsencesJustificationDto>(idAbsencesJustification))
                    {
                        PanelAbsenceDetailsJustification.Remove(justification);
                        BindGridView();
                    }
                }
            }
        }
        catch (System.Exception ex)
        {
            AppLog.Log.Error("Error delete Absence: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// The command argument is a justification id looked up in the session list; unknown or
    /// unparsable ids do nothing.
    /// </summary>
    protected void ImageButtonDownload_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
    {
        if (Guid.TryParse(e.CommandArgument.ToString(), out Guid idAbsencesJustification))
        {
            var justification = PanelAbsenceDetailsJustification.FirstOrDefault(x => x.IdAbsencesJustification == idAbsencesJustification);
            if (justification != null)
            {
               DownloadAbsenceJustification(justification);
            }
        }
    }
}
