/*
 * Books vacation days over one date range for each employee selected on the data-assignment page.
 * Page_Load checks access and, on the first request, defaults both dates to now. ButtonSave_Click
 * turns the range into whole days and validates it. It then passes each known employee to
 * Core.CheckVacationsToAddOrEdit and reports success or the returned error for each employee.
 */
using System;
using System.Linq;
using time.track.framework;
using track.application.Dtos.Helpers;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelVacationsCreate : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "VacationsBooking");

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
            // The start is cut to midnight and the end is stretched with GetEndDay, so picking the
            // same day twice still gives a one-day range that passes the check below.
            var endDate = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            if (startDate > endDate)
            {
                ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error");
                return;
            }

            foreach (Guid idEmployer in EmployeesDataAssignmentIdsSelected)
            {
                // Ids with no matching employee in AuxiliarTables.Employees are skipped without
                // any message.
                EmployeeDto? employerObj = TimeTrackLogic.Logic.AuxiliarTables.Employees.FirstOrDefault(Employees => Employees.IdEmployees == idEmployer);
                if (employerObj  != null)
                {
                    var result = Core.CheckVacationsToAddOrEdit(null, idEmployer, startDate, endDate, AppIdentifiers.idVacationsDay, string.Empty, TimeTrackLogic.PortalUrl);
                    // A null result counts as success; only a returned result with Success false
                    // shows its error message.
                    if(result != null && !result.Success)
                    {
                        ShowAlertBox(result.ErrorMessage, "e");
                    }
                    else
                    {
                        // The alert is raised inside the loop, so selecting several employees
                        // issues several messages in turn.
                        ShowAlertBox(Resx.TheVacationsOfTheEmployeeWithTheNumber + " " + employerObj.Number.ToString() + " - "
                            + employerObj.Name + " " + Resx.ThereWhereAddedF, "Info");
                    }
                }
            }
        }
    }
}
