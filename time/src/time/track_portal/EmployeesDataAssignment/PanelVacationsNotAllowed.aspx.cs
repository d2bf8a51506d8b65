/*
 * Records a period in which each employee selected on the data-assignment page may not take
 * vacation. After the access check, the first request defaults both dates to now. ButtonSave_Click
 * widens the range to whole days and rejects a start after the end. It then adds one
 * EmployeeNotAllowVacationDto per selected employee through CrudService and shows a single success
 * alert at the end.
 */
using System;
using time.track.framework;
using track.domain.Constants;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacationsNotAllowed : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "HolidaysNotAllowed");

                ASPxDateEditStartDate.Date = DateTime.Now;
                ASPxDateEditEndDate.Date = DateTime.Now;
            }
        }

        private void loadLanguageResources()
        {
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // garantir formato da data
            var startDate = ASPxDateEditStartDate.Date.Date;
            // The start at midnight and the end from GetEndDay mean that the same start and end
            // day give a one-day block.
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            if (startDate > endDate)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error");
                return;
            }

            foreach (Guid idEmployer in EmployeesDataAssignmentIdsSelected)
            {
                EmployeeNotAllowVacationDto? dto = new EmployeeNotAllowVacationDto()
                {
                    IdEmployees = idEmployer,
                    StartDate = startDate,
                    EndDate = endDate,
                };
                // No lookup or per-employee check happens before the add, so every selected id
                // gets a record.
                TimeTrackLogic.Logic.CrudService.Add(dto);
            }

            ShowAlertBox(Resx.SuccessfullyAdded, "Success");
        }
    }
}
