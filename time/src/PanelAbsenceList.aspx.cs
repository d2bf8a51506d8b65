/*
 * Lists the absences of the employee selected for treatment on the selected work day in a
 * DevExpress grid, and lets the user view, create, delete, change the reason of, or convert
 * full-day absences into vacation. The first full request loads the rows from the repository into
 * the PanelAbsenceDtoList property and binds them. Postbacks and callbacks only rebind that held
 * list. Grid and button handlers look rows up in the held list, act through TimeTrackLogic
 * services, and reload it with LoadInitData. Viewing or creating a row sets
 * PanelAbsenceAbsenceSelected and signals client script to open a panel.
 */
using DevExpress.Data;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;

public partial class PanelAbsenceList : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxGridView ASPxGridView1;
    protected GridViewCommandColumnCustomButton processOnServerSeeButton;
    protected GridViewCommandColumnCustomButton gridEditButton;
    protected GridViewCommandColumnCustomButton deleteButton;
    protected ASPxButton ASPxButtonRefresh;
    protected ASPxButton ButtonNew;
    protected ASPxButton ASPxButtonJustify;

    /// <summary>
    /// Default heading text, replaced by the localized value in loadLanguageResources on every load
    /// that passes the access check.
    /// </summary>
    protected string textAbsences = "Ausências";

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // When the access check fails, the method returns before resources are loaded or the
            // grid is bound.
            if (!ValidateUserAccess()) return;
            loadLanguageResources();

            // Only the first GET queries the repository and records the page-view audit. Callbacks
            // and postbacks rebind the held list, so grid events such as RowDeleting and
            // RowUpdating find their rows without a new query.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Absences", "");
                LoadInitData();
            }
            else
                BindGridView();
        }
        catch (Exception ex)
        {
            // Exceptions are logged and not rethrown, so the page still renders with whatever
            // state it already had.
            AppLog.Log.Error(ex.Message, ex);
        }
    }

    /// <summary>
    /// Gives the reason combo column the full reason table as its lookup list, then binds the grid
    /// to the held PanelAbsenceDtoList.
    /// </summary>
    private void BindGridView()
    {
        // Configurar DataSource para AutoCompleteBox
        var comboBoxColumn = ASPxGridView1.Columns
            .OfType<GridViewDataComboBoxColumn>()
            .FirstOrDefault(c => c.FieldName == "IdReasons");

        // When the grid has no combo column for IdReasons, the lookup step is skipped and only the
        // data binding runs.
        if (comboBoxColumn != null)
        {
            comboBoxColumn.PropertiesComboBox.DataSource = TimeTrackLogic.Logic.AuxiliarTables.Reasons;
        }

        ASPxGridView1.DataSource = PanelAbsenceDtoList;
        ASPxGridView1.DataBind();
    }

    private void loadLanguageResources()
    {
        this.ConfigureGridResources(ASPxGridView1);
        ButtonNew.Text = track.resources.Resources.Localization.Resx.New;
        ASPxButtonJustify.Text = track.resources.Resources.Localization.Resx.JustifyHolidays;
        textAbsences = track.resources.Resources.Localization.Resx.Absences;
    }

    private void LoadInitData()
    {
        // With no employee list or no selected employee nothing is loaded, and the previous list
        // and grid stay as they were. Otherwise the query covers one employee from the work resume
        // date to the end of that day.
        if (EmployeesTreatmentList != null && EmployeeTreatmentViewModelSelected != null)
        {
            // Carregar dados usando o método existente
            this.PanelAbsenceDtoList = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(
                new List<Guid> { EmployeeTreatmentViewModelSelected.IdEmployee },
                EmployeeTreatmentViewModelSelected.WorkResume.Date,
                SharedUtils.GetEndDay(EmployeeTreatmentViewModelSelected.WorkResume.Date)
            );

            MergeEmployee(PanelAbsenceDtoList);

            BindGridView();
        }
    }

    protected void ButtonNew_Click(object sender, EventArgs e)
    {
        // A blank record marked IsNew, with an empty reason, becomes the selection. A startup
        // script then calls the client showPanel function to open it.
        PanelAbsenceAbsenceSelected = new AbsenceWithReasonDto
        {
            Absence = new AbsenceDto
            {
                IsNew = true
            },
            Reason = new ReasonDto()
        };

        ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
    }

    protected void ASPxButtonRefresh_Click(object sender, EventArgs e)
    {
        // Refresh queries the repository again instead of only rebinding the held list.
        LoadInitData();
    }

    protected void ASPxButtonJustify_Click(object sender, EventArgs e)
    {
        try
        {
            // Selected rows are read by their IdAbsences key, and OfType drops any value that is
            // not a Guid.
            List<Guid> selectedAbsenceIds = ASPxGridView1.GetSelectedFieldValues("IdAbsences").OfType<Guid>().ToList();

            if (selectedAbsenceIds.Count == 0)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.PleaseSelectAtLeastOneLine, "Warning");
                return;
            }

            // Each selected id is handled on its own and can raise its own alert. Ids no longer
            // found in the held list are skipped without a message.
            foreach (var idAbsence in selectedAbsenceIds)
            {
                var absenceDto = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == idAbsence);

                if (absenceDto != null)
                {
                    // Only absences of more than 4 hours count as full day. An absence of exactly
                    // 4 hours gets the CanOnlyConvertFulldayAbsences warning, while one of 8 hours
                    // goes on.
                    if (absenceDto.Absence.Hours > 4)
                    {
                        // The vacation balance is looked up for the year in which the absence
                        // starts.
                        VacationResumeDto funcionarioFerias = Core.GetVacationResumeDto(absenceDto.IdEmployee, absenceDto.StartDate.Year);

                        // When no balance exists for that year, the id is skipped with no alert.
                        if (funcionarioFerias != null)
                        {
                            // Available days are Total plus Older minus Used. For example, Total
                            // 22, Older 2 and Used 24 gives 0, which is below 1 and blocks the
                            // conversion.
                            if (funcionarioFerias.Total + funcionarioFerias.Older - funcionarioFerias.Used < 1)
                                ShowAlertBox(track.resources.Resources.Localization.Resx.CannotSelectMoreDaysThanTheDaysYouHaveAvailable, "Warning");
                            else
                            {
                                // The vacation day is checked through CheckVacationsToAddOrEdit
                                // for the selected treatment date, from its start to the end of
                                // that day. The absence is deleted only when this returns success.
                                ResultDto<List<VacationDto>> vacationsData = Core.CheckVacationsToAddOrEdit(null, absenceDto.IdEmployee, EmployeeTreatmentViewModelSelected.Date.Date, AppConstants.GetEndDay(EmployeeTreatmentViewModelSelected.Date), AppIdentifiers.idVacationsDay, string.Empty, TimeTrackLogic.PortalUrl);
                                if (!vacationsData.Success)
                                    ShowAlertBox(vacationsData.ErrorMessage ?? track.resources.Resources.Localization.Resx.Error, "Warning");
                                else
                                {
                                    if (TimeTrackLogic.Logic.CrudService.Delete<AbsenceDto>(idAbsence))
                                    {
                                        // For absences whose reason IsSystemFault reports, or that
                                        // software set, the work resume for the date is also
                                        // flagged through SetWorkResumeSystemAbsencesDeleted.
                                        if (DomainLogicHelper.IsSystemFault(absenceDto.IdReasons, false) || absenceDto.Absence.SetBySoftware)
                                            TimeTrackLogic.Logic.Core.SetWorkResumeSystemAbsencesDeleted(absenceDto.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

                                        // Tracking requests are updated first for the removed
                                        // absence and, after the contingent recalculation for the
                                        // old reason, for the first returned vacation. Guid.Empty
                                        // is passed when no vacation came back.
                                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(absenceDto.IdAbsences, "absences", absenceDto.IdEmployee, absenceDto.Absence.Approved, true, EmployeeDetails.Employee.IdEmployees);
                                        TimeTrackLogic.Logic.Core.RecalcEmployeeContingentValues(absenceDto.IdEmployee, EmployeeTreatmentViewModelSelected.Date, absenceDto.IdReasons);

                                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(vacationsData.Data?.FirstOrDefault()?.IdVacations ?? Guid.Empty, "vacations", absenceDto.IdEmployee, true, false, EmployeeDetails.Employee.IdEmployees);
                                        ShowAlertBox(track.resources.Resources.Localization.Resx.AbsenceSuccessFullyConverted, "Success");
                                    }
                                    else
                                        ShowAlertBox(track.resources.Resources.Localization.Resx.ErrorDeletingAbsence, "Error");
                                }
                            }
                        }
                    }
                    else
                        ShowAlertBox(track.resources.Resources.Localization.Resx.CanOnlyConvertFulldayAbsences, "Warning");
                }
            }

            // Once all ids are handled, a recalculation for the selected employee and date runs
            // when the AutomaticRecalcData parameter is on. The grid then reloads, even when no
            // row was converted.
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                TimeTrackLogic.Logic.Core.RecalcData(EmployeeTreatmentViewModelSelected.IdEmployee, EmployeeTreatmentViewModelSelected.Date);

            LoadInitData();
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("EmployeesTreatmentAbsences (ButtonJustify_Click) -", ex);
        }
    }

    protected void ImageButtonDownload_Command(object sender, CommandEventArgs e)
    {
        // The command argument is passed as text to DownloadAbsences.
        this.DownloadAbsences(e.CommandArgument.ToString());
    }

    protected void ASPxGridView1_HtmlRowPrepared(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Only data rows are processed, and only once the logic object and the employee details
        // exist.
        if (e.RowType != GridViewRowType.Data || TimeTrackLogic == null || TimeTrackLogic.Logic == null ||
            TimeTrackLogic.Logic.EmployeeDetails == null)
            return;

        // Finds the ImageButtonDownload control inside the Download column's template for this
        // row.
        var imageButton = (ImageButton)ASPxGridView1.FindRowCellTemplateControl(
            e.VisibleIndex,
            (GridViewDataColumn)ASPxGridView1.Columns["Download"],
            "ImageButtonDownload");

        if (imageButton != null)
        {
            // The download button shows only for rows with at least one justification. A
            // JustificationsCount of 0 hides it.
            int justificationsCount = Conversions.GetInt(e.GetValue("JustificationsCount"));
            imageButton.Visible = justificationsCount > 0;
        }
    }

    protected void ASPxGridView1_RowDeleting(object sender, DevExpress.Web.Data.ASPxDataDeletingEventArgs e)
    {
        // The grid's own delete is cancelled. The handler deletes through CrudService and reports
        // back through JSProperties, which DevExpress sends to client script with the callback
        // response.
        e.Cancel = true;

        // A key that does not parse as a Guid, or an id missing from the held list, ends the
        // handler with no change and no alert.
        if (Guid.TryParse(e.Keys["IdAbsences"].ToString(), out Guid idAbsence))
        {
            AbsenceWithReasonDto absence = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == idAbsence);

            if (absence != null)
            {
                if (TimeTrackLogic.Logic.CrudService.Delete<AbsenceDto>(idAbsence))
                {
                    TimeTrackLogic.Logic.CrudService.Delete<AbsenceDto>(idAbsence);

                    // System-fault or software-set absences also flag the work resume's system
                    // absences for the work resume date.
                    if (DomainLogicHelper.IsSystemFault(absence.IdReasons, false) || absence.Absence.SetBySoftware)
                        TimeTrackLogic.Logic.Core.SetWorkResumeSystemAbsencesDeleted(absence.IdEmployee, EmployeeTreatmentViewModelSelected.WorkResume.Date);

                    TimeTrackLogic.Logic.Core.RecalcEmployeeContingentValues(absence.IdEmployee, EmployeeTreatmentViewModelSelected.WorkResume.Date, absence.IdReasons);

                    // The outcome is reported through the cpAlertIcon and cpAlertMessage custom
                    // properties for client script to read.
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "s";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.AbsenceHasBeenDeletedSuccessfully;

                    TimeTrackLogic.Logic.Core.CheckTrackingRequests(idAbsence, "absences", absence.IdEmployee, true, true, EmployeeDetails.Employee.IdEmployees);

                    // Recalculation runs here only when AutomaticRecalcData is on and the current
                    // user's role is not admin.
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData && !TimeTrackLogic.Logic.EmployeeDetails.Role.IsAdmin)
                        TimeTrackLogic.Logic.Core.RecalcData(new List<Guid> { absence.IdEmployee }, EmployeeTreatmentViewModelSelected.WorkResume.Date);

                    // The list reloads only on success. On failure the grid keeps the held rows.
                    LoadInitData();
                }
                else
                {
                    ASPxGridView1.JSProperties["cpAlertIcon"] = "w";
                    ASPxGridView1.JSProperties["cpAlertMessage"] = track.resources.Resources.Localization.Resx.ErrorDeletingAbsence;
                }
            }
        }
    }

    protected void ASPxGridView1_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
    {
        // The grid's own update is cancelled. The finally block cancels edit mode and reloads on
        // every path, including the early returns, so those paths run both calls twice.
        e.Cancel = true;
        try
        {
            // The direct cast throws when the key is not a Guid. The catch block then logs the
            // error and shows the generic error alert.
            Guid idAbsence = (Guid)e.Keys["IdAbsences"];

            var absence = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == idAbsence);

            // A missing row, or a new reason that is absent or not a Guid, closes the editor
            // without saving.
            if (absence == null || e.NewValues["IdReasons"] == null || !Guid.TryParse(e.NewValues["IdReasons"].ToString(), out Guid newIdReasons))
            {
                ASPxGridView1.CancelEdit();
                LoadInitData();
                return;
            }

            var newReason = AuxiliarTables.Reasons.FirstOrDefault(x => x.IdReasons == newIdReasons);

            // An unknown reason, or the same reason the absence already has, ends the edit
            // silently.
            if (newReason == null || absence.Absence.Reason == newIdReasons)
            {
                ASPxGridView1.CancelEdit();
                LoadInitData();
                return;
            }

            // The absence is read again from storage, so its current stored comments and dates go
            // into the edit rather than the held copy.
            AbsenceDto existingAbsence = TimeTrackLogic.Logic.CrudService.Get<AbsenceDto>(idAbsence);

            if (existingAbsence == null)
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.Error, "Error");
                ASPxGridView1.CancelEdit();
                LoadInitData();
                return;
            }

            existingAbsence.IsNew = false;

            // The appended note records the time, the editing employee's name, and the old and new
            // reason names after any existing comments.
            string comment = (existingAbsence.Comments ?? string.Empty) +
                "Alterada em " + DateTimeHelper.DateTimeNowToString() + ", por " + EmployeeDetails.Employee.Name +
                ", de " + absence.ReasonName +
                " para " + newReason.Name + ".";

            // The full-day flag comes from the new reason: CalendarDays equal to 1 gives true, and
            // any other value gives false.
            bool isFullDay = newReason.CalendarDays == 1;

            ResultDto<List<AbsenceDto>> result =
                Core.CheckAbsencesToAddOrEdit(
                    existingAbsence,
                    existingAbsence.IdEmployees,
                    existingAbsence.StartDate,
                    existingAbsence.EndDate,
                    newIdReasons,
                    comment,
                    isFullDay,
                    string.Empty,
                    TimeTrackLogic.PortalUrl
                );

            // Overlap, processing-in-progress and over-contingent failures show as errors, and
            // every other failure shows as a warning.
            if (!result.Success)
            {
                string type = "Warning";
                if (result.ErrorType == ErrorType.OverLap || result.ErrorType == ErrorType.ProcessingInProgress ||
                    result.ErrorType == ErrorType.AbsenceIsOverContingent)
                    type = "Error";

                ShowAlertBox(result.ErrorMessage, type);
            }
            else
                ShowAlertBox(track.resources.Resources.Localization.Resx.EmployeeAbsenceUpdated, "Success");
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("PanelAbsenceList RowUpdating", ex);
            ShowAlertBox(track.resources.Resources.Localization.Resx.Error, "Error");
        }
        finally
        {
            ASPxGridView1.CancelEdit();
            LoadInitData();
        }
    }

    protected void ASPxGridView1_CustomButtonCallback(object sender, ASPxGridViewCustomButtonCallbackEventArgs e)
    {
        // Verificar se o VisibleIndex é válido
        if (e.VisibleIndex < 0)
            return;

        // Only the processOnServerSeeButton button is handled, and other button ids are ignored.
        if (e.ButtonID == "processOnServerSeeButton")
        {
            // The id is read from the clicked visible row and matched against the held list.
            Guid id = Conversions.GetGuid(ASPxGridView1.GetRowValues(e.VisibleIndex, "IdAbsences"));

            PanelAbsenceAbsenceSelected = PanelAbsenceDtoList.FirstOrDefault(x => x.IdAbsences == id);

            if (PanelAbsenceAbsenceSelected != null)
            {
                // cpShowPanel asks client script to open the panel. If the id is not in the held
                // list, the selection becomes null and no property is set.
                ASPxGridView1.JSProperties["cpShowPanel"] = "true";
            }
        }
    }
}
