/*
 * Lets a user apply a chosen schedule sequence to a monthly scale over a date range, writing one
 * schedule id per matching day into that scale's month plans. Choosing a sequence loads its
 * elements into a list kept through GetSessionValue/SetSessionValue, which the grid and the
 * start-number combo both bind to. On save, the dates from start to end are filtered by the ticked
 * weekdays and the holiday flag. Each kept day then takes the next element's schedule in number
 * order, wrapping to 1 after the last. That schedule is stored either in a newly created month
 * plan linked to the profile or in the existing one, where it is updated only when it differs.
 */
using DevExpress.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;

namespace time.track.portal
{
    public partial class ScheduleSequenceApply : BasePageExtended
    {
        /// <summary>
        /// Element list of the selected sequence, kept under the key "ScheduleSequenceApplyList" so
        /// that it outlives postbacks; the grid, the number combo and the save loop all read it.
        /// </summary>
        public List<SsElementWithScheduleDto> ScheduleSequenceApplyList
        {
            get { return GetSessionValue<List<SsElementWithScheduleDto>>("ScheduleSequenceApplyList"); }
            set { SetSessionValue("ScheduleSequenceApplyList", value); }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The page is refused unless the user may use this function and either the
            // installation is cloud or the licence has the scales module; both null-conditional
            // checks count a missing logic object as false.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalApplySequentialScales, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleScales == true)) return;

            LoadLanguageResources();
            // Only the first plain request resets the form. Postbacks and callbacks rebind the
            // grid from the stored list, so it keeps showing the selected sequence.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ApplySequentialScales");
                LoadData();
            }
            else
            {
                BindGridView();
            }
        }

        void BindGridView()
        {
            ASPxGridViewSequentialScales.DataSource = ScheduleSequenceApplyList;
            ASPxGridViewSequentialScales.DataBind();
        }

        void LoadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.Schedules, global::track.resources.Resources.Localization.Resx.ApplySequentialScales);
            SetActiveMenuItems("ParentSchedules", "ScheduleSequenceApply");
            ConfigureGridResources(ASPxGridViewSequentialScales);

            PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.ApplySequentialScales;
            LabelSeparatorScheduleSequence.Text = global::track.resources.Resources.Localization.Resx.SequentialPlanSelected;
            ASPxButtonClear.Text = global::track.resources.Resources.Localization.Resx.Clean;
            ButtonSave.Text = global::track.resources.Resources.Localization.Resx.Save;

            ASPxLabelStartDate.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabelEndDate.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabelScheduleSequence.Text = global::track.resources.Resources.Localization.Resx.SequentialPlan + ":";
            ASPxLabelScale.Text = global::track.resources.Resources.Localization.Resx.MonthlyScale + ":";
            ASPxLabelNumber.Text = global::track.resources.Resources.Localization.Resx.SequenceStartN + ":";
            ASPxCheckBoxSequence.Text = global::track.resources.Resources.Localization.Resx.CyclicSequence;
            ASPxLabelDaysToUse.Text = global::track.resources.Resources.Localization.Resx.DaysOfTheWeekWhereThePlanIsApplied + ":";
        }

        void LoadData()
        {
            // Clears every selection and empties the stored list, so LoadData also serves as the
            // reset behind the Clear button.
            ASPxComboBoxScale.SelectedItem = null;
            ASPxCheckBoxSequence.Checked = true;
            ASPxComboBoxScheduleSequence.SelectedItem = null;
            ASPxComboBoxNumber.SelectedItem = null;
            ScheduleSequenceApplyList = new List<SsElementWithScheduleDto>();

            ASPxComboBoxScale.DataSource = TimeTrackLogic.Logic.EmployeeDetails.ProfileEnabledList;
            ASPxComboBoxScale.DataBind();

            // The range defaults to today through 31 December of the current year.
            ASPxDateEditStartDate.Date = DateTime.Now;
            ASPxDateEditEndDate.Date = new DateTime(DateTime.Now.Year, 12, 31);

            ASPxListBox listBox = this.GetListBox();

            // The day list is nested inside the drop-down editor and may not be found; when it is,
            // every day including the holiday entry starts ticked, and the editor text is set to
            // match.
            if (listBox != null)
            {
                listBox.Items.Clear();
                listBox.DataSource = WeekDayDto.GetDataWithHoliday();
                listBox.DataBind();
                listBox.SelectAll();
                ASPxDropDownEditDaysToRepeat.Text = WeekDayDto.GetDataStringWithHoliday();
            }

            ASPxComboBoxScheduleSequence.DataSource = CrudService.GetAll<ScheduleSequenceDto>().ToList();
            ASPxComboBoxScheduleSequence.DataBind();

            BindGridView();
        }

        ASPxListBox GetListBox()
        {
            // FindControl gives null when no child has this id, and the cast lets null through, so
            // callers have to check the result.
            return (ASPxListBox)this.ASPxDropDownEditDaysToRepeat.FindControl("listBoxDaysToRepeat");
        }

        protected void ButtonSave_Click(object sender, EventArgs e)
        {
            // The start is cut to midnight so the first day is counted whatever time the picker
            // holds.
            DateTime beginDateTime = ASPxDateEditStartDate.Date.Date;
            DateTime finalDateTime = AppConstants.GetEndDay(ASPxDateEditEndDate.Date);

            if (beginDateTime > finalDateTime)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheBeginDateHasToBeHigherThanTheEndDate);
                return;
            }

            if (ASPxComboBoxScale.SelectedItem == null)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAMonthlyScale);
                return;
            }

            // Choosing the item equal to AppIdentifiers.idProfile is refused with the same message
            // as choosing nothing.
            Guid idProfile = Conversions.GetGuid(ASPxComboBoxScale.Value, null);
            if (idProfile == AppIdentifiers.idProfile)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAMonthlyScale);
                return;
            }

            // Selected day codes: 1 is Sunday through 7 Saturday, and 8 stands for holidays, as
            // the switch below maps them.
            var l = GetListBoxSelectedValues<int>(GetListBox());

            if (l.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneDayAWeekWhereThePlanWillBeApplied);
                return;
            }

            ArrayList days = new ArrayList();
            while (beginDateTime <= finalDateTime)
            {
                // Holidays are checked before the weekday, so a holiday is kept only when code 8
                // is ticked. For example, with only Monday (2) ticked, a Monday holiday is
                // skipped.
                if (TimeTrackLogic.Logic.IsHoliday(beginDateTime.Day, beginDateTime.Month, beginDateTime.Year))
                {
                    if (l.Contains(8))
                    {
                        days.Add(beginDateTime);
                    }
                    beginDateTime = beginDateTime.AddDays(1);
                    continue;
                }

                // Every branch moves the date on by one day, so the loop always ends once the date
                // passes finalDateTime.
                switch (beginDateTime.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        if (l.Contains(2))
                        {
                            days.Add(beginDateTime);
                            beginDateTime = beginDateTime.AddDays(1);
                        }
                        else beginDateTime = beginDateTime.AddDays(1);
                        break;
                    case DayOfWeek.Tuesday:
                        if (l.Contains(3))
                        {
                            days.Add(beginDateTime);
                            beginDateTime = beginDateTime.AddDays(1);
                        }
                        else beginDateTime = beginDateTime.AddDays(1);
                        break;

                    case DayOfWeek.Wednesday:
                        if (l.Contains(4))
                        {
                            days.Add(beginDateTime);
                            beginDateTime = beginDateTime.AddDays(1);
                        }
                        else beginDateTime = beginDateTime.AddDays(1);
                        break;

                    case DayOfWeek.Thursday:
                        if (l.Contains(5))
                        {
                            days.Add(beginDateTime);
                            beginDateTime = beginDateTime.AddDays(1);
                        }
                        else beginDateTime = beginDateTime.AddDays(1);
                        break;

                    case DayOfWeek.Friday:
                        if (l.Contains(6))
                        {
                            days.Add(beginDateTime);
                            beginDateTime = beginDateTime.AddDays(1);
                        }
                        else beginDateTime = beginDateTime.AddDays(1);
                        break;

                    case DayOfWeek.Saturday:
                        if (l.Contains(7))
                        {
                            days.Add(beginDateTime);
                            beginDateTime = beginDateTime.AddDays(1);
                        }
                        else beginDateTime = beginDateTime.AddDays(1);
                        break;

                    case DayOfWeek.Sunday:
                        if (l.Contains(1))
                        {
                            days.Add(beginDateTime);
                            beginDateTime = beginDateTime.AddDays(1);
                        }
                        else beginDateTime = beginDateTime.AddDays(1);
                        break;
                }
            }

            if (days.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ImpossibleToApplySequenceTheNumberOfAccordingDayOptionsIs0);
                return;
            }

            // Start position in the sequence; with no number chosen it is 0.
            var scheduleSequenceNumber = Conversions.GetInt(ASPxComboBoxNumber.Value, 0);

            // For a non-cyclic run, the elements left from the start position must cover every
            // collected day. For example, with 10 elements, a start of 4 and 8 days, only 7
            // elements remain, so the run is rejected.
            if (!ASPxCheckBoxSequence.Checked && ScheduleSequenceApplyList.Count - scheduleSequenceNumber + 1 < days.Count)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheNumberOfDaysToImplementTheSequenceIsLessThanTheNumberOfDaysAvailableInTheSequencePleaseSelectTheOptionCyclicSequence);
                return;
            }

            // Counts the writes reported at the end: one for each month plan created and one for
            // each changed day in an existing plan.
            var number = 0;

            // The profile's month links are loaded once and then searched in memory for each day,
            // instead of querying per day.
            List<ProfileMonthScheduleDto> pmsList = TimeTrackLogic.Logic.CrudService.GetByFilter<ProfileMonthScheduleDto>(CrudFilter.Equal("IdProfile", idProfile)).ToList();

            foreach (DateTime day in days)
            {
                // The element whose Number equals the current position supplies the schedule; when
                // none matches, the day gets AppIdentifiers.idSchedules.
                Guid idSchedule = ScheduleSequenceApplyList.FirstOrDefault(x => x.Number == scheduleSequenceNumber)?.IdSchedule ?? AppIdentifiers.idSchedules;

                // Positions advance per day and go back to 1 after the last element. For example,
                // with 3 elements, start 2 and 4 days, the positions used are 2, 3, 1, 2.
                scheduleSequenceNumber++;
                if (scheduleSequenceNumber > ScheduleSequenceApplyList.Count) scheduleSequenceNumber = 1;

                ProfileMonthScheduleDto profileMonthSchedule = pmsList.FirstOrDefault(x => x.Year == day.Year && x.Month == day.Month);

                if (profileMonthSchedule == null)
                {
                    MonthScheduleDto monthScheduleDto = new MonthScheduleDto
                    {
                        Month = day.Month,
                        Year = day.Year
                    };

                    // Each day of the month maps by reflection to a property named Day plus the
                    // day number, such as Day17; if no writable property has that name, the new
                    // plan is saved without that day set.
                    int namePropertyI = day.Day;
                    PropertyInfo namePropI = typeof(MonthScheduleDto).GetProperty(string.Format("Day{0}", namePropertyI));
                    if (namePropI != null && namePropI.CanWrite)
                    {
                        namePropI.SetValue(monthScheduleDto, idSchedule);
                    }

                    // The month plan is added first because the link below copies its
                    // IdMonthSchedules.
                    TimeTrackLogic.Logic.CrudService.Add(monthScheduleDto);

                    ProfileMonthScheduleDto profileMonthScheduleDto = new ProfileMonthScheduleDto
                    {
                        IdProfile = idProfile,
                        Month = day.Month,
                        Year = day.Year,
                        IdMonthSchedules = monthScheduleDto.IdMonthSchedules
                    };

                    TimeTrackLogic.Logic.CrudService.Add(profileMonthScheduleDto);
                    // Caches the new link so that later days of the same month find it in the lookup
                    // above. Without this, a second month plan would be created for each day.
                    pmsList.Add(profileMonthScheduleDto);

                    number++;
                }
                else
                {
                    // Days after the first in a newly created month also come here, because the
                    // new link is already cached; the plan is fetched again for each day.
                    MonthScheduleDto monthScheduleDto = TimeTrackLogic.Logic.CrudService.Get<MonthScheduleDto>(profileMonthSchedule.IdMonthSchedules);

                    if (monthScheduleDto != null)
                    {
                        var number2 = day.Day;
                        PropertyInfo nameProp = typeof(MonthScheduleDto).GetProperty(string.Format("Day{0}", number2));
                        if (nameProp != null && nameProp.CanWrite)
                        {
                            var valueDb = nameProp.GetValue(monthScheduleDto);
                            // The plan is written only when the stored value is missing or
                            // differs, so reapplying the same sequence adds nothing to the count.
                            if (valueDb == null || !valueDb.Equals(idSchedule))
                            {
                                nameProp.SetValue(monthScheduleDto, idSchedule);
                                TimeTrackLogic.Logic.CrudService.Update(monthScheduleDto);
                                number++;
                            }
                        }
                    }
                }
            }

            // The message joins the localized text with the count; "Success" is passed as the
            // second ShowAlertBox argument.
            this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.WereUpdated + " " + number.ToString() + " " + global::track.resources.Resources.Localization.Resx.MonthlyDaysScaleSet, "Success");
        }

        protected void ASPxButtonClear_Click(object sender, EventArgs e)
        {
            // Clearing reloads the defaults and drops the loaded sequence, so a sequence has to be
            // picked again before saving.
            LoadData();
        }

        protected void ASPxComboBoxScheduleSequence_SelectedIndexChanged(object sender, EventArgs e)
        {
            Guid idScheduleSequence = Conversions.GetGuid(ASPxComboBoxScheduleSequence.Value, null);

            // An empty or unparsable selection leaves the current list, combo and grid as they
            // are.
            if (idScheduleSequence != Guid.Empty)
            {
                ScheduleSequenceApplyList = TimeTrackLogic.Logic.ScheduleSequenceRepository.GetSsElementWithScheduleDtoByScheduleSequence(idScheduleSequence);

                // The number combo binds to the same element list, so its values are the element
                // numbers the save loop looks up.
                ASPxComboBoxNumber.DataSource = ScheduleSequenceApplyList;
                ASPxComboBoxNumber.DataBind();

                // The first element is preselected as the start position.
                ASPxComboBoxNumber.SelectedIndex = 0;

                BindGridView();
            }
        }
    }
}
