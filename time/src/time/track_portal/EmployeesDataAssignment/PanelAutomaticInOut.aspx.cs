/*
 * Lets a user define an automatic in/out movement rule and saves one copy of it for every employee
 * selected for data assignment. Page_Load checks access and sets the localized captions on every
 * request. On first load only, it also sets defaults: today's dates, a random time of midnight,
 * four movement types with entry work preselected, and all seven weekdays selected.
 * ButtonSave_Click validates the dates and the movement type, then builds one
 * EmployeeAutomaticInOutDto per selected id from the control values and adds it through
 * CrudService. ASPxCheckBoxSchedule_CheckedChanged disables the hour and type editors when the
 * rule follows the schedule, and the type check in ButtonSave_Click applies only when the schedule
 * is not checked.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Helpers;
using track.application.Interfaces;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using Resources = track.resources.Resources;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelAutomaticInOut : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // An unauthorized request stops here, before any caption, audit entry or control
            // default is set.
            if (!ValidateUserAccess()) 
                return;

            // Runs on every request, postbacks and callbacks included, so the captions are set
            // even when the first-load block below is skipped.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit(Resources.Localization.Groups.DataAtribs, Resources.Localization.Pages.AutomaticInsAndOuts);

                ASPxDateEditStartDate.Date = DateTime.Now;
                ASPxDateEditEndDate.Date = DateTime.Now;
                // Only the date part of now is kept, so the random time starts at 00:00.
                ASPxTimeEditRandomTime.DateTime = DateTime.Now.Date;

                List<Guid> idMovimentTypes = new List <Guid>() { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitForBreak, AppIdentifiers.idMovimentsTypeEntryAfterBreak, AppIdentifiers.idMovimentsTypeExitWork};
                // Where keeps the order of AuxiliarTables.MovimentTypes rather than the order of
                // idMovimentTypes, and an id missing from that table simply does not appear in the
                // combo.
                List <MovimentTypeDto> auxMovimentTypes = AuxiliarTables.MovimentTypes.Where(m => idMovimentTypes.Contains(m.IdMovimentsType)).ToList();
                ASPxComboBoxEditType.DataSource = auxMovimentTypes;
                ASPxComboBoxEditType.DataBind();
                // Entry work is preselected, the same id that ButtonSave_Click passes as the
                // fallback when it reads this value.
                ASPxComboBoxEditType.Value = AppIdentifiers.idMovimentsTypeEntryWork;					

                // If binding the weekday list fails, the error is logged and the page still
                // renders, only without days to choose.
                try
                {
                    ASPxListBox auxAspxListBox = GetListBox();

                    if (auxAspxListBox != null)
                    {
                        auxAspxListBox.Items.Clear();
                        auxAspxListBox.DataSource = WeekDayDto.GetData();
                        auxAspxListBox.DataBind();
                        auxAspxListBox.SelectAll();

                        // The text is built by hand to match the SelectAll call above, listing the
                        // seven days from Sunday with a trailing separator.
                        this.ASPxDropDownEditDaysToRepeat.Text = Resx.Sunday + "; "
                        + Resx.Monday + "; "
                        + Resx.Tuesday + "; "
                        + Resx.Wednesday + "; "
                        + Resx.Thursday + "; "
                        + Resx.Friday + "; "
                        + Resx.Saturday + "; ";
                    }
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("", ex);
                }
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";                        
            ASPxCheckBoxSchedule.Text = Resx.AccordingToSchedule;
            ButtonSave.Text = Resx.Confirm;
            ASPxLabelType.Text = Resx.MovementType + ":";
            ASPxLabelWorkHours.Text = Resx.Hour + ":";
            ASPxCheckBoxOnlyAddIfHaveMovements.Text = Resx.OnlyAddsMovementsIfThereAreDeviceMovements;
        }

        private ASPxListBox GetListBox()
        {
            // The list box sits inside the drop-down's template, so it is found by ID; if it is
            // not found the result is null, which Page_Load checks.
            return (ASPxListBox)ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Equal start and end dates pass this check, so a one-day rule is allowed.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, AppConstants.Error, "");
                return;
            }

            // The type is required only when the rule does not follow the schedule; with the
            // schedule checked the combo is disabled, but its value is still read into
            // MovimentType below.
            if (ASPxCheckBoxSchedule.Checked == false && ASPxComboBoxEditType.SelectedItem == null)
            {
                ShowAlertBox(Resx.PleaseSelectMovimentType, AppConstants.Error, "");
                return;
            }

            // An empty selection adds no records but still reaches the success message.
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                ICrudService crudService = CrudService;                    
                // LastRun is set to the day before BeginDate, so a rule starting on day D is
                // stored as last run on D-1, before its first day. Time stores the hour editor as
                // an HH:mm:ss string, while RandomTime keeps the full DateTime.
                crudService.Add(new EmployeeAutomaticInOutDto
                {
                    IdEmployee = idEmployee,
                    AccordingToSchedule = ASPxCheckBoxSchedule.Checked == true ? 1 : 0,                        
                    MovimentType = Conversions.GetGuid(ASPxComboBoxEditType.Value, AppIdentifiers.idMovimentsTypeEntryWork),
                    Time = ASPxTimeEditHours.DateTime.ToString("HH:mm:ss"),
                    BeginDate = ASPxDateEditStartDate.Date.Date,
                    EndDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date),
                    DaysToRepeat = GetListBoxSelectedValues(GetListBox(), ";"),
                    LastRun = ASPxDateEditStartDate.Date.Date.AddDays(-1),
                    OnlyAddIfHaveMovements = ASPxCheckBoxOnlyAddIfHaveMovements.Checked,
                    RandomTime = ASPxTimeEditRandomTime.DateTime,
                    AddBreakMovements = ASPxCheckBoxaddBreakMovements.Checked,
                    AddEntryExitMovements = ASPxCheckBoxaddEntryExitMovements.Checked
                });
            }

            ShowAlertBox(Resx.AutomaticInOutSuccess, AppConstants.Success, "");
        }

        protected void ASPxCheckBoxSchedule_CheckedChanged(object sender, EventArgs e)
        {
            if (ASPxCheckBoxSchedule.Checked)
            {
				ASPxTimeEditHours.Enabled = false;				                
                ASPxComboBoxEditType.Enabled = false;
            }
            else
            {
				ASPxTimeEditHours.Enabled = true;				                                
                ASPxComboBoxEditType.Enabled = true;
            }
        }
    }
}
