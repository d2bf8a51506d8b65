/*
 * Assigns one schedule profile to every employee in the current selection for a chosen date range.
 * Page_Load checks access and sets the labels on every request, but fills the profile list and
 * defaults both dates to now only on the first load. ButtonSave_Click checks that a profile is
 * chosen and the range is in order, then adds one EmployeeProfileDto per selected employee ID. The
 * start is cut to midnight and the end passes through GetEndDay.
 */
using DevExpress.Web;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelSchedules : BasePageExtended
    {
        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // When access fails the page stops here, before labels or data are set up.
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "Schedules");

                ASPxComboBoxSchedule.DataSource = EmployeeDetails.ProfileEnabledList;
                ASPxComboBoxSchedule.DataBind();
                // No profile is preselected, so saving shows an alert until the user picks one.
                ASPxComboBoxSchedule.Value = null;

                ASPxDateEditStartDate.Date = DateTime.Now;
                ASPxDateEditEndDate.Date = DateTime.Now;
            }
        }

        #endregion Events

        #region Aux methods

        private void loadLanguageResources()
        {
            ASPxLabelSchedule.Text = Resx.Schedule + ":";
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";

            ButtonSave.Text = Resx.Confirm;
        }

        #endregion Aux methods

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (ASPxComboBoxSchedule.SelectedItem == null)
            {
                this.ShowAlertBox(Resx.PleaseSelectASchedule, "Error");
                return;
            }

            // Equal start and end dates pass; only a start later than the end is rejected.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                this.ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error");
                return;
            }

            Guid idProfile = global::track.domain.Helpers.Conversions.GetGuid(ASPxComboBoxSchedule.Value);
            // Each click adds a new record per employee, and nothing here looks up or replaces
            // profiles the employee already has.
            foreach (Guid i in EmployeesDataAssignmentIdsSelected)
                CrudService.Add(new global::track.domain.Entities.EmployeeProfileDto() { IdEmployee = i, DataInit = ASPxDateEditStartDate.Date.Date, DataEnd = global::track.domain.Constants.AppConstants.GetEndDay(ASPxDateEditEndDate.Date), IdProfile = idProfile });

            this.ShowAlertBox(Resx.SchedulesSavedSuccessfully, "Success");
        }
    }
}
