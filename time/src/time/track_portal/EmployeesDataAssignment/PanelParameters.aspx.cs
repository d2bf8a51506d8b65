/*
 * Applies one set of parameter choices to every employee selected for bulk data assignment.
 * Page_Load checks access and sets captions on every request, and only on first load records a
 * view audit and seeds the controls. ButtonSave_Click then walks the selected ids and, for each
 * employee it finds, copies every control that holds a value onto either the employee entity or
 * its parameter settings, and saves both. A checkbox left indeterminate, or an empty combo, spin
 * or time edit, leaves that field as it was, so one save can change a few settings and keep the
 * rest. The CheckedChanged handlers keep the two pause boxes exclusive and tie five controls to
 * the different-parameters box.
 */
using DevExpress.Web;
using System;
using System.Linq;
using track.application.Dtos.Helpers;
using track.domain.Helpers;
using track.domain.Entities;
using track.domain;
using track.domain.Constants;
using Resx = track.resources.Resources.Localization.Resx;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelParameters : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // When access fails nothing else in the load runs, so captions and control values stay
            // unset.
            if (!ValidateUserAccess()) return;

            // Captions are assigned on every request, before the postback check, so callbacks and
            // postbacks get them too.
            loadLanguageResources();

            // The seeding below runs only on the first request; on a postback it would overwrite
            // what the user just entered before ButtonSave_Click reads it.
            if (IsCallback || IsPostBack)
                return;

            // The view is audited once per opening of the page, not on each postback.
            AddViewPageAudit("DataAtribs", "EmployeeParameters");
            // The three outside-schedule checkboxes start from the global parameters; the
            // night-work times start empty, so a save leaves each employee's own times unchanged.
            ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.RequiredApprovalMovementsOutsideSchedule;
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.RejectedMovementsOutsideScheduleCreateMovementOnSchedule;
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked = TimeTrackLogic.Logic.Parameters.ParametersDto.NeedToBeInZoneForMovimentsBeAccepted;

            // The time-zone list is bound and then cleared so no item is selected;
            // ButtonSave_Click writes GmtTime only when SelectedItem is not null.
            ASPxComboBoxGmtTime.DataSource = GmtTimeDto.GetData();
            ASPxComboBoxGmtTime.DataBind();
            ASPxComboBoxGmtTime.Value = null;

            // A null value later means "leave unchanged" for every employee.
            ASPxSpinEditMinExtraHoursToExport.Value = null;
            ASPxTimeEditStartNightWork.Value = null;
            ASPxTimeEditEndNightWork.Value = null;
        }

        /// <summary>
        /// Sets captions and tooltips from Resx, adding a trailing colon to labels. Several
        /// checkboxes read in ButtonSave_Click, such as the mandatory-movement, map, drive-status
        /// and task ones, get no caption here.
        /// </summary>
        private void loadLanguageResources()
        {
            ASPxCheckBoxRemovePause.Text = Resx.RemovePauseHours;
            ASPxCheckBoxRemovePauseNoMoves.Text = Resx.RemoveBreakTimesIfThereAreNoMovements;
            ASPxCheckBoxHolidaysIgnored.Text = Resx.TheHolidaysAreIgnored;
            ASPxCheckBoxIgnoreExtraHours.Text = Resx.IgnoreExtraHours;
            ASPxCheckBoxDifferentConfigs.Text = Resx.difParameters;
            ASPxCheckBoxNotAllowRemoveSendPosition.Text = Resx.NotAllowRemoveSendPosition;
            ASPxCheckBoxNeedToSendDetails.Text = Resx.RequiredSendDetailsMobile;
            ASPxCheckBoxAllowOfflineMovements.Text = Resx.AllowOfflineAppointmentsMobileApp;
            ASPxLabelStartNightWork.Text = Resx.ExtraNightStart + ":";
            ASPxLabelEndNightWork.Text = Resx.ExtraNightEnd + ":";
            ASPxLabelMinExtraHoursToExport.Text = Resx.NotExportExtraHours + ":";
            ButtonSave.Text = Resx.Confirm;
            ASPxCheckBoxAllowMobileMovement.Text = Resx.AllowMobileMovement;
            ASPxCheckBoxAllowPortalMovement.Text = Resx.AllowPortalMovement;
            ASPxCheckBoxAllowTeleworkMovement.Text = Resx.AllowTeleworkMovement;
            ASPxCheckBoxAllowDrag.Text = Resx.AllowDrag;
            ASPxLabelGmtTime.Text = Resx.TimeZone + ":";

            ASPxCheckBoxusePackageHours.Text = Resx.UsePackageHours;

            ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Text = Resx.RequiredApprovalOfMovementsOutsideWorkingHours;
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Text = Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDay;
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.ToolTip = Resx.RejectedMovementsOutsideWorkingHoursKeepTheTimeOfDayInfo;
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Text = Resx.NeedToBeInZoneForMovimentsBeAccepted;
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.ToolTip = Resx.NeedToBeInZoneForMovimentsBeAcceptedInfo;

            ASPxCheckBoxoneMoveADay.Text = Resx.OneMoveADay;
            ASPxCheckBoxoneMoveADay.ToolTip = Resx.OneMoveADayInfo;
            ASPxCheckBoxtwoMovesADay.Text = Resx.TwoMovesADay;
            ASPxCheckBoxtwoMovesADay.ToolTip = Resx.TwoMovesADayInfo;
            ASPxCheckBoxfourMovesADay.Text = Resx.FourMovesADay;
            ASPxCheckBoxfourMovesADay.ToolTip = Resx.FourMovesADayInfo;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Each employee is updated and saved before the next one is handled, so an exception
            // part-way through leaves the earlier employees already changed.
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // An id that is not in AuxiliarTables.Employees is skipped without notice, and
                // nothing is created for it.
                var employee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == idEmployee);
                if (employee == null)
                    continue;

                // The current settings are read before any change, so fields whose controls are
                // left blank keep their stored values when the whole object is saved back.
                EmployeeParameterSettings employeeParameters = Core.GetEmployeeParametersDto(employee);

                // For every checkbox below, indeterminate means no change. Some fields are ints:
                // checked gives RemoveLunchHour = 1 and unchecked gives 0. Others are plain bools.
                if (ASPxCheckBoxRemovePause.CheckState != CheckState.Indeterminate)
                    employee.RemoveLunchHour = ASPxCheckBoxRemovePause.Checked ? 1 : 0;

                if (ASPxCheckBoxRemovePauseNoMoves.CheckState != CheckState.Indeterminate)
                    employee.RemoveLunchHourWithoutMoviments = ASPxCheckBoxRemovePauseNoMoves.Checked ? 1 : 0;

                if (ASPxCheckBoxHolidaysIgnored.CheckState != CheckState.Indeterminate)
                    employee.IgnoreHolidays = ASPxCheckBoxHolidaysIgnored.Checked;

                if (ASPxCheckBoxIgnoreExtraHours.CheckState != CheckState.Indeterminate)
                    employee.IgnoreExtraHours = ASPxCheckBoxIgnoreExtraHours.Checked;

                if (ASPxCheckBoxusePackageHours.CheckState != CheckState.Indeterminate)
                    employee.HoursPackage = ASPxCheckBoxusePackageHours.Checked ? 1 : 0;

                // From here on most values go to employeeParameters, which is saved separately
                // from the employee at the end of each pass.
                if (ASPxCheckBoxAllowPortalMovement.CheckState != CheckState.Indeterminate)
                    employeeParameters.AllowPortalMovement = ASPxCheckBoxAllowPortalMovement.Checked;

                if (ASPxCheckBoxAllowMobileMovement.CheckState != CheckState.Indeterminate)
                    employeeParameters.AllowMobileMovement = ASPxCheckBoxAllowMobileMovement.Checked;

                if (ASPxCheckBoxAllowTeleworkMovement.CheckState != CheckState.Indeterminate)
                    employeeParameters.AllowTeleworkMovement = ASPxCheckBoxAllowTeleworkMovement.Checked;

                if (ASPxCheckBoxAllowDrag.CheckState != CheckState.Indeterminate)
                    employeeParameters.AllowDrag = ASPxCheckBoxAllowDrag.Checked;

                if (ASPxCheckBoxNotAllowRemoveSendPosition.CheckState != CheckState.Indeterminate)
                    employeeParameters.NotAllowRemoveSendPosition = ASPxCheckBoxNotAllowRemoveSendPosition.Checked;

                // Value.ToString() stores whatever key the bound GmtTimeDto data gives the
                // selected item.
                if (ASPxComboBoxGmtTime.SelectedItem != null)
                    employeeParameters.GmtTime = ASPxComboBoxGmtTime.SelectedItem.Value.ToString();

                if (ASPxCheckBoxmandatoryToMake2Movements.CheckState != CheckState.Indeterminate)
                    employeeParameters.MandatoryToMake2Movements = ASPxCheckBoxmandatoryToMake2Movements.Checked;

                if (ASPxCheckBoxmandatoryToMake4Movements.CheckState != CheckState.Indeterminate)
                    employeeParameters.MandatoryToMake4Movements = ASPxCheckBoxmandatoryToMake4Movements.Checked;

                // Any non-null spin value is converted with 0 as the fallback passed to
                // Conversions.GetInt. For example, a value of 2 stores 2, while an empty spin
                // leaves the field untouched.
                if (ASPxSpinEditMinExtraHoursToExport.Value != null)
                    employeeParameters.MinExtraHoursToExport = Conversions.GetInt(ASPxSpinEditMinExtraHoursToExport.Value, 0);

                if (ASPxCheckBoxoneMoveADay.CheckState != CheckState.Indeterminate)
                    employeeParameters.OneMoveADay = ASPxCheckBoxoneMoveADay.Checked;

                if (ASPxCheckBoxtwoMovesADay.CheckState != CheckState.Indeterminate)
                    employeeParameters.TwoMovesADay = ASPxCheckBoxtwoMovesADay.Checked;

                if (ASPxCheckBoxfourMovesADay.CheckState != CheckState.Indeterminate)
                    employeeParameters.FourMovesADay = ASPxCheckBoxfourMovesADay.Checked;

                if (ASPxCheckBoxNotShowMap.CheckState != CheckState.Indeterminate)
                    employeeParameters.NotShowMap = ASPxCheckBoxNotShowMap.Checked;

                if (ASPxCheckBoxAllowOfflineMovements.CheckState != CheckState.Indeterminate)
                    employeeParameters.AllowOfflineMovements = ASPxCheckBoxAllowOfflineMovements.Checked;

                if (ASPxCheckBoxsendDriveStatus.CheckState != CheckState.Indeterminate)
                    employeeParameters.SendDriveStatus = ASPxCheckBoxsendDriveStatus.Checked;

                if (ASPxCheckBoxmandatoryChooseTask.CheckState != CheckState.Indeterminate)
                    employeeParameters.MandatoryChooseTask = ASPxCheckBoxmandatoryChooseTask.Checked;

                if (ASPxCheckBoxNeedToSendDetails.CheckState != CheckState.Indeterminate)
                    employeeParameters.NeedToSendDetails = ASPxCheckBoxNeedToSendDetails.Checked;

                // DifferentParameters lives on the employee entity and is stored as 1 or 0, like
                // the pause fields.
                if (ASPxCheckBoxDifferentConfigs.CheckState != CheckState.Indeterminate)
                    employee.DifferentParameters = ASPxCheckBoxDifferentConfigs.Checked ? 1 : 0;

                // Page_Load sets these three to checked or unchecked from the global parameters,
                // not to indeterminate. Unless the user turns them back to indeterminate, they are
                // written for every selected employee.
                if (ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.CheckState != CheckState.Indeterminate)
                    employeeParameters.RequiredApprovalMovementsOutsideSchedule = ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Checked;

                if (ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.CheckState != CheckState.Indeterminate)
                    employeeParameters.RejectedMovementsOutsideScheduleCreateMovementOnSchedule = ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Checked;

                if (ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.CheckState != CheckState.Indeterminate)
                    employeeParameters.NeedToBeInZoneForMovimentsBeAccepted = ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Checked;

                // The editor's DateTime is stored as it is when a time was entered; an empty
                // editor keeps the employee's current night-shift start.
                if (ASPxTimeEditStartNightWork.Value != null)
                    employeeParameters.ExtraHourNightShift = ASPxTimeEditStartNightWork.DateTime;

                if (ASPxTimeEditEndNightWork.Value != null)
                    employeeParameters.ExtraHourNightShiftEnd = ASPxTimeEditEndNightWork.DateTime;

                // The entity is saved through CrudService first and the parameter settings through
                // Core second, once per employee.
                CrudService.Update(employee);
                Core.SaveEmployeeParametersDto(employeeParameters, employee);
            }

            // The success alert is shown once after the loop, even when ids were skipped or none
            // were selected.
            ShowAlertBox(Resx.ParametersUpdated, "Success", "");
        }

        /// <summary>
        /// Checking the pause box clears the no-movements pause box. The cleared box becomes
        /// unchecked, not indeterminate, so a later save writes 0 for it to every employee.
        /// </summary>
        protected void ASPxCheckBoxSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (ASPxCheckBoxRemovePause.Checked)
                ASPxCheckBoxRemovePauseNoMoves.Checked = false;
        }

        /// <summary>
        /// This mirrors the handler above: checking this box clears RemovePause, which a later save
        /// then writes as 0.
        /// </summary>
        protected void ASPxCheckBoxRemovePauseNoMoves_CheckedChanged(object sender, EventArgs e)
        {
            if (ASPxCheckBoxRemovePauseNoMoves.Checked)
                ASPxCheckBoxRemovePause.Checked = false;
        }

        /// <summary>
        /// The three outside-schedule boxes and both night-work editors are enabled only while the
        /// different-parameters box is checked.
        /// </summary>
        protected void ASPxCheckBoxDifferentConfigs_CheckedChanged(object sender, EventArgs e)
        {
            ASPxCheckBoxRequiredApprovalMovementsOutsideSchedule.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
            ASPxCheckBoxRejectedMovementsOutsideScheduleCreateMovementOnSchedule.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
            ASPxCheckBoxNeedToBeInZoneForMovimentsBeAccepted.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
            ASPxTimeEditStartNightWork.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
            ASPxTimeEditEndNightWork.Enabled = ASPxCheckBoxDifferentConfigs.Checked;
        }
    }
}
