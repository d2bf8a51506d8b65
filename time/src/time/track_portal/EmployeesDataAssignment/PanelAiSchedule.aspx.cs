/*
 * Sets automatic-scheduling constraints for the employees selected on the data-assignment page.
 * Page_Load checks access and, on the first request only, fills the date range and the two list
 * boxes. ButtonSave_Click reads those controls and, for each selected employee, stores one
 * parameter record. It also stores one allowed-schedule record per chosen schedule, and every
 * record shares the same date range.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using time.track.framework;
using track.application.Dtos.Helpers;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources.Resources.Localization;

namespace time.track_portal.EmployeesDataAssignment
{
    public partial class PanelAiSchedule : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess())
                return;

            loadLanguageResources();

            // Defaults and list data are set only on the first GET, so postbacks keep what the
            // user picked.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("DataAtribs", "AutomaticScales");

                ASPxDateEditStartDate.Date = DateTime.Now.Date;
                // The default end lies fifty years ahead and passes through GetEndDay, so the
                // range stays effectively open-ended unless the user narrows it.
                ASPxDateEditEndDate.Date = AppConstants.GetEndDay(DateTime.Now.AddYears( 50 ));

                {
                    ASPxListBoxDaysOfWeek.DataSource = WeekDayDto.GetDataWithHoliday();
                    ASPxListBoxDaysOfWeek.DataBind();

                    ASPxListBoxSchedule.DataSource = EmployeeDetails.ScheduleEnabledList;
                    ASPxListBoxSchedule.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            ButtonSave.Text = Resx.Confirm;
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // Equal dates pass; only a start after the end is rejected, and this happens before
            // anything is saved.
            if (ASPxDateEditStartDate.Date > ASPxDateEditEndDate.Date)
            {
                ShowAlertBox(Resx.TheStartDateIsGreaterThanTheEndDate, "w");
                return;
            }

            // The schedules are read once outside the loop, so every employee gets the same set;
            // an empty selection writes no allowed-schedule records.
            List<Guid> schedules = GetListBoxSelectedValues<Guid>(ASPxListBoxSchedule);

            foreach (Guid idEmployer in EmployeesDataAssignmentIdsSelected)
            {
                // Allowed days are the selected day values joined with ';'; an empty spin editor
                // becomes 0 through the default passed to Conversions.GetInt.
                AiEmployeeParameterDto? employerParameter = new AiEmployeeParameterDto()
                {
                    IdEmployee = idEmployer,
                    AllowedDays = GetListBoxSelectedValues(ASPxListBoxDaysOfWeek, ";"),
                    StartDate = ASPxDateEditStartDate.Date,
                    EndDate = ASPxDateEditEndDate.Date,
                    MinConsecutiveWorkDays = Conversions.GetInt(ASPxSpinEditMinConsecutiveWorkDays.Value, 0),
                    MaxConsecutiveWorkDays = Conversions.GetInt(ASPxSpinEditMaxConsecutiveWorkDays.Value, 0),
                    MaxConsecutiveOffDays = Conversions.GetInt(ASPxSpinEditMaxConsecutiveOffDays.Value, 0),
                };
                TimeTrackLogic.Logic.CrudService.Add(employerParameter);

                // There is one record per employee and schedule pair: 3 employees and 2 schedules
                // give 3 parameter records and 6 allowed-schedule records.
                foreach (Guid idSchedule in schedules)
                {
                    AiEmployeeAllowedScheduleDto? employerAllowedSchedule = new AiEmployeeAllowedScheduleDto()
                    {
                        IdEmployee = idEmployer,
                        IdSchedule = idSchedule,
                        StartDate = ASPxDateEditStartDate.Date,
                        EndDate = ASPxDateEditEndDate.Date,
                    };
                    TimeTrackLogic.Logic.CrudService.Add(employerAllowedSchedule);

                }

            }

            // The success alert is shown once after the loops, even when no employee was selected.
            ShowAlertBox(Resx.AddedSuccessfullyF, "Success");
        }
    }
}
