/*
 * Code-behind for a form that adds or edits a movement for one employee. On the first load it
 * fills the type, work-code and reason lists. When an existing movement id is given, it also fills
 * in the employee, date, justification, work code and type from that movement. On save it combines
 * the separate date and time editors into one timestamp, then rejects locked days and times too
 * close to an existing movement. If the checks pass, it flags the edited movement as ignored and
 * adds a new movement in its place. Approvals, tracking requests, alerts and recalculation run
 * only after that add succeeds.
 */
using DevExpress.Web;
using System;
using System.Linq;
using System.Collections.Generic;
using track.resources.Resources.Localization;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

namespace time.track_portal.Employees
{
    public partial class PanelAddMoviments : BasePageExtended
    {
        #region events

        /// <summary>
        /// The access check and the captions run on every request. The audit entry and data loading
        /// run only on the first GET, so a postback never overwrites the values the user has
        /// entered.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!ValidateUserAccess())
            {
                return;
            }

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                //regist logs
                AddViewPageAudit("DataAtribs", "Movement");

                LoadInitialData();
            }
        }

        /// <summary>
        /// The type list depends on EditTask. Task mode offers task start and stop; otherwise it
        /// offers the four work and break types. Task start or work entry is preselected.
        /// </summary>
        private void LoadInitialData()
        {
            List<Guid> guids = new List<Guid>();

            if (EditTask)
            {
                guids.Add(AppIdentifiers.idMovimentsTypeTaskStart);
                guids.Add(AppIdentifiers.idMovimentsTypeTaskStop);
            }
            else
            {
                guids.Add(AppIdentifiers.idMovimentsTypeEntryWork);
                guids.Add(AppIdentifiers.idMovimentsTypeExitForBreak);
                guids.Add(AppIdentifiers.idMovimentsTypeEntryAfterBreak);
                guids.Add(AppIdentifiers.idMovimentsTypeExitWork);
            }

            // Contains only filters, so the entries keep the order of
            // AuxiliarTables.MovimentTypes, not the order of the guids list.
            List<MovimentTypeDto> lstMvType = AuxiliarTables.MovimentTypes.Where(m => guids.Contains(m.IdMovimentsType)).ToList();

            ASPxComboBoxType.DataSource = lstMvType;
            ASPxComboBoxType.DataBind();
            ASPxComboBoxType.Value = this.EditTask ? AppIdentifiers.idMovimentsTypeTaskStart : AppIdentifiers.idMovimentsTypeEntryWork;


            object restoredWorkCode = null;
            if (IdMovimentsToPanel != Guid.Empty)
            {
                MovementDto mv = TimeTrackLogic.Logic.CrudService.Get<MovementDto>(IdMovimentsToPanel);
                if (mv != null)
                {
                    // The approval checkbox is shown only when editing. On save its state replaces
                    // the computed approval value.
                    ASPxCheckBoxApproved.Visible = true;

                    // When editing, the employee and date come from the stored movement and
                    // override any values set on the panel beforehand, so the labels and editors
                    // below show the edited movement.
                    this.IdEmployeeToPanel = mv.IdEmployee;
                    this.DateMovimentToPanel = mv.Date;

                    ASPxTextBoxJustification.Text = mv.Justification;

                    ASPxComboBoxWorkCode.Value = mv.WorkCode;
                    restoredWorkCode = mv.WorkCode;
                    // This is set after the default type, so an edited movement opens with its own
                    // type.
                    ASPxComboBoxType.Value = mv.MovimentType;
                }
            }

            // If the id is empty, or is not found in AuxiliarTables.Employees, the name and number
            // labels stay unset.
            if (IdEmployeeToPanel != Guid.Empty)
            {
                EmployeeDto emp = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == IdEmployeeToPanel);
                if (emp != null)
                {
                    ASPxLabelName.Text = emp.Name;
                    ASPxLabelNumber.Text = emp.Number.ToString();
                }
            }

            // Both editors receive the same DateTime. On save only the date part of the first and
            // the hour, minute and second of the second are read.
            ASPxDateEdit.Date = DateMovimentToPanel;
            ASPxTimeEdit.DateTime = DateMovimentToPanel;

            ASPxComboBoxWorkCode.DataSource = Core.GetTaskManagementsWithTime();
            ASPxComboBoxWorkCode.DataBind();
            // After DataBind, the work code restored from the edited movement is reapplied;
            // otherwise the first entry is selected.
            if (restoredWorkCode != null)
            {
                ASPxComboBoxWorkCode.Value = restoredWorkCode;
            }
            else
            {
                ASPxComboBoxWorkCode.SelectedIndex = 0;
            }

            // Picking a reason copies its text into the justification box through
            // ASPxComboBoxMovimentsReasons_ValueChanged.
            ASPxComboBoxMovimentsReasons.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons;
            ASPxComboBoxMovimentsReasons.DataBind();
        }

        /// <summary>
        /// This only sets captions. The reason label and the justification label both use the
        /// Justification text.
        /// </summary>
        private void loadLanguageResources()
        {
            ASPxLabelNumberText.Text = Resx.Number + ":";
            ASPxLabelNameText.Text = Resx.Name + ":";
            ASPxLabelDate.Text = Resx.Date + ":";
            ASPxLabelType.Text = Resx.Type + ":";
            ASPxLabelTime.Text = Resx.Hour + ":";
            ASPxLabelMovimentsReasons.Text = Resx.Justification + ":";
            ASPxLabelJustification.Text = Resx.Justification + ":";
            ASPxLabelWorkCode.Text = Resx.TaskCode + ":";

            ButtonSave.Text = Resx.Save;
        }

        /// <summary>
        /// The checks run in this order and each returns with an alert: demo movement limit,
        /// required justification, locked day, then the grace-period window. The edited movement is
        /// touched only after the locked-day check passes.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {

            // The limit applies only to cloud demo licences and counts every movement returned by
            // CrudService.GetAll, not just this employee's. With a limit of 100, a count of 100
            // still passes and 101 blocks the save.
            if (TimeTrackLogic.UseCloud == true && TimeTrackLogic.fLicence.CloudDemo == true)
            {
                var movementsCount = CrudService.GetAll<MovementDto>().ToList().Count;

                if (movementsCount != -1)
                {


                    if (movementsCount > TimeTrackLogic.fLicence.CloudDemoMovsLimit)
                    {
                        ShowAlertBox(Resx.ThisLicenseHasReachedTheLimitOfAllowedMovesCanNotAddMore, "Warning");
                        return;
                    }
                }
            }

            // validação obrigatoriedade da justificação TT-7357
            if (TimeTrackLogic.Logic.Parameters.ParametersDto.RequiredObservationOnMobile
                && string.IsNullOrEmpty(ASPxTextBoxJustification.Text))
            {
                // This is reached only when RequiredObservationOnMobile is set and the box is null
                // or empty. Text made only of spaces is accepted.
                ShowAlertBox(string.Format(Resx._0_IsRequired, Resx.Justification), "Warning");
                return;
            }

            // These are declared outside the try so the catch block can tell whether the edited
            // movement was hidden and whether its replacement already exists.
            MovementDto edit_mv = null;
            bool replacementAdded = false;

            try
            {
                // Milliseconds are dropped. For example, a date editor holding 23:59 and a time
                // editor holding 08:30:15 give 08:30:15 on the date editor's day.
                DateTime dateMoviment = new DateTime(
                 ASPxDateEdit.Date.Year,
                 ASPxDateEdit.Date.Month,
                 ASPxDateEdit.Date.Day,
                 ASPxTimeEdit.DateTime.Hour,
                 ASPxTimeEdit.DateTime.Minute,
                 ASPxTimeEdit.DateTime.Second
             );
                // This check runs before anything is changed, so an early return here needs no
                // restore.
                if(Core.CheckIfDayIsLocked(null, this.IdEmployeeToPanel,dateMoviment))
                {
                    ShowAlertBox(Resx.ValidatedDayItIsNotPossibleToMakeChanges, "Warning");
                    return;
                }

                if (IdMovimentsToPanel != Guid.Empty)
                {
                    // The movement is re-read and saved with Ignored set before the grace-period
                    // query and before the new movement is added. Each later failure path sets
                    // Ignored back to false.
                    edit_mv = TimeTrackLogic.Logic.CrudService.Get<MovementDto>(IdMovimentsToPanel);

                    if (edit_mv != null)
                    {
                        edit_mv.Ignored = true;
                        CrudService.Update(edit_mv);
                    }
                }
                // The window is dateMoviment plus or minus TimeBetweenMovs minutes, for this
                // employee only. With 2 minutes and a time of 08:30:00 it covers 08:28:00 to
                // 08:32:00, and any movement returned blocks the add.
                var lst = TimeTrackLogic.Logic.MovementRepository
                   .GetList(new List<Guid>() { this.IdEmployeeToPanel }, dateMoviment.AddMinutes(-TimeTrackLogic.Logic.Parameters.ParametersDto.TimeBetweenMovs), dateMoviment.AddMinutes(TimeTrackLogic.Logic.Parameters.ParametersDto.TimeBetweenMovs), true, false, 1);
                if (lst == null || lst.Count == 0)
                {
                    // When editing, the approval checkbox decides. For a new movement the value
                    // comes from Core.CheckApprovedOrNot, using the logged-in employee, the target
                    // employee and the user's AutomaticApproval setting.
                    bool isApproved = IdMovimentsToPanel != Guid.Empty ? ASPxCheckBoxApproved.Checked : TimeTrackLogic.Logic.Core.CheckApprovedOrNot("moviments", Guid.Empty, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, this.IdEmployeeToPanel, TimeTrackLogic.Logic.EmployeeDetails.User.AutomaticApproval, true);
                    // Admin approval defaults to true. It takes the user's AdminApprovalBool only
                    // when NeedApprovedBySuperior is set.
                    bool isAdminApproved = true;
                    if (TimeTrackLogic.Logic.Parameters.ParametersDto.NeedApprovedBySuperior)
                    {
                        isAdminApproved = TimeTrackLogic.Logic.EmployeeDetails.User.AdminApprovalBool;
                    }

                    // This is the same default type that is preselected on load, passed as the
                    // second argument of Conversions.GetGuid for the type combo value.
                    var idMovType = EditTask ? AppIdentifiers.idMovimentsTypeTaskStart : AppIdentifiers.idMovimentsTypeEntryWork;
                    // The new movement keeps the edited movement's latitude, longitude and zone.
                    // It uses 0 or Guid.Empty when there is no edited movement or no stored value,
                    // and sends "0" as the work code when the combo value is null.
                    ResultDto<MovementDto> result = Core.AddMovementDto(
                        dateMoviment,
                        this.IdEmployeeToPanel,
                        MovementSource.Portal,
                        Conversions.GetGuid(ASPxComboBoxType.Value, idMovType),
                        AppIdentifiers.idDevices,
                        string.Empty,
                        false,
                        true,
                        ASPxTextBoxJustification.Text,
                        this.EmployeeDetails.User.IdUsers,
                        ASPxComboBoxWorkCode.Value != null ? ASPxComboBoxWorkCode.Value.ToString() : "0",
                        1,
                        null,   // suggested task
                        "",   // Terminal                        
                        0,   // ExtraInformation
                        edit_mv != null ? edit_mv.Latitude.HasValue ? edit_mv.Latitude.Value : (double)0 : 0,
                        edit_mv != null ? edit_mv.Longitude.HasValue ? edit_mv.Longitude.Value : (double)0 : (double)0,
                        0,     // InAccuracy
                        isApproved,
                        "",
                        null, // idMovimentOrigin
                        null, // GDPRDeletionDate
                        -1, //registrationType
                        true,
                        false, //removed
                        isAdminApproved, // Admin approved
                        -1,   // registration type cmn
                        "",   // Number01
                        "",   // Number02
                        "", // Number03
                        "", // Number04    
                        "",
                        false,
                        "", // signature                        
                        false,
                        (edit_mv != null ? edit_mv.IdZones : Guid.Empty),
                        false,
                        false,
                        null,
                        ASPxCheckBoxIsTelework.Checked
                    );

                    // replacementAdded is set first so that an exception in the follow-up calls
                    // does not un-ignore the edited movement while its replacement already exists.
                    if (result.Success)
                    {
                        replacementAdded = true;
                        var addOrUpdateApproval = TimeTrackLogic.Logic.Core.AddOrUpdateApprovals("moviments", result.Data.IdMoviments, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees, this.IdEmployeeToPanel, isApproved, false);
                        TimeTrackLogic.Logic.Core.CheckTrackingRequests(result.Data.IdMoviments, "moviments", this.IdEmployeeToPanel, isApproved, false, TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                        TimeTrackLogic.Logic.Core.CheckMovementsParametersDto(null, result.Data);

                        // Both alert types are raised only for unapproved movements. Each links to
                        // the ApproveMovements page for this employee and the movement's day in
                        // yyyy-MM-dd form.
                        if (!isApproved)
                        {
                            TimeTrackLogic.Logic.Core.NeedToSendAlert(this.IdEmployeeToPanel, AppIdentifiers.idAlertsTypeEmployeesVacationsFaults, dateMoviment, "", "", "", "", "", result.Data.IdMoviments, "", "Attendance/ApproveMovements?idEmployee=" + this.IdEmployeeToPanel.ToString() + "&date=" + dateMoviment.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                            TimeTrackLogic.Logic.Core.NeedToSendAlert(this.IdEmployeeToPanel, AppIdentifiers.idAlertsTypeMarkMoviments, dateMoviment, "", "", "", "", "", result.Data.IdMoviments, "", "Attendance/ApproveMovements?idEmployee=" + this.IdEmployeeToPanel.ToString() + "&date=" + dateMoviment.ToString("yyyy-MM-dd"), "", TimeTrackLogic.PortalUrl, Resx.Movement);
                        }

                        ShowAlertBox(Resx.SuccessfullyAddedMovement, "Success");

                        // Recalculation of this employee's day runs only when AutomaticRecalcData
                        // is set, and after the success alert has been queued.
                        if (TimeTrackLogic.Logic.Parameters.ParametersDto.AutomaticRecalcData)
                        {
                            TimeTrackLogic.Logic.Core.RecalcData(this.IdEmployeeToPanel, dateMoviment, true);
                        }
                    }
                    else
                    {
                        // The add failed, so the edited movement is made visible again before the
                        // result's error message is shown.
                        if (edit_mv != null)
                        {
                            edit_mv.Ignored = false;
                            CrudService.Update(edit_mv);
                        }
                        ShowAlertBox(result.ErrorMessage, "e");
                    }
                }
                else
                {
                    // A grace-period conflict was found after the edited movement was already
                    // flagged Ignored, so the flag is reset here.
                    if (edit_mv != null)
                    {
                        edit_mv.Ignored = false;
                        CrudService.Update(edit_mv);
                    }
                    ShowAlertBox(Resx.AlreadyHaveAMovementWithinTheGracePeriod, "Warning");

                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error add new moviment", ex);
                // The restore is skipped once the replacement exists. Otherwise it runs in its own
                // try, so a second failure is only logged and the generic error alert is still
                // shown.
                if (edit_mv != null && !replacementAdded)
                {
                    try
                    {
                        edit_mv.Ignored = false;
                        CrudService.Update(edit_mv);
                    }
                    catch (Exception restoreEx)
                    {
                        AppLog.Log.Error("Error restoring moviment", restoreEx);
                    }
                }
                ShowAlertBox(Resx.ErrorAddingMovement, "Error");
            }
        }

        /// <summary>
        /// The chosen reason's text replaces whatever was typed in the justification box, and the
        /// user can still edit it before saving.
        /// </summary>
        protected void ASPxComboBoxMovimentsReasons_ValueChanged(object sender, EventArgs e)
        {
            this.ASPxTextBoxJustification.Text = ASPxComboBoxMovimentsReasons.Text;
        }
        #endregion
    }

}
