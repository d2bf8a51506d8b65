/*
 * Assigns a work city to the selected employees for a date range, reshaping their existing periods
 * so that none overlaps the new one. Page_Load binds the city list and preselects
 * AppIdentifiers.idCity as a placeholder. It defaults the range to start today and end on a fixed
 * far date. ButtonSave_Click checks the city, the range and the employee list, then loads all
 * existing work-city periods in one query grouped by employee. For each overlapping period it
 * trims, splits, shifts or deletes that period, and then adds the new one. PeriodsOverlap is the
 * whole-day, inclusive test that decides which periods are touched.
 */
using track.domain;
using track.domain.Helpers;
using track.resources.Resources.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelWorkCity : BasePageExtended
    {
        /// <summary>
        /// End date put in the end-date field on first load.
        /// </summary>
        private static readonly DateTime WorkCityDefaultEndDate = new DateTime(2050, 12, 31);

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess()) return;
            loadLanguageResources();
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "CityOfWork");

                ASPxComboBoxWorkCity.DataSource = AuxiliarTables.Cities;
                ASPxComboBoxWorkCity.DataBind();
                // Preselects the placeholder city, which the save handler treats as no choice.
                ASPxComboBoxWorkCity.Value = AppIdentifiers.idCity;

                ASPxDateEditStartDate.Date = DateTime.Today;
                ASPxDateEditEndDate.Date = WorkCityDefaultEndDate;
            }
        }

        #endregion Events

        #region Aux methods

        private void loadLanguageResources()
        {
            ASPxLabelWorkCity.Text = Resx.CityOfWork + ":";
            ASPxLabelStartDate.Text = Resx.StartDate + ":";
            ASPxLabelEndDate.Text = Resx.EndDate + ":";

            ButtonSave.Text = Resx.Confirm;
        }

        #endregion Aux methods

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            Guid workCityDefaultId = AppIdentifiers.idCity;
            Guid workCityId = Conversions.GetGuid(ASPxComboBoxWorkCity.Value, workCityDefaultId);
            // Rejects both an empty ID and the preselected placeholder, so the user must pick a
            // different city.
            if (workCityId == Guid.Empty || workCityId == workCityDefaultId)
            {
                this.ShowAlertBox(string.Format(Resx.RequiredField, Resx.CityOfWork), "Warning");
                return;
            }

            // Only the date part is kept, so all comparisons below are in whole days.
            DateTime assignmentStartDate = ASPxDateEditStartDate.Date.Date;
            DateTime assignmentEndDate = ASPxDateEditEndDate.Date.Date;
            if (assignmentStartDate > assignmentEndDate)
            {
                this.ShowAlertBox(Resx.StartingDateMustBePriorToEndDate, "Error");
                return;
            }

            // Empty IDs and duplicates are dropped, so each employee is handled once and gets a
            // single new period.
            List<Guid> employeeIds = EmployeesDataAssignmentIdsSelected
                .Where(x => x != Guid.Empty)
                .Distinct()
                .ToList();
            
            if (employeeIds.Count == 0)
            {
                this.ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // Employees with no stored periods are absent from the dictionary and go straight to
            // the add below.
            Dictionary<Guid, List<global::track.domain.Entities.EmployeeWorkCityDto>> workCities = TimeTrackLogic.Logic.EmployeeRepository
                .GetEmployeeWorkCityListDto(employeeIds)
                .GroupBy(x => x.IdEmployees)
                .ToDictionary(g => g.Key, g => g.ToList());

            // Earlier periods that are cut end on the day before the new start: a start of 10
            // March gives 9 March.
            DateTime defaultPeriodEndDate = assignmentStartDate.AddDays(-1);

            foreach (Guid idEmployee in employeeIds)
            {
                if (workCities.TryGetValue(idEmployee, out List<global::track.domain.Entities.EmployeeWorkCityDto> employeeWorkCities))
                {
                    foreach (global::track.domain.Entities.EmployeeWorkCityDto currentAssignment in employeeWorkCities)
                    {
                        // Periods outside the new range are left as they are.
                        if (!PeriodsOverlap(currentAssignment.StartDate.Date, currentAssignment.EndDate.Date, assignmentStartDate, assignmentEndDate))
                            continue;

                        // A period that starts on or after the new start date would be empty or
                        // negative once cut, so it is deleted, or moved to start after the new end
                        // if it runs past it.
                        if (defaultPeriodEndDate < currentAssignment.StartDate.Date)
                        {
                            // With a new range of 10–20 March, an existing 15–31 March period is
                            // moved to start on 21 March, and one of 12–18 March is deleted.
                            if (currentAssignment.EndDate.Date > assignmentEndDate)
                            {
                                currentAssignment.StartDate = assignmentEndDate.AddDays(1);
                                currentAssignment.UpdatedAt = DateTime.Now;
                                CrudService.Update(currentAssignment);
                            }
                            else
                                CrudService.Delete<global::track.domain.Entities.EmployeeWorkCityDto>(currentAssignment.Id);
                        }
                        else
                        {
                            // Cutting an overlapping period keeps its tail past the new end date
                            // as a separate period after the new one.
                            if (currentAssignment.EndDate.Date > assignmentEndDate)
                                CrudService.Add(new global::track.domain.Entities.EmployeeWorkCityDto
                                {
                                    // With an existing 1–31 March period and a new 10–20 March
                                    // one, this adds 21–31 March with the old city, and the lines
                                    // below cut the original to 1–9 March.
                                    Id = Guid.NewGuid(),
                                    IdEmployees = idEmployee,
                                    IdCity = currentAssignment.IdCity,
                                    StartDate = assignmentEndDate.AddDays(1),
                                    EndDate = currentAssignment.EndDate,
                                    CreatedAt = DateTime.Now
                                });
                            // Updating the period in place is fine during the loop, because the
                            // loop changes the period's fields and not the list.
                            currentAssignment.EndDate = defaultPeriodEndDate;
                            currentAssignment.UpdatedAt = DateTime.Now;
                            CrudService.Update(currentAssignment);
                        }
                    }
                }

                // The new period is added for every employee, whether or not they had earlier
                // periods.
                CrudService.Add(new global::track.domain.Entities.EmployeeWorkCityDto
                {
                    Id = Guid.NewGuid(),
                    IdEmployees = idEmployee,
                    IdCity = workCityId,
                    StartDate = assignmentStartDate,
                    EndDate = assignmentEndDate,
                    CreatedAt = DateTime.Now
                });
            }

            this.ShowAlertBox(Resx.ChangedWithASuccess, "Success");
        }

        /// <summary>
        /// Both ends count as inside, so periods sharing one day overlap: 1–10 and 10–20 March
        /// overlap, but 1–9 and 10–20 March do not.
        /// </summary>
        private static bool PeriodsOverlap(DateTime startA, DateTime endA, DateTime startB, DateTime endB)
        {
            return startA <= endB && startB <= endA;
        }
    }
}
