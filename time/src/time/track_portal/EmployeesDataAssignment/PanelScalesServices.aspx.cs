/*
 * Assigns a service scale over a date range to every employee selected for bulk data assignment.
 * Page_Load checks access and sets captions, and on first load audits the view, binds the scale
 * combo to EmployeeDetails.ScaleServiceList and defaults both dates to now. ButtonSave_Click
 * rejects a missing scale or a start after the end, then adds one scale record per selected id and
 * shows one success alert.
 */
using DevExpress.Web;
using System;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using Resx = track.resources.Resources.Localization.Resx;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelScalesServices : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;

            loadLanguageResources();

            if (IsCallback || IsPostBack)
                return;

            AddViewPageAudit("DataAtribs", "ServiceScales");

            ASPxComboBoxScale.DataSource = EmployeeDetails.ScaleServiceList;
            ASPxComboBoxScale.DataBind();

            ASPxDateEditStartDate.Date = DateTime.Now;
            ASPxDateEditEndDate.Date = DateTime.Now;
        }

        private void loadLanguageResources()
        {
            ASPxLabelScale.Text = Resx.ServiceScales + ":";
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // With no scale chosen, the schedule-selection message is shown and nothing is saved.
            if (ASPxComboBoxScale.SelectedItem == null)
            {
                ShowAlertBox(Resx.PleaseSelectASchedule, "Error", "");
                return;
            }

            // Equal dates pass, so a single-day range is accepted; the time of day set at load
            // time takes part in the comparison.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error", "");
                return;
            }

            Guid idScaleServices = Conversions.GetGuid(ASPxComboBoxScale.Value, null);

            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                // The start is cut to midnight while the end goes through AppConstants.GetEndDay.
                // For example, three selected employees give three new records with the same scale
                // and range.
                CrudService.Add(new EmployeeScaleServiceDto()
                {
                    IdEmployees = idEmployee,
                    StartDate = ASPxDateEditStartDate.Date.Date,
                    EndDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date),
                    Id_ScalesServices = idScaleServices
                });
            }

            ShowAlertBox(Resx.SchedulesSavedSuccessfully, "Success", "");
        }
    }
}
