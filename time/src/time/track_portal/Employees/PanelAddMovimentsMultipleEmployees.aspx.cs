/*
 * Code-behind for a form that adds one movement, with the same date, time, type, work code,
 * justification and approval flag, to several employees at once. The employees come from the
 * SelectionTree control. When the query string has dataassignment=true, they come from
 * EmployeesDataAssignmentIdsSelected instead and the tree is hidden. After the demo-limit and
 * justification checks, ButtonSave_Click builds one timestamp and calls ProcessMovement for each
 * employee, which passes the form values to Core.CheckMovementToAdd. The defaults are then
 * reloaded.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Enums;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.domain.Entities;

namespace time.track_portal.Employees
{

    public partial class PanelAddMovimentsMultipleEmployees : BasePageExtended
    {
        #region events

        /// <summary>
        /// The access check and captions run on every request. The audit entry, hiding the tree and
        /// loading the defaults happen only on the first GET.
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
                AddViewPageAudit("DataAtribs", "Movements");
                if (Request.QueryString["dataassignment"] != null && Request.QueryString["dataassignment"].ToString() == "true")
                {
                    employeeTree.Visible = false;
                }
                loadInitialData();
            }

        }

        /// <summary>
        /// No existing movement is edited here. The date and time default to the current moment and
        /// the first work code is selected.
        /// </summary>
        private void loadInitialData()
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

            // The type combo offers task start and stop when EditTask is set, otherwise the four
            // work and break types, filtered from AuxiliarTables.MovimentTypes in its own order.
            List<MovimentTypeDto> lstMvType = AuxiliarTables.MovimentTypes.Where(m => guids.Contains(m.IdMovimentsType)).ToList();

            ASPxComboBoxType.DataSource = lstMvType;
            ASPxComboBoxType.DataBind();
            ASPxComboBoxType.Value = this.EditTask ? AppIdentifiers.idMovimentsTypeTaskStart : AppIdentifiers.idMovimentsTypeEntryWork;
            // Both editors get the same moment. On save only the date part of one and the time
            // part of the other are read.
            ASPxDateEdit.Date = DateTime.Now;
            ASPxTimeEdit.DateTime = DateTime.Now;
            ASPxComboBoxWorkCode.DataSource = Core.GetTaskManagementsWithTime();
            ASPxComboBoxWorkCode.DataBind();
            ASPxComboBoxWorkCode.SelectedIndex = 0;

            ASPxComboBoxMovimentsReasons.DataSource = TimeTrackLogic.Logic.AuxiliarTables.MovimentReasons;
            ASPxComboBoxMovimentsReasons.DataBind();
        }

        /// <summary>
        /// The reason label and the justification label share the Justification text.
        /// </summary>
        private void loadLanguageResources()
        {
            ASPxLabelDateText.Text = Resx.Date + ":";
            ASPxLabelType.Text = Resx.Type + ":";
            ASPxLabelTime.Text = Resx.Hour + ":";
            ASPxLabelMovimentsReasons.Text = Resx.Justification + ":";
            ASPxLabelJustification.Text = Resx.Justification + ":";
            ASPxLabelWorkCode.Text = Resx.TaskCode + ":";

            ButtonSave.Text = Resx.Save;
        }


        /// <summary>
        /// The demo limit and required justification are checked once for the whole batch, before
        /// any employee is processed. With a limit of 100, a total of 101 movements blocks the
        /// save.
        /// </summary>
        protected void ButtonSave_Click(object sender, EventArgs e)
        {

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
                ShowAlertBox(string.Format(Resx._0_IsRequired, Resx.Justification), "Warning");
                return;
            }

            try
            {

                // This uses the same query-string test as Page_Load, which hides the tree in this
                // mode, so the tree's selection is not used.
                var viaDataAssignment = false;
                if (Request.QueryString["dataassignment"] != null && Request.QueryString["dataassignment"].ToString() == "true")
                {
                    viaDataAssignment = true;
                }


                DateTime dateMoviment = new DateTime(
                    ASPxDateEdit.Date.Year,
                    ASPxDateEdit.Date.Month,
                    ASPxDateEdit.Date.Day,
                    ASPxTimeEdit.DateTime.Hour,
                    ASPxTimeEdit.DateTime.Minute,
                    ASPxTimeEdit.DateTime.Second
                );

                if (viaDataAssignment)
                {
                    // In data-assignment mode the ids come from EmployeesDataAssignmentIdsSelected
                    // rather than from the tree.
                    foreach (var idEmployees in EmployeesDataAssignmentIdsSelected)
                    {
                        ProcessMovement(idEmployees, dateMoviment);
                    }
                }
                else
                {
                    var selectedEmployees = SelectionTree.GetSelectedEmployees();

                    // Check if any employees are selected
                    if (selectedEmployees.Count == 0)
                    {
                        ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                        return;
                    }

                    // Every selected employee gets the same timestamp and form values. A failed
                    // add for one employee only shows its message, so the loop continues.
                    foreach (var idEmployees in selectedEmployees)
                    {
                        ProcessMovement(idEmployees, dateMoviment);
                    }
                }

                ShowAlertBox(Resx.SuccessfullyAddedMovement, "Success");
                // This resets the type, date, time and work code to their defaults. The
                // justification text and approval checkbox are not touched by loadInitialData.
                loadInitialData();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error add new moviment", ex);
            }
        }

        /// <summary>
        /// The form controls are read again on each call and passed to Core.CheckMovementToAdd,
        /// with zero for the four numeric arguments after the terminal string. The approval value
        /// comes straight from ASPxCheckBoxApproved and is not computed.
        /// </summary>
        private void ProcessMovement(Guid idEmployees, DateTime dateMoviment)
        {
            // The work code is "0" when no item is selected in the combo.
            string workCode = ASPxComboBoxWorkCode.SelectedItem != null ? ASPxComboBoxWorkCode.Value.ToString() : "0";
            var idMovType = EditTask ? AppIdentifiers.idMovimentsTypeTaskStart : AppIdentifiers.idMovimentsTypeEntryWork;
            Guid idMoviment = Conversions.GetGuid(ASPxComboBoxType.Value, idMovType);
            ResultDto<MovementDto> result = Core.CheckMovementToAdd(
                idEmployees,
                MovementSource.Portal,
                dateMoviment,
                idMoviment,
                null,
                "",
                false,
                true,
                ASPxTextBoxJustification.Text,
                this.EmployeeDetails.User.IdUsers,
                workCode,
                1,
                null,
                "",
                0,
                0,
                0,
                0,
                ASPxCheckBoxApproved.Checked
            );

            // A failed add shows the result's message and returns normally, so the caller moves on
            // to the next employee.
            if (!result.Success)
            {
                ShowAlertBox(result.ErrorMessage, "e");
            }
        }

        /// <summary>
        /// The chosen reason's text replaces whatever was typed in the justification box before
        /// saving.
        /// </summary>
        protected void ASPxComboBoxMovimentsReasons_ValueChanged(object sender, EventArgs e)
        {
            this.ASPxTextBoxJustification.Text = ASPxComboBoxMovimentsReasons.Text;
        }

        #endregion
    }
}
