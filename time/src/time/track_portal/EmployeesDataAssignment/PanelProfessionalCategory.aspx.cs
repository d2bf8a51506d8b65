/*
 * Adds a professional category assignment over a date range for every employee selected for bulk
 * data assignment. Page_Load checks access and sets captions, and on first load audits the view,
 * fills the category combo from AuxiliarTables.CareerFunctions and sets both dates to now.
 * ButtonSave_Click checks the choice and the range, then adds one record per selected id.
 */
using System;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using Resx = track.resources.Resources.Localization.Resx;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelProfessionalCategory : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;

            loadLanguageResources();

            if (IsCallback || IsPostBack)
                return;

            AddViewPageAudit("DataAtribs", "ProfessionalCategory");

            ASPxComboBoxCareerFunction.Items.Clear();
            ASPxComboBoxCareerFunction.DataSource = AuxiliarTables.CareerFunctions;
            ASPxComboBoxCareerFunction.DataBind();

            // Both dates default to now, time included. The save cuts the start to midnight and
            // passes the end through AppConstants.GetEndDay.
            ASPxDateEditStartDate.Date = DateTime.Now;
            ASPxDateEditEndDate.Date = DateTime.Now;
        }

        private void loadLanguageResources()
        {
            ASPxLabelCareerFunction.Text = Resx.ProfessionalCategory + ":";
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            if (ASPxComboBoxCareerFunction.SelectedItem == null)
            {
                ShowAlertBox(Resx.SelectProfessionalCategory, "Error", "");
                return;
            }

            // Equal dates pass, so a one-day range such as 10 to 10 March is allowed; the check
            // compares the full values, time of day included.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error", "");
                return;
            }

            Guid idCareerFunction = Conversions.GetGuid(ASPxComboBoxCareerFunction.Value, null);

            // Each click adds a fresh record per employee; existing assignments are neither read
            // nor changed here.
            foreach (Guid idEmployee in EmployeesDataAssignmentIdsSelected)
            {
                CrudService.Add(new EmployeeCareerFunctionDto()
                {
                    IdEmployee = idEmployee,
                    StartDate = ASPxDateEditStartDate.Date.Date,
                    EndDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date),
                    IdCareerFunction = idCareerFunction
                });
            }

            ShowAlertBox(Resx.ProfessionalCategorySuccess, "Success", "");
        }
    }
}
