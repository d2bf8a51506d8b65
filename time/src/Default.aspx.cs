/*
 * Runs an ASP.NET page built on DevExpress controls, where a user picks a profile, year and month
 * and assigns a schedule to each day of that month, or to a two-week pattern repeated over whole
 * years. On every request Page_Load rebuilds the lists that map a 6-row by 7-column grid of
 * schedule combo boxes and day-number labels, Monday first. showMonth either shows only two rows
 * for the annual pattern, or lets monthChanged load the stored MonthScheduleDto, found through
 * ProfileMonthScheduleDto link rows, and lay out the month. The apply and copy handlers fill grid
 * cells, and the save handler writes one 31-day record in month mode or spreads the pattern over
 * months through saveYearMonthsSchedule. Fields such as month, year and the control lists last one
 * request only, so each handler reloads them from the combo boxes before use.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DevExpress.Web;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using track.application.Logic;
using track.domain;
using track.application.Models;

public partial class Schedules_Default : BasePageExtended
{
    /// <summary>
    /// Seven column lists in Monday-to-Sunday order, each holding that weekday's six combo boxes
    /// from the top row down, so a cell is read as [column - 1][row - 1]. The order matters:
    /// displayTheDaysOfTheMonth maps startDay 1 to the first list (Monday), and the annual save
    /// takes column position 1 as Monday and 7 as Sunday.
    /// </summary>
    ArrayList schedulesDays = new ArrayList();

    /// <summary>
    /// Six week-number labels, one per grid row, top row first; displayTheDaysOfTheMonth writes
    /// consecutive week numbers into them, while showMonth relabels the first two as 1 and 2 in
    /// annual mode and hides the rest.
    /// </summary>
    ArrayList weekNumbers;

    /// <summary>
    /// Monday column, top row first. It is filled in Page_Load on every request because the page
    /// instance, and with it each of these lists, lasts a single request. The 6 is only the initial
    /// capacity.
    /// </summary>
    ArrayList mondays = new ArrayList(6);
    ArrayList tuesdays = new ArrayList(6);
    ArrayList wednesdays = new ArrayList(6);
    ArrayList thursdays = new ArrayList(6);
    ArrayList fridays = new ArrayList(6);
    ArrayList saturdays = new ArrayList(6);
    ArrayList sundays = new ArrayList(6);
    /// <summary>
    /// Combo boxes of the days being edited, in order. After a month layout, or after the save
    /// handler's rebuild, entry i stands for day i + 1; in annual mode showMonth stores the first
    /// two cells of each column, column by column.
    /// </summary>
    ArrayList monthDays;

    /// <summary>
    /// Labels above the Monday combo boxes, top row first, showing each cell's day of month or
    /// empty text; the apply handler parses these texts to learn which date a cell stands for, so
    /// they must stay in step with the cells.
    /// </summary>
    ArrayList mondaysDays;
    ArrayList tuesdaysDays;
    ArrayList wednesdaysDays;
    ArrayList thursdaysDays;
    ArrayList fridaysDays;
    ArrayList saturdaysDays;
    ArrayList sundaysDays;

    /// <summary>
    /// The seven label lists in the same Monday-first order as schedulesDays, so days[c][r] is the
    /// label above schedulesDays[c][r].
    /// </summary>
    ArrayList days;

    /// <summary>
    /// Receives the very same seven list objects as schedulesDays, so both collections point at the
    /// same combo boxes; a visibility change made through one is seen through the other.
    /// </summary>
    ArrayList schedulesDaysHandles;
    /// <summary>
    /// Week-number labels gathered while the grid is laid out: in month mode one entry is added per
    /// placed day, so a row's label repeats; in annual mode one entry per visible row.
    /// </summary>
    ArrayList monthDaysHandles;

    /// <summary>
    /// ProfileMonthScheduleDto link rows for the selected profile, month and year from the latest
    /// query; each row names the MonthScheduleDto that holds that month's 31 day values.
    /// </summary>
    List<ProfileMonthScheduleDto> profilePmsList = new List<ProfileMonthScheduleDto>();
    /// <summary>
    /// MonthScheduleDto records keyed by their id, rebuilt with every query of profilePmsList so
    /// that a record named by several link rows is fetched only once per query.
    /// </summary>
    Dictionary<Guid, MonthScheduleDto> monthScheduleCache = new Dictionary<Guid, MonthScheduleDto>();

    protected string textMoviments = "Escalas Mensais";

    /// <summary>
    /// Selected month (1 to 12) and year; each handler reads them again from the combo boxes before
    /// use, since these fields start at 0 on every request.
    /// </summary>
    int month;
    int year;

    /// <summary>
    /// Week number of the grid's first row. It is set by displayTheDaysOfTheMonth and, in month
    /// mode, by the apply handler, and read only through firstMonthWeekOdd. Otherwise it stays 0,
    /// which counts as even.
    /// </summary>
    int startWeekYear;

    /// <summary>
    /// Checks access, reads the profile id to preselect from the query string, then rebuilds the
    /// grid's control lists. Lookup lists and combo box items are filled only on the first GET,
    /// while the control lists are rebuilt on every request because the event handlers that run
    /// later in the same request index into them by row and column.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Returns at once when the user lacks the build-scales function; none of the lists
            // below are built on that request.
            if (!ValidateUserAccess((Guid?)AppIdentifiers.idFunctionstimetrackPortalBuildScales)) return;

            try
            {
                // The idMonthScale query value is taken as the profile id to preselect; when the
                // parameter is absent selectedProfile keeps the value it already holds.
                if (Request.QueryString["idMonthScale"] != null)
                    selectedProfile = Request.QueryString["idMonthScale"].ToString();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Error getting idEmployee to add data to form: ", ex);
                // On a failure while reading the query string, -1 marks that no profile is
                // preselected, which the check at the end of Page_Load honours.
                selectedProfile = "-1";
            }

            // Runs on every request, so labels get their resource texts on postbacks and callbacks
            // as well as on the first GET.
            loadLanguageResources();

            // Fresh lists each request; showMonth and displayTheDaysOfTheMonth clear and refill
            // them when the grid is laid out, and the save handler refills monthDays itself.
            monthDays = new ArrayList();
            monthDaysHandles = new ArrayList();
            days = new ArrayList();
            schedulesDaysHandles = new ArrayList();

            // Clearing and rebinding these combo boxes on a postback would wipe the user's current
            // choices, so this setup runs only on the first GET.
            if (!IsCallback && !IsPostBack)
            {
                // Writes one view audit entry per first visit, not one per postback.
                AddViewPageAudit("AddWorkPlan", "");

                // ComboBox month
                comboBoxEditMonth.Items.Clear();
                comboBoxEditMonth.Items.AddRange(Parameters.Months);
                // SelectedIndex is zero-based while months run 1 to 12, hence Month - 1; the
                // twelfth month becomes index 11. Handlers later turn it back with SelectedIndex +
                // 1.
                comboBoxEditMonth.SelectedIndex = DateTime.UtcNow.Month - 1;

                // ComboBox year
                ASPxComboBoxYear.DataSource = track.domain.Entities.YearDto.GetData(2010, 2050);
                // Year choices span 2010 to 2050 and the current year is preselected; handlers
                // read ASPxComboBoxYear.Value and convert it with the current year as fallback.
                ASPxComboBoxYear.DataBind();
                ASPxComboBoxYear.Value = DateTime.Now.Year;

                // Combobox edit profiles
                loadProfiles();

                // Combobox week edit shifts
                ASPxComboBoxEditScheduleMain.Items.Clear();
                // Source combo box for the apply handler. It is bound to the same
                // ScheduleEnabledList as every grid combo box, which is why ButtonAplicar_Click
                // can copy its SelectedIndex straight into a grid cell and get the same schedule.
                ASPxComboBoxEditScheduleMain.DataSource = EmployeeDetails.ScheduleEnabledList;
                ASPxComboBoxEditScheduleMain.DataBind();

                // ComboBox tipo de operação
                ASPxComboBoxTipoOperacao.Items.Clear();
                // The position of each entry in Parameters.SchedulesOperations is the operation
                // number ButtonAplicar_Click switches on (0 to 11), so reordering that list
                // changes what each entry does.
                ASPxComboBoxTipoOperacao.Items.AddRange(Parameters.SchedulesOperations);
            }

            // Row order matches the grid: index 0 is the label of the first week row.
            weekNumbers = new ArrayList
            {
                ASPxLabelWeek1, ASPxLabelWeek2, ASPxLabelWeek3, ASPxLabelWeek4, ASPxLabelWeek5, ASPxLabelWeek6
            };

            // All days

            // Mondays
            mondays.Add(ASPxComboBoxMonday1);
            mondays.Add(ASPxComboBoxMonday2);
            mondays.Add(ASPxComboBoxMonday3);
            mondays.Add(ASPxComboBoxMonday4);
            mondays.Add(ASPxComboBoxMonday5);
            mondays.Add(ASPxComboBoxMonday6);

            // Each Monday cell is bound to the same schedule list as the source combo box, so item
            // indexes line up across all cells; the other columns below are bound the same way.
            if (!IsPostBack && !IsCallback)
                foreach (ASPxComboBox mon in mondays)
                {
                    mon.Items.Clear();
                    mon.DataSource = EmployeeDetails.ScheduleEnabledList;
                    mon.DataBind();
                }

            // Added to both collections as column position 0; the grid layout, the apply handler
            // and the annual save all rely on Monday being first.
            schedulesDays.Add(mondays);
            schedulesDaysHandles.Add(mondays);

            // Tuesdays
            tuesdays.Add(ASPxComboBoxTuesday1);
            tuesdays.Add(ASPxComboBoxTuesday2);
            tuesdays.Add(ASPxComboBoxTuesday3);
            tuesdays.Add(ASPxComboBoxTuesday4);
            tuesdays.Add(ASPxComboBoxTuesday5);
            tuesdays.Add(ASPxComboBoxTuesday6);

            if (!IsPostBack && !IsCallback)
                foreach (ASPxComboBox tue in tuesdays)
                {
                    tue.Items.Clear();
                    tue.DataSource = EmployeeDetails.ScheduleEnabledList;
                    tue.DataBind();
                }

            // Column position 1, Tuesday.
            schedulesDays.Add(tuesdays);
            schedulesDaysHandles.Add(tuesdays);

            // Wednesdays
            wednesdays.Add(ASPxComboBoxWednesday1);
            wednesdays.Add(ASPxComboBoxWednesday2);
            wednesdays.Add(ASPxComboBoxWednesday3);
            wednesdays.Add(ASPxComboBoxWednesday4);
            wednesdays.Add(ASPxComboBoxWednesday5);
            wednesdays.Add(ASPxComboBoxWednesday6);

            if (!IsPostBack && !IsCallback)
                foreach (ASPxComboBox wed in wednesdays)
                {
                    wed.Items.Clear();
                    wed.DataSource = EmployeeDetails.ScheduleEnabledList;
                    wed.DataBind();
                }

            // Column position 2, Wednesday.
            schedulesDays.Add(wednesdays);
            schedulesDaysHandles.Add(wednesdays);

            // Thursdays
            thursdays.Add(ASPxComboBoxThursday1);
            thursdays.Add(ASPxComboBoxThursday2);
            thursdays.Add(ASPxComboBoxThursday3);
            thursdays.Add(ASPxComboBoxThursday4);
            thursdays.Add(ASPxComboBoxThursday5);
            thursdays.Add(ASPxComboBoxThursday6);

            if (!IsPostBack && !IsCallback)
                foreach (ASPxComboBox thu in thursdays)
                {
                    thu.Items.Clear();
                    thu.DataSource = EmployeeDetails.ScheduleEnabledList;
                    thu.DataBind();
                }

            // Column position 3, Thursday.
            schedulesDays.Add(thursdays);
            schedulesDaysHandles.Add(thursdays);

            // Fridays
            fridays.Add(ASPxComboBoxFriday1);
            fridays.Add(ASPxComboBoxFriday2);
            fridays.Add(ASPxComboBoxFriday3);
            fridays.Add(ASPxComboBoxFriday4);
            fridays.Add(ASPxComboBoxFriday5);
            fridays.Add(ASPxComboBoxFriday6);

            if (!IsPostBack && !IsCallback)
                foreach (ASPxComboBox fri in fridays)
                {
                    fri.Items.Clear();
                    fri.DataSource = EmployeeDetails.ScheduleEnabledList;
                    fri.DataBind();
                }

            // Column position 4, Friday.
            schedulesDays.Add(fridays);
            schedulesDaysHandles.Add(fridays);

            // Saturdays
            saturdays.Add(ASPxComboBoxSaturday1);
            saturdays.Add(ASPxComboBoxSaturday2);
            saturdays.Add(ASPxComboBoxSaturday3);
            saturdays.Add(ASPxComboBoxSaturday4);
            saturdays.Add(ASPxComboBoxSaturday5);
            saturdays.Add(ASPxComboBoxSaturday6);

            if (!IsPostBack && !IsCallback)
                foreach (ASPxComboBox sat in saturdays)
                {
                    sat.Items.Clear();
                    sat.DataSource = EmployeeDetails.ScheduleEnabledList;
                    sat.DataBind();
                }
            // Column position 5, Saturday.
            schedulesDays.Add(saturdays);
            schedulesDaysHandles.Add(saturdays);

            // Sundays
            sundays.Add(ASPxComboBoxSunday1);
            sundays.Add(ASPxComboBoxSunday2);
            sundays.Add(ASPxComboBoxSunday3);
            sundays.Add(ASPxComboBoxSunday4);
            sundays.Add(ASPxComboBoxSunday5);
            sundays.Add(ASPxComboBoxSunday6);

            if (!IsPostBack && !IsCallback)
                foreach (ASPxComboBox sun in sundays)
                {
                    sun.Items.Clear();
                    sun.DataSource = EmployeeDetails.ScheduleEnabledList;
                    sun.DataBind();
                }

            // Sunday is the last column, position 6, matching startDay 7 in monthChanged and
            // dayOfWeek 7 in the annual save.
            schedulesDays.Add(sundays);
            schedulesDaysHandles.Add(sundays);

            // MonthDays

            // Mondays
            mondaysDays = new ArrayList
            {
                ASPxLabelMonday1, ASPxLabelMonday2, ASPxLabelMonday3, ASPxLabelMonday4, ASPxLabelMonday5, ASPxLabelMonday6
            };
            // days gets its label lists in the same Monday-first order as schedulesDays, so a
            // label and its combo box share column and row indexes.
            days.Add(mondaysDays);

            // Tuesdays
            tuesdaysDays = new ArrayList
            {
                ASPxLabelTuesday1, ASPxLabelTuesday2, ASPxLabelTuesday3, ASPxLabelTuesday4, ASPxLabelTuesday5, ASPxLabelTuesday6
            };
            days.Add(tuesdaysDays);

            // Wednesdays
            wednesdaysDays = new ArrayList
            {
                ASPxLabelWednesday1, ASPxLabelWednesday2, ASPxLabelWednesday3, ASPxLabelWednesday4, ASPxLabelWednesday5, ASPxLabelWednesday6
            };
            days.Add(wednesdaysDays);

            // Thursdays
            thursdaysDays = new ArrayList
            {
                ASPxLabelThursday1, ASPxLabelThursday2, ASPxLabelThursday3, ASPxLabelThursday4, ASPxLabelThursday5, ASPxLabelThursday6
            };
            days.Add(thursdaysDays);

            // Fridays
            fridaysDays = new ArrayList
            {
                ASPxLabelFriday1, ASPxLabelFriday2, ASPxLabelFriday3, ASPxLabelFriday4, ASPxLabelFriday5, ASPxLabelFriday6
            };
            days.Add(fridaysDays);

            // Saturday
            saturdaysDays = new ArrayList
            {
                ASPxLabelSaturday1, ASPxLabelSaturday2, ASPxLabelSaturday3, ASPxLabelSaturday4, ASPxLabelSaturday5, ASPxLabelSaturday6
            };
            days.Add(saturdaysDays);

            // Sunday
            sundaysDays = new ArrayList
            {
                ASPxLabelSunday1, ASPxLabelSunday2, ASPxLabelSunday3, ASPxLabelSunday4, ASPxLabelSunday5, ASPxLabelSunday6
            };
            days.Add(sundaysDays);

            // Select profile
            if (!IsPostBack && !IsCallback)
                if (selectedProfile != "-1" && selectedProfile != null)
                {
                    // Only on the first GET and only when the query string gave a profile id:
                    // select that profile and lay out the grid at once, so the page opens on it.
                    ASPxComboBoxEditProfile.SelectedItem = ASPxComboBoxEditProfile.Items.FindByValue(selectedProfile);
                    showMonth();
                }
        }
        catch (Exception ex)
        {
            // Any failure while building the page is logged, and the error alert receives
            // EmployeeDetails.HomeUrl as its third argument where other calls pass an empty
            // string.
            AppLog.Log.Error("", ex);
            ShowAlertBox(Resx.Error, "Error", EmployeeDetails.HomeUrl);
        }
    }

    /// <summary>
    /// Writes localized texts from Resx into the breadcrumb, menu state, page header, field labels,
    /// buttons and checkboxes; it only sets texts and the active menu items and reads or changes no
    /// schedule data.
    /// </summary>
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText(Resx.Schedules, Resx.MonthlyScales);
        SetActiveMenuItems("ParentSchedules", "MonthlyScales");

        PageHeaderLabel.Text = Resx.MonthlyScales;
        ASPxLabelNum.Text = Resx.MonthlyScale + ":";
        ASPxLabelYear.Text = Resx.Year + ":";
        ASPxLabelSchedule.Text = Resx.Schedule + ":";
        ASPxLabelName.Text = Resx.Month + ":";
        ASPxLabel1.Text = Resx.TypeOfOperation + ":";

        ASPxButtonApply.Text = Resx.Apply;
        ASPxButtonClear.Text = Resx.Clean;

        ASPxLabel2.Text = Resx.DaysOfTheMonth + ":";
        ASPxLabel3.Text = Resx.Week;
        ASPxLabel4.Text = Resx.Monday;
        ASPxLabel5.Text = Resx.Tuesday;
        ASPxLabel6.Text = Resx.Wednesday;
        ASPxLabel7.Text = Resx.Thursday;
        ASPxLabel8.Text = Resx.Friday;
        ASPxLabel9.Text = Resx.Saturday;
        ASPxLabel10.Text = Resx.Sunday;

        ButtonSave.Text = Resx.Save;
        ButtonBack.Text = Resx.Back;

        ASPxButtonCopyScale.Text = Resx.CopyPreviousScale;
        ASPxCheckBoxCopyDay.Text = Resx.CopyDay;

        ASPxCheckBoxEditAllYear.Text = Resx.Annual;

        ASPxCheckBoxWithoutEnd.Text = Resx.WithouEndDate;

        ASPxButtonAdd.Text = Resx.Add;
    }

    /// <summary>
    /// Clears and rebinds the profile combo box to the enabled profiles, with IdProfile as item
    /// value and Name as text; showMonth and the handlers later use the selected value as the
    /// profile's Guid string.
    /// </summary>
    private void loadProfiles()
    {
        ASPxComboBoxEditProfile.Items.Clear();

        ASPxComboBoxEditProfile.DataSource = EmployeeDetails.ProfileEnabledList;
        ASPxComboBoxEditProfile.ValueField = "IdProfile";
        ASPxComboBoxEditProfile.TextField = "Name";

        ASPxComboBoxEditProfile.DataBind();
    }

    /// <summary>
    /// Central refresh used by Page_Load and most change handlers. It reads year and profile, then
    /// in annual mode shows a two-row pattern editor; otherwise it reenables the month choice and
    /// lets monthChanged load and lay out the month. Any exception is logged and not rethrown, so a
    /// failure can leave the grid partly updated.
    /// </summary>
    private void showMonth()
    {
        try
        {
            // Get selected year
            year = ASPxComboBoxYear.SelectedItem != null
                ? Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year)
                : DateTime.Now.Year;

            // If Value is null this call throws, and the catch at the end of the method logs the
            // exception.
            selectedProfile = ASPxComboBoxEditProfile.Value.ToString();

            AppLog.Log.Debug($"selectedProfile: {selectedProfile}");

            // Check if id is valid
            if (selectedProfile == AppIdentifiers.idProfile.ToString())
                return;

            // All Year Selected
            if (ASPxCheckBoxEditAllYear.Checked)
            {
                // Check button save month schedules
                ButtonSave.Enabled = true;

                // Two rows hold the pattern, one per week parity, so only two rows of cells and
                // week labels take part.
                const int weeks = 2; // Only the first two weeks are used

                // Disable timscale edition by month
                comboBoxEditMonth.Enabled = false;

                // Clear list of days, to fetch schedules saved in form
                monthDays.Clear();
                // monthDays and monthDaysHandles are rebuilt so that monthDays holds exactly the
                // 14 pattern cells, two per column, in Monday-to-Sunday order.
                monthDaysHandles.Clear();

                // Show only the first two weeks in weeknumer labels
                var counterWeeks = 0;
                // The first two labels get the texts 1 and 2; once counterWeeks reaches 2 it stops
                // growing, so every later label is hidden.
                foreach (ASPxLabel lbl in weekNumbers)
                {
                    if (counterWeeks == weeks)
                    {
                        lbl.Visible = false;
                    }
                    else
                    {
                        counterWeeks++;
                        lbl.Text = counterWeeks.ToString();
                        lbl.Visible = true;
                        monthDaysHandles.Add(lbl);
                    }
                }

                // Show only the first two weeks in all week combobox
                foreach (ArrayList day in schedulesDaysHandles)
                {
                    var counter = 0;
                    foreach (ASPxComboBox sched in day)
                    {
                        if (counter == weeks)
                        {
                            sched.Visible = false;
                        }
                        else
                        {
                            counter++;
                            sched.Visible = true;
                        }
                    }
                }

                // Disable weeks and make sure all year variables are correct
                foreach (ArrayList day in schedulesDays)
                {
                    var counter = 0;
                    foreach (ASPxComboBox sched in day)
                    {
                        if (counter == weeks)
                        {
                            sched.Enabled = false;
                        }
                        else
                        {
                            counter++;
                            sched.Enabled = true;
                            monthDays.Add(sched);
                        }
                    }
                }

                // Hide labels of days
                foreach (ArrayList day in days)
                foreach (ASPxLabel label in day)
                    label.Visible = false;
            }
            else
            {
                // Enable timescale edition by month
                comboBoxEditMonth.Enabled = true;

                // monthChanged loads and lays out the selected month; the month combo box enabled
                // just above lets the user pick another month again.
                monthChanged();
            }
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("showMonth: " + ex.Message, ex);
        }
    }

    /// <summary>
    /// Loads the link rows for the selected profile, month and year, caches their MonthScheduleDto
    /// records and lays out the grid starting in the column of the month's first weekday.
    /// selectedProfile must hold a Guid string: Guid.Parse in the query throws otherwise, and
    /// because the query sits outside the inner try, that exception reaches the caller.
    /// </summary>
    private void monthChanged()
    {
        // Stops when nothing is selected in the profile combo box, checked both by index and by
        // value.
        if (ASPxComboBoxEditProfile.SelectedIndex == -1 && ASPxComboBoxEditProfile.Value == null)
            return;

        //********************** FIRST STEP: Get Selected Month Year Of Profile  *******************//

        // Get selected month
        month = comboBoxEditMonth.SelectedIndex >= 0 ? comboBoxEditMonth.SelectedIndex + 1 : DateTime.Now.Month;

        // Get selected year
        year = ASPxComboBoxYear.SelectedItem != null
            ? Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year)
            : DateTime.Now.Year;

        //********************** END FIRST STEP  *******************//

        if (month > 0 && month < 13 && year > 0)
        {
            // Assign WPD to these variables
            profilePmsList = CrudService.GetByFilters<ProfileMonthScheduleDto>(
                CrudFilter.Equal("IdProfile", Guid.Parse(selectedProfile)),
                CrudFilter.Equal("Month", month),
                CrudFilter.Equal("Year", year))
                .ToList(); ;

            // Cache all MonthScheduleDtos
            monthScheduleCache.Clear();
            // Each distinct MonthScheduleDto id is fetched once; an id whose record comes back
            // null is left out, which makes displayTheDaysOfTheMonth treat the month as having no
            // stored schedule.
            foreach (var pms in profilePmsList)
            {
                if (!monthScheduleCache.ContainsKey(pms.IdMonthSchedules))
                {
                    var msDto = CrudService.Get<MonthScheduleDto>(pms.IdMonthSchedules);
                    if (msDto != null)
                        monthScheduleCache[pms.IdMonthSchedules] = msDto;
                }
            }

            // Only the layout is guarded here; failures of the queries above propagate to the
            // caller instead.
            try
            {
                var firstDayOfMonth = new DateTime(year, month, 1);

                // Number of days on month
                var nbDaysInMonth = DateTime.DaysInMonth(year, month);

                // Maps the first weekday to a 1-based grid column, Monday = 1 through Sunday = 7,
                // because the grid's columns run Monday first. Example: a month whose first day is
                // a Wednesday calls displayTheDaysOfTheMonth(3, days in month), putting day 1 in
                // the third column of row 1.
                switch (firstDayOfMonth.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        // Displays days from current to sunday
                        displayTheDaysOfTheMonth(1, nbDaysInMonth);
                        break;

                    case DayOfWeek.Tuesday:
                        // Displays days from current to sunday
                        displayTheDaysOfTheMonth(2, nbDaysInMonth);
                        break;

                    case DayOfWeek.Wednesday:
                        // Displays days from current to sunday
                        displayTheDaysOfTheMonth(3, nbDaysInMonth);
                        break;

                    case DayOfWeek.Thursday:
                        // Displays days from current to sunday
                        displayTheDaysOfTheMonth(4, nbDaysInMonth);
                        break;

                    case DayOfWeek.Friday:
                        // Displays days from current to sunday
                        displayTheDaysOfTheMonth(5, nbDaysInMonth);
                        break;

                    case DayOfWeek.Saturday:
                        // Displays days from current to sunday
                        displayTheDaysOfTheMonth(6, nbDaysInMonth);
                        break;

                    case DayOfWeek.Sunday:
                        // Displays days from current to sunday
                        displayTheDaysOfTheMonth(7, nbDaysInMonth);
                        break;

                    default:
                        AppLog.Log.Error("Can identify the day of week (" + firstDayOfMonth.DayOfWeek + ") in AddMonthSchedules");
                        break;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("error in month changed: " + ex.Message, ex);
            }
        }
    }

    /// <summary>
    /// Reports whether startWeekYear is odd, for example true for week 9 and false for week 10;
    /// ButtonAplicar_Click uses it as the starting phase of the alternate-week operations 3 and 4.
    /// </summary>
    private bool firstMonthWeekOdd()
    {
        if (startWeekYear % 2 == 0)
            return false;

        return true;
    }

    /// <summary>
    /// Copies the given rows into a new table that has orig's schema but none of its rows;
    /// ImportRow keeps each row's values and row state. An empty array yields an empty table with
    /// orig's columns.
    /// </summary>
    DataTable ConvertDataRowToTable(DataRow[] ar, DataTable orig)
    {
        DataTable newTable = orig.Clone();
        foreach (DataRow r in ar)
        {
            newTable.ImportRow(r);
        }
        return newTable;
    }

    /// <summary>
    /// Applies up to three actions to all 42 grid combo boxes. When disable and enable are both
    /// true the later assignment wins and cells end enabled; clean sets SelectedIndex 0, the first
    /// schedule item.
    /// </summary>
    private void monthScheduleOperation(bool disable, bool enable, bool clean)
    {
        foreach (ArrayList arr in schedulesDays)
        foreach (ASPxComboBox cmb in arr)
        {
            if (disable)
                cmb.Enabled = false;

            if (enable)
                cmb.Enabled = true;

            if (clean)
                cmb.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Lays out the selected month over the 6 by 7 grid. Cells before startDay in row 1, and cells
    /// after lastDay, are hidden and disabled; each day cell is enabled, labelled with its day
    /// number, preset from the stored record and appended to monthDays in date order. Example with
    /// startDay 3 and lastDay 30: row 1 holds days 1 to 5 in columns 3 to 7, rows 2 to 4 hold days
    /// 6 to 26, row 5 holds 27 to 30 in columns 1 to 4, and row 6 stays hidden.
    /// </summary>
    private void displayTheDaysOfTheMonth(int startDay, int lastDay)
    {
        // Get the Calendar object
        var ciCurr = CultureInfo.CurrentCulture;
        // Week number of day 1 in the current culture's calendar, with weeks starting on Monday
        // and week 1 being the week that holds the first of the year (CalendarWeekRule.FirstDay);
        // the alternate-week operations depend on this number's parity.
        var weekNo = ciCurr.Calendar.GetWeekOfYear(new DateTime(year, month, 1), CalendarWeekRule.FirstDay, DayOfWeek.Monday);

        // Row 1 starts at this number and the loop below adds one per row, so after layout the
        // field is six higher, which leaves its parity unchanged.
        startWeekYear = weekNo;

        // Select profil month schedule by month/year in nested loop or single LINQ query
        var pmsForMonth = profilePmsList.FirstOrDefault(p => p.Month == month && p.Year == year);

        // Get Actual Month schedules record from profil month schedules
        MonthScheduleDto msDetails = null;
        // idSelectedMonthSchedule names the stored record that the save and copy handlers update;
        // -1 means no link row exists or its record is not in the cache, and msDetails then stays
        // null so every cell gets the default schedule.
        if (pmsForMonth != null && monthScheduleCache.TryGetValue(pmsForMonth.IdMonthSchedules, out msDetails))
            idSelectedMonthSchedule = pmsForMonth.IdMonthSchedules.ToString();
        else
            idSelectedMonthSchedule = "-1";

        // Clean month days list
        monthDays.Clear();
        // Both lists restart so that monthDays ends with exactly one combo box per day of this
        // month.
        monthDaysHandles.Clear();

        // Starting with every cell disabled and on item 0 means any cell not reached below, or
        // whose preset fails, keeps that state.
        monthScheduleOperation(true, false, true);

        // dayNumber advances only while startDayHasBeenSet is true, so it stays at 1 across the
        // empty leading cells and stops at lastDay + 1 once the month ends.
        var dayNumber = 1;
        var startDayHasBeenSet = false;

        for (var line = 1; line <= 6; line++)
        {
            var lblWeekNumber = (ASPxLabel)weekNumbers[line - 1];
            lblWeekNumber.Text = startWeekYear.ToString();
            // Each row's label gets its week number but starts hidden; it is made visible only
            // when a day is placed in that row through the later branch.
            lblWeekNumber.Visible = false;
            startWeekYear++;

            for (var column = 1; column <= 7; column++)
            {
                // The same row and column looked up in the three collections; schedHandle is the
                // same object as schedule because both collections share the column lists.
                var schedule = (ASPxComboBox)((ArrayList)schedulesDays[column - 1])[line - 1];
                var schedHandle = (ASPxComboBox)((ArrayList)schedulesDaysHandles[column - 1])[line - 1];
                var labelMonthDay = (ASPxLabel)((ArrayList)days[column - 1])[line - 1];

                // If if first line and start day was not defined yet
                if (line == 1 && startDayHasBeenSet == false)
                {
                    // If current column is the one on witch we should start counting
                    if (column == startDay)
                    {
                        // Make combobox available
                        schedule.Enabled = true;

                        try
                        {
                            // A missing property or a value that cannot be cast throws inside
                            // GetMonthScheduleDay; the empty catch then leaves the cell on the
                            // item 0 chosen by monthScheduleOperation.
                            schedule.Value = GetMonthScheduleDay(msDetails, dayNumber);
                        }
                        catch (Exception)
                        {
                            // ignored
                        }

                        // Day 1 is appended here and every later day in the branch below, which
                        // keeps monthDays in date order.
                        monthDays.Add(schedule);

                        // Define that now we are going to start counting the days
                        startDayHasBeenSet = true;

                        // Set the day number in labels above shifts
                        labelMonthDay.Text = dayNumber.ToString();
                        labelMonthDay.Visible = true;

                        // Visible again in case an earlier layout of a different month hid this
                        // cell.
                        schedHandle.Visible = true;

                        // Row 1's label is recorded for the first day but not made visible here.
                        monthDaysHandles.Add(lblWeekNumber);
                    }
                    else
                    {
                        // Disable combobox
                        schedule.Enabled = false;
                        // Leading cells before day 1 are hidden as well as disabled, so the save
                        // handler, which collects only visible cells, skips them and day 1 lands
                        // first.
                        schedule.Visible = false;
                        // Set the day number in labels above shifts
                        labelMonthDay.Text = string.Empty;
                        labelMonthDay.Visible = false;
                        schedHandle.Visible = false;
                    }
                }
                else
                {
                    // Check if day exist on month
                    if (dayNumber <= lastDay)
                    {
                        // Enable combobox
                        schedule.Enabled = true;

                        // Set shift id
                        try
                        {
                            // Same preset as for day 1; on failure the cell keeps item 0.
                            schedule.Value = GetMonthScheduleDay(msDetails, dayNumber);
                        }
                        catch (Exception)
                        {
                            // ignored
                        }

                        // Set the day number in labels above shifts
                        labelMonthDay.Text = dayNumber.ToString();
                        labelMonthDay.Visible = true;
                        // After this Add, monthDays.Count equals dayNumber, so monthDays[i] is day
                        // i + 1, which the month save relies on when it maps entry i to Day(i +
                        // 1).
                        monthDays.Add(schedule);

                        // Set Week number visible
                        monthDaysHandles.Add(lblWeekNumber);
                        // Any row that receives a day in this branch shows its week number.
                        lblWeekNumber.Visible = true;
                        schedHandle.Visible = true;
                    }
                    else
                    {
                        // Disable combobox
                        schedule.Enabled = false;
                        // Cells past the month's last day are hidden and disabled, so neither the
                        // apply operations that check Enabled nor the save touch them.
                        schedule.Visible = false;
                        // Set the day number in labels above shifts
                        labelMonthDay.Text = string.Empty;
                        labelMonthDay.Visible = false;

                        // Stop counting days
                        startDayHasBeenSet = false;
                        schedHandle.Visible = false;
                    }
                }

                // Advances only while inside the month; clearing the flag past lastDay stops the
                // count, and since rows after the first never test the flag to start a count, no
                // new count begins.
                if (startDayHasBeenSet)
                {
                    dayNumber++;
                }
            }
        }
    }

    /// <summary>
    /// Reads the DayN property of a MonthScheduleDto by reflection, so day 5 reads Day5, matched
    /// case-insensitively among public instance properties. With no record, or with no such
    /// property, it returns AppIdentifiers.idSchedules, the same default the save handlers write
    /// for unfilled days. The cast expects the value to unbox to Guid and throws otherwise; both
    /// callers catch that.
    /// </summary>
    private Guid GetMonthScheduleDay(MonthScheduleDto ms, int day)
    {
        if (ms == null)
            return AppIdentifiers.idSchedules;

        PropertyInfo property = typeof(MonthScheduleDto)
            .GetProperty($"Day{day}", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);

        return property != null ? (Guid)property.GetValue(ms) : AppIdentifiers.idSchedules;
    }

    /// <summary>
    /// Fills grid cells with the schedule chosen in ASPxComboBoxEditScheduleMain, following the
    /// chosen operation. The schedule is copied as an item index, which works because the source
    /// and every cell are bound to the same list. The changes stay in the form until the save
    /// button is used.
    /// </summary>
    protected void ButtonAplicar_Click(object sender, EventArgs e)
    {
        if (ASPxComboBoxTipoOperacao.SelectedIndex == -1)
        {
            ShowAlertBox(Resx.PleaseSelectSchedule, "Warning", "");
            return;
        }

        if (ASPxComboBoxEditProfile.SelectedIndex == -1)
        {
            ShowAlertBox(Resx.PleaseSelectAMonthlyScale, "Warning", "");
            return;
        }

        // Get selected year
        year = ASPxComboBoxYear.SelectedItem != null
            ? Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year)
            : DateTime.Now.Year;

        // Get selected month
        month = comboBoxEditMonth.SelectedIndex >= 0 ? comboBoxEditMonth.SelectedIndex + 1 : DateTime.Now.Month;

        // In month mode the week number of day 1 is recomputed because startWeekYear starts at 0
        // on this request. Annual mode leaves it at 0, so the alternation starts as for an even
        // week.
        if (!ASPxCheckBoxEditAllYear.Checked)
            startWeekYear = CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(new DateTime(year, month, 1), CalendarWeekRule.FirstDay, DayOfWeek.Monday);

        // Get selected operation and schedule
        int operation, schedule;
        try
        {
            // Both are indexes: operation picks the switch case and schedule becomes each cell's
            // SelectedIndex, copied as is even when it is -1. Nothing happens below unless the
            // operation index and the month index are both 0 or more, also in annual mode where
            // the month combo box is disabled.
            operation = ASPxComboBoxTipoOperacao.SelectedIndex;
            schedule = ASPxComboBoxEditScheduleMain.SelectedIndex;
        }
        catch (Exception)
        {
            return;
        }

        // If selected operation index is bigger or equal to 0
        if (operation >= 0 && comboBoxEditMonth.SelectedIndex >= 0)
        {
            // Execute operation depending on the index
            switch (operation)
            {
                // Operation 0 targets every weekday column. With Ignore holidays ticked outside
                // annual mode, a cell is set only when it is enabled and its label parses to a day
                // that TimeTrackLogic.Logic.IsHoliday does not report as a holiday for the
                // selected month and year; otherwise every enabled cell of every column is set.
                case 0:

                    // Ignore holidays and not all year
                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        // mondays and mondaysDays share row order, so index i pairs a cell with
                        // the label above it. Empty labels mark cells outside the month, and any
                        // label whose text contains emptySpaceItem is skipped as well.
                        for (var i = 0; i < mondays.Count; i++)
                        {
                            var monDay = (ASPxLabel)mondaysDays[i];
                            if (monDay.Text != "" && !monDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                // TryParse rejects label text that is not a number, and the
                                // short-circuit means IsHoliday is called only with a parsed day.
                                if (int.TryParse(monDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var mon = (ASPxComboBox)mondays[i];
                                    // Disabled cells lie outside the displayed month and are left
                                    // alone.
                                    if (mon.Enabled)
                                        mon.SelectedIndex = schedule;
                                }
                            }
                        }

                        // Same filter for Tuesdays; the blocks for Wednesday to Sunday below
                        // differ only in the lists they use.
                        for (var i = 0; i < tuesdays.Count; i++)
                        {
                            var tueDay = (ASPxLabel)tuesdaysDays[i];
                            if (tueDay.Text != "" && !tueDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(tueDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var tue = (ASPxComboBox)tuesdays[i];
                                    if (tue.Enabled)
                                        tue.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < wednesdays.Count; i++)
                        {
                            var wedDay = (ASPxLabel)wednesdaysDays[i];
                            if (wedDay.Text != "" && !wedDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(wedDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var wed = (ASPxComboBox)wednesdays[i];
                                    if (wed.Enabled)
                                        wed.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < thursdays.Count; i++)
                        {
                            var thuDay = (ASPxLabel)thursdaysDays[i];
                            if (thuDay.Text != "" && !thuDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(thuDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var thu = (ASPxComboBox)thursdays[i];
                                    if (thu.Enabled)
                                        thu.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < fridays.Count; i++)
                        {
                            var friDay = (ASPxLabel)fridaysDays[i];
                            if (friDay.Text != "" && !friDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(friDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var fri = (ASPxComboBox)fridays[i];
                                    if (fri.Enabled)
                                        fri.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < saturdays.Count; i++)
                        {
                            var satDay = (ASPxLabel)saturdaysDays[i];
                            if (satDay.Text != "" && !satDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(satDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var sat = (ASPxComboBox)saturdays[i];
                                    if (sat.Enabled)
                                        sat.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < sundays.Count; i++)
                        {
                            var sunDay = (ASPxLabel)sundaysDays[i];
                            if (sunDay.Text != "" && !sunDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(sunDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var sun = (ASPxComboBox)sundays[i];
                                    if (sun.Enabled)
                                        sun.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without the holiday filter each enabled cell is set directly; column
                        // order has no effect since each cell is written once.
                        foreach (ASPxComboBox arr in saturdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in sundays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in mondays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in tuesdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in wednesdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in thursdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in fridays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }
                    break;

                // Operation 1 is the Monday-to-Friday subset of operation 0, with the same holiday
                // filter and Enabled check; weekend cells are not touched.
                case 1:

                    // Ignore holidays and not all year
                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < mondays.Count; i++)
                        {
                            var monDay = (ASPxLabel)mondaysDays[i];
                            if (monDay.Text != "" && !monDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(monDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var mon = (ASPxComboBox)mondays[i];
                                    if (mon.Enabled)
                                        mon.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < tuesdays.Count; i++)
                        {
                            var tueDay = (ASPxLabel)tuesdaysDays[i];
                            if (tueDay.Text != "" && !tueDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(tueDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var tue = (ASPxComboBox)tuesdays[i];
                                    if (tue.Enabled)
                                        tue.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < wednesdays.Count; i++)
                        {
                            var wedDay = (ASPxLabel)wednesdaysDays[i];
                            if (wedDay.Text != "" && !wedDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(wedDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var wed = (ASPxComboBox)wednesdays[i];
                                    if (wed.Enabled)
                                        wed.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < thursdays.Count; i++)
                        {
                            var thuDay = (ASPxLabel)thursdaysDays[i];
                            if (thuDay.Text != "" && !thuDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(thuDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var thu = (ASPxComboBox)thursdays[i];
                                    if (thu.Enabled)
                                        thu.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < fridays.Count; i++)
                        {
                            var friDay = (ASPxLabel)fridaysDays[i];
                            if (friDay.Text != "" && !friDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(friDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var fri = (ASPxComboBox)fridays[i];
                                    if (fri.Enabled)
                                        fri.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Weekdays only; Saturday and Sunday keep their current choices.
                        foreach (ASPxComboBox arr in mondays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in tuesdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in wednesdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in thursdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in fridays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;

                // Operation 2 is the weekend subset: only the Saturday and Sunday columns,
                // filtered in the same way.
                case 2:

                    // Ignore holidays and not all year
                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < saturdays.Count; i++)
                        {
                            var satDay = (ASPxLabel)saturdaysDays[i];
                            if (satDay.Text != "" && !satDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(satDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var sat = (ASPxComboBox)saturdays[i];
                                    if (sat.Enabled)
                                        sat.SelectedIndex = schedule;
                                }
                            }
                        }

                        for (var i = 0; i < sundays.Count; i++)
                        {
                            var sunDay = (ASPxLabel)sundaysDays[i];
                            if (sunDay.Text != "" && !sunDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(sunDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var sun = (ASPxComboBox)sundays[i];
                                    if (sun.Enabled)
                                        sun.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in saturdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;

                        foreach (ASPxComboBox arr in sundays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }
                    break;

                // Operation 3 sets Monday to Friday in alternate rows. The phase starts from
                // firstMonthWeekOdd, is reset for each column and flips after every row, so an odd
                // first week sets rows 1, 3 and 5 and an even one rows 2, 4 and 6. Example: first
                // week 9 gives rows 1, 3 and 5; in annual mode startWeekYear is 0, giving rows 2,
                // 4 and 6, of which only row 2, the even-week pattern row, is shown.
                case 3:
                    // Ignore holidays and not all year
                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        var firstMonthWeekIsOpen = firstMonthWeekOdd();

                        // Disable days that should be closed by schedule
                        for (var i = 0; i < mondays.Count; i++)
                        {
                            // The phase flips on every row whether or not the cell qualifies, so
                            // rows stay aligned with weeks even when a day is skipped for a
                            // holiday or an empty label.
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var monDay = (ASPxLabel)mondaysDays[i];
                                if (monDay.Text != "" && !monDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(monDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var mon = (ASPxComboBox)mondays[i];
                                        if (mon.Enabled)
                                            mon.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        // Reset for each column so every weekday column starts on the same row
                        // phase.
                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < tuesdays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var tueDay = (ASPxLabel)tuesdaysDays[i];
                                if (tueDay.Text != "" && !tueDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(tueDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var tue = (ASPxComboBox)tuesdays[i];
                                        if (tue.Enabled)
                                            tue.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < wednesdays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var wedDay = (ASPxLabel)wednesdaysDays[i];
                                if (wedDay.Text != "" && !wedDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(wedDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var wed = (ASPxComboBox)wednesdays[i];
                                        if (wed.Enabled)
                                            wed.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < thursdays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var thuDay = (ASPxLabel)thursdaysDays[i];
                                if (thuDay.Text != "" && !thuDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(thuDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var thu = (ASPxComboBox)thursdays[i];
                                        if (thu.Enabled)
                                            thu.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < fridays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var friDay = (ASPxLabel)fridaysDays[i];
                                if (friDay.Text != "" && !friDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(friDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var fri = (ASPxComboBox)fridays[i];
                                        if (fri.Enabled)
                                            fri.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }
                    }
                    else
                    {
                        // This branch sets matching rows without checking Enabled, so hidden or
                        // disabled cells in those rows receive the schedule too.
                        var firstMonthWeekIsOpen = firstMonthWeekOdd();

                        foreach (ASPxComboBox arr in mondays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in tuesdays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in wednesdays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in thursdays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in fridays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }
                    }

                    break;

                // Operation 4 mirrors operation 3 with the phase inverted: an odd first week sets
                // rows 2, 4 and 6 and an even one rows 1, 3 and 5, so operations 3 and 4 together
                // cover each week row once.
                case 4:
                    // Ignore holidays and not all year
                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        // Negated phase; in annual mode startWeekYear is 0, so this starts open
                        // and the first row, which stands for odd-numbered weeks, is set.
                        var firstMonthWeekIsOpen = !firstMonthWeekOdd();

                        // Disable days that should be closed by schedule
                        for (var i = 0; i < mondays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var monDay = (ASPxLabel)mondaysDays[i];
                                if (monDay.Text != "" && !monDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(monDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var mon = (ASPxComboBox)mondays[i];
                                        if (mon.Enabled)
                                            mon.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < tuesdays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var tueDay = (ASPxLabel)tuesdaysDays[i];
                                if (tueDay.Text != "" && !tueDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(tueDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var tue = (ASPxComboBox)tuesdays[i];
                                        if (tue.Enabled)
                                            tue.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < wednesdays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var wedDay = (ASPxLabel)wednesdaysDays[i];
                                if (wedDay.Text != "" && !wedDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(wedDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var wed = (ASPxComboBox)wednesdays[i];
                                        if (wed.Enabled)
                                            wed.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < thursdays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var thuDay = (ASPxLabel)thursdaysDays[i];
                                if (thuDay.Text != "" && !thuDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(thuDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var thu = (ASPxComboBox)thursdays[i];
                                        if (thu.Enabled)
                                            thu.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        // Disable days that should be closed by schedule
                        for (var i = 0; i < fridays.Count; i++)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                firstMonthWeekIsOpen = false;

                                var friDay = (ASPxLabel)fridaysDays[i];
                                if (friDay.Text != "" && !friDay.Text.Contains("emptySpaceItem"))
                                {
                                    int day;
                                    if (int.TryParse(friDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                    {
                                        var fri = (ASPxComboBox)fridays[i];
                                        if (fri.Enabled)
                                            fri.SelectedIndex = schedule;
                                    }
                                }
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }
                    }
                    else
                    {
                        // As in operation 3, this branch ignores Enabled, so hidden rows in the
                        // matching phase are set as well.
                        var firstMonthWeekIsOpen = !firstMonthWeekOdd();

                        foreach (ASPxComboBox arr in mondays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in tuesdays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in wednesdays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in thursdays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }

                        firstMonthWeekIsOpen = !firstMonthWeekOdd();
                        foreach (ASPxComboBox arr in fridays)
                        {
                            if (firstMonthWeekIsOpen == true)
                            {
                                arr.SelectedIndex = schedule;
                                firstMonthWeekIsOpen = false;
                            }
                            else
                            {
                                firstMonthWeekIsOpen = true;
                            }
                        }
                    }

                    break;

                // Operations 5 to 11 each target one column, Monday through Sunday in that order,
                // with the same holiday filter and Enabled check as operation 0.
                case 5:

                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < mondays.Count; i++)
                        {
                            var monDay = (ASPxLabel)mondaysDays[i];
                            if (monDay.Text != "" && !monDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(monDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var mon = (ASPxComboBox)mondays[i];
                                    if (mon.Enabled)
                                        mon.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in mondays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;

                // Operation 6: Tuesday column only.
                case 6:
                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < tuesdays.Count; i++)
                        {
                            var tueDay = (ASPxLabel)tuesdaysDays[i];
                            if (tueDay.Text != "" && !tueDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(tueDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var tue = (ASPxComboBox)tuesdays[i];
                                    if (tue.Enabled)
                                        tue.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in tuesdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;

                // Operation 7: Wednesday column only.
                case 7:

                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < wednesdays.Count; i++)
                        {
                            var wedDay = (ASPxLabel)wednesdaysDays[i];
                            if (wedDay.Text != "" && !wedDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(wedDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var wed = (ASPxComboBox)wednesdays[i];
                                    if (wed.Enabled)
                                        wed.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in wednesdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;

                // Operation 8: Thursday column only.
                case 8:

                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < thursdays.Count; i++)
                        {
                            var thuDay = (ASPxLabel)thursdaysDays[i];
                            if (thuDay.Text != "" && !thuDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(thuDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var thu = (ASPxComboBox)thursdays[i];
                                    if (thu.Enabled)
                                        thu.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in thursdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;

                // Operation 9: Friday column only.
                case 9:

                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < fridays.Count; i++)
                        {
                            var friDay = (ASPxLabel)fridaysDays[i];
                            if (friDay.Text != "" && !friDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(friDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var fri = (ASPxComboBox)fridays[i];
                                    if (fri.Enabled)
                                        fri.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in fridays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;

                // Operation 10: Saturday column only.
                case 10:

                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < saturdays.Count; i++)
                        {
                            var satDay = (ASPxLabel)saturdaysDays[i];
                            if (satDay.Text != "" && !satDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(satDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var sat = (ASPxComboBox)saturdays[i];
                                    if (sat.Enabled)
                                        sat.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in saturdays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;

                // Operation 11: Sunday column only.
                case 11:

                    if (ASPxCheckBoxIgnoreHolidays.Checked && ASPxCheckBoxEditAllYear.Checked == false)
                    {
                        for (var i = 0; i < sundays.Count; i++)
                        {
                            var sunDay = (ASPxLabel)sundaysDays[i];
                            if (sunDay.Text != "" && !sunDay.Text.Contains("emptySpaceItem"))
                            {
                                int day;
                                if (int.TryParse(sunDay.Text, out day) && !TimeTrackLogic.Logic.IsHoliday(day, month, year))
                                {
                                    var sun = (ASPxComboBox)sundays[i];
                                    if (sun.Enabled)
                                        sun.SelectedIndex = schedule;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ASPxComboBox arr in sundays)
                            if (arr.Enabled)
                                arr.SelectedIndex = schedule;
                    }

                    break;
                // An operation index above 11, such as one from extra entries in
                // Parameters.SchedulesOperations, only shows an informational alert.
                default:
                    ShowAlertBox(Resx.UnknownOptionContactYourDealer, "Info", "");
                    break;
            }
        }
    }

    /// <summary>
    /// Clear button: requires an operation type to be chosen, then disables every grid cell and
    /// resets it to item 0. Nothing is saved, and because the cells stay disabled, apply operations
    /// that check Enabled skip them until showMonth lays the grid out again.
    /// </summary>
    protected void Button3_Click(object sender, EventArgs e)
    {
        if (ASPxComboBoxTipoOperacao.SelectedIndex == -1)
        {
            ShowAlertBox(Resx.YouMustSelectAProfile, "Warning", "");
            return;
        }

        // Disables all shifts
        monthScheduleOperation(true, false, true);
    }

    /// <summary>
    /// Saves the grid. It first recollects the visible cells row by row, Monday to Sunday, which
    /// reproduces date order because the hidden cells are those outside the month. After checking
    /// profile and year it reloads the month's link rows, then either spreads the two-row annual
    /// pattern over the chosen years through saveYearMonthsSchedule or writes one 31-day record for
    /// the month. Example: for a month starting on a Wednesday, monthDays[0] becomes the third cell
    /// of row 1, day 1.
    /// </summary>
    protected void simpleButtonSaveMonthSchedules_Click(object sender, EventArgs e)
    {
        // monthDays from this request's Page_Load is empty, so it is rebuilt here from the cells'
        // Visible flags.
        monthDays.Clear();

        int indexsched;
        for (indexsched = 0; indexsched < 6; indexsched++)
        {
            if (((ASPxComboBox) mondays[indexsched]).Visible)
                monthDays.Add((ASPxComboBox) mondays[indexsched]);
            
            if (((ASPxComboBox) tuesdays[indexsched]).Visible)
                monthDays.Add((ASPxComboBox) tuesdays[indexsched]);
            
            if (((ASPxComboBox) wednesdays[indexsched]).Visible)
                monthDays.Add((ASPxComboBox) wednesdays[indexsched]);
            
            if (((ASPxComboBox) thursdays[indexsched]).Visible)
                monthDays.Add((ASPxComboBox) thursdays[indexsched]);
            
            if (((ASPxComboBox) fridays[indexsched]).Visible)
                monthDays.Add((ASPxComboBox) fridays[indexsched]);
            
            if (((ASPxComboBox) saturdays[indexsched]).Visible)
                monthDays.Add((ASPxComboBox) saturdays[indexsched]);
            
            if (((ASPxComboBox) sundays[indexsched]).Visible)
                monthDays.Add((ASPxComboBox) sundays[indexsched]);
        }

        // AppIdentifiers.idProfile counts as no profile, just like an empty selection.
        if (ASPxComboBoxEditProfile.SelectedItem != null)
        {
            if (((ListEditItem)ASPxComboBoxEditProfile.SelectedItem).Value.ToString() == AppIdentifiers.idProfile.ToString())
            {
                ShowAlertBox(Resx.PleaseSelectAMonthlyScale, "Warning", "");
                return;
            }
        }
        else
        {
            ShowAlertBox(Resx.PleaseSelectAMonthlyScale, "Warning", "");
            return;
        }

        if (ASPxComboBoxYear.SelectedItem == null)
        {
            ShowAlertBox(Resx.PleaseSelectAYear, "Warning", "");
            return;
        }

        // The profile's display text, used only in the audit texts.
        var nameProfile = ASPxComboBoxEditProfile.Text;

        // The year falls back to the current year when the value cannot be converted; the month is
        // the combo index plus one.
        year = Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year);
        month = comboBoxEditMonth.SelectedIndex + 1;

        //Assign WPD to these variables
        profilePmsList = CrudService.GetByFilters<ProfileMonthScheduleDto>(
            CrudFilter.Equal("IdProfile", Guid.Parse(selectedProfile)),
            CrudFilter.Equal("Month", month),
            CrudFilter.Equal("Year", year))
            .ToList();

        // Cache all MonthScheduleDtos
        monthScheduleCache.Clear();
        // Repeats monthChanged's lookup for this request, since the lists filled during the last
        // layout do not carry over.
        foreach (var pms in profilePmsList)
        {
            if (!monthScheduleCache.ContainsKey(pms.IdMonthSchedules))
            {
                var msDto = CrudService.Get<MonthScheduleDto>(pms.IdMonthSchedules);
                if (msDto != null)
                    monthScheduleCache[pms.IdMonthSchedules] = msDto;
            }
        }

        try
        {
            // The query filters on profile, month and year, so the first row, if any, is this
            // month's link; its record is the one month mode updates, and -1 means a new record
            // will be created.
            idSelectedMonthSchedule = profilePmsList.FirstOrDefault()?.IdMonthSchedules.ToString() ?? "-1";
        }
        catch(Exception)
        {
            idSelectedMonthSchedule = "-1";
        }

        if (ASPxCheckBoxEditAllYear.Checked)
        {
            // An annual pattern cannot start in a past year; the current year is allowed and is
            // saved from the current month onward.
            if (year < DateTime.Now.Year)
            {
                ShowAlertBox(Resx.UnableToAddAnAnnualScaleInTheYearsPrecedingTheYear, "Warning", "");
                return;
            }

            var isUpdate = false;

            // isUpdate becomes true when the profile already has any month linked in the chosen
            // year; saveYearMonthsSchedule then rewrites existing months instead of leaving them.
            var dr = CrudService.GetByFilters<ProfileMonthScheduleDto>(
                CrudFilter.Equal("IdProfile", Guid.Parse(selectedProfile)),
                CrudFilter.Equal("Year", year))
                .ToList();

            if (dr != null && dr.Count > 0)
            {
                isUpdate = true;
            }

            // Each weekday has two pattern values, the plain name for row 1 (odd-numbered weeks)
            // and the 1-suffixed name for row 2 (even-numbered weeks). Both start as the default
            // schedule id.
            var monday = AppIdentifiers.idSchedules.ToString();
            var monday1 = AppIdentifiers.idSchedules.ToString();

            var tuesday = AppIdentifiers.idSchedules.ToString();
            var tuesday1 = AppIdentifiers.idSchedules.ToString();

            var wednesday = AppIdentifiers.idSchedules.ToString();
            var wednesday1 = AppIdentifiers.idSchedules.ToString();

            var thursday = AppIdentifiers.idSchedules.ToString();
            var thursday1 = AppIdentifiers.idSchedules.ToString();

            var friday = AppIdentifiers.idSchedules.ToString();
            var friday1 = AppIdentifiers.idSchedules.ToString();

            var saturday = AppIdentifiers.idSchedules.ToString();
            var saturday1 = AppIdentifiers.idSchedules.ToString();

            var sunday = AppIdentifiers.idSchedules.ToString();
            var sunday1 = AppIdentifiers.idSchedules.ToString();

            const int weeks = 2;

            // Read the schedules of the first two weeks for each day of the week
            var dayOfWeek = 0;
            // Column position gives the weekday, 1 = Monday through 7 = Sunday, matching the order
            // in which Page_Load adds the column lists; only the first two cells of each column
            // are read.
            foreach (ArrayList day in schedulesDays)
            {
                dayOfWeek++;
                var week = 0;
                foreach (ASPxComboBox sched in day)
                {
                    if (week == weeks)
                        break;

                    week++;
                    // The selected value's text with commas removed; saveYearMonthsSchedule later
                    // parses it as a Guid.
                    var value = sched.Value.ToString().Replace(",", "");

                    // Row 1 fills the plain variables, row 2 the 1-suffixed ones.
                    if (week == 1)
                    {
                        switch (dayOfWeek)
                        {
                            case 1:
                                monday = value;
                                break;
                            case 2:
                                tuesday = value;
                                break;
                            case 3:
                                wednesday = value;
                                break;
                            case 4:
                                thursday = value;
                                break;
                            case 5:
                                friday = value;
                                break;
                            case 6:
                                saturday = value;
                                break;
                            case 7:
                                sunday = value;
                                break;
                            default:
                                AppLog.Log.Error("AddMonthSChedules (simpleButtonSaveMonthSchedules_Click) unable to identify day of week!");
                                break;
                        }
                    }
                    else
                    {
                        switch (dayOfWeek)
                        {
                            case 1:
                                monday1 = value;
                                break;
                            case 2:
                                tuesday1 = value;
                                break;
                            case 3:
                                wednesday1 = value;
                                break;
                            case 4:
                                thursday1 = value;
                                break;
                            case 5:
                                friday1 = value;
                                break;
                            case 6:
                                saturday1 = value;
                                break;
                            case 7:
                                sunday1 = value;
                                break;
                            default:
                                AppLog.Log.Error("AddMonthSChedules (simpleButtonSaveMonthSchedules_Click) unable to identify day of week!");
                                break;
                        }
                    }
                }
            }

            // The chosen year only, or that year and the ten following ones, eleven years in all,
            // when Without end date is ticked.
            var maxYear = year;

            // Pick ten next years, if without end date
            if (ASPxCheckBoxWithoutEnd.Checked)
                maxYear = maxYear + 10;

            // In the current year, months before the current one are skipped; other years get all
            // twelve months. Example: saving in the current year during month 5 writes months 5 to
            // 12, then 1 to 12 for each further year.
            for (var j = year; j <= maxYear; j++)
            {
                // If entering a monthly scale in display year, create scale from the current month
                if (j == DateTime.Now.Year)
                {
                    for (var i = 1; i < 13; i++)
                        // Month scale entered is from a month later than the actual
                        if (i >= DateTime.Now.Month)
                            saveYearMonthsSchedule(isUpdate, i, monday, monday1, tuesday, tuesday1, wednesday, wednesday1,
                                thursday, thursday1, friday, friday1, saturday, saturday1, sunday, sunday1, j, nameProfile);
                }
                else
                {
                    for (var i = 1; i < 13; i++)
                        saveYearMonthsSchedule(isUpdate, i, monday, monday1, tuesday, tuesday1, wednesday, wednesday1,
                            thursday, thursday1, friday, friday1, saturday, saturday1, sunday, sunday1, j, nameProfile);
                }
            }

            // Shown once all months are processed; saveYearMonthsSchedule also raises an alert for
            // each month it creates or updates.
            ShowAlertBox(Resx.WorkplansAdded, "Success", "");
        }
        else
        {
            // valueEmptyScale stays true only if every one of the 31 values equals the default
            // schedule id.
            var valueEmptyScale = true;

            // One slot per possible day; slot i becomes Day(i + 1) of the record.
            var values = new string[31];

            // monthDays is in date order, so values[i] is day i + 1. An index past the list's end,
            // or a null Value, throws and the slot gets the default id. Example: in a 30-day month
            // index 30 throws, so Day31 gets AppIdentifiers.idSchedules.
            for (var i = 0; i < 31; i++)
                try
                {
                    values[i] = ((ASPxComboBox)monthDays[i]).Value.ToString().Replace(",", "");
                    
                    if(values[i] != AppIdentifiers.idSchedules.ToString())
                        valueEmptyScale = false;
                }
                catch (Exception)
                {
                    values[i] = AppIdentifiers.idSchedules.ToString();
                }

            // A month in which every day holds the default schedule is rejected instead of stored.
            if (valueEmptyScale)
            {
                ShowAlertBox(Resx.UnableToAddAnEmptyScale, "Warning", "");
                return;
            }
            
            if (ASPxCheckBoxEditAllYear.Checked)
            {
                if (idSelectedMonthSchedule == "-1" && profilePmsList.Count != 0)
                    {
                        ShowAlertBox(Resx.AlreadyThereMonthlySchedulesSelectedProfile, "Warning", "");
                        return;
                    }
            }
            else
            {
                // Receive operation rule, set it on system report, if checked
                if (idSelectedMonthSchedule == "-1")
                {

                    // No record is linked to this month yet: build the option suffix for the audit
                    // texts, create a MonthScheduleDto from the 31 values and link it to the
                    // profile, month and year.
                    var checkBoxOptions = "";
                    var checkBoxOptionsEN = "";
                    var checkBoxOptionsFR = "";
                    var checkBoxOptionsES = "";
                    
                    if (ASPxCheckBoxEditAllYear.Checked)
                    {
                        checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("Annual", "PT") + " ; ";
                        checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("Annual", "EN") + " ; ";
                        checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("Annual", "FR") + " ; ";
                        checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("Annual", "ES") + " ; ";
                    }


                    // Each ticked option appends its label in Portuguese, English, French and
                    // Spanish, each followed by " ; ", to the matching audit text.
                    if (ASPxCheckBoxCopyDay.Checked)
                    {
                        checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("CopyDay", "PT") + " ; ";
                        checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("CopyDay", "EN") + " ; ";
                        checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("CopyDay", "FR") + " ; ";
                        checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("CopyDay", "ES") + " ; ";
                    }

                    if (ASPxCheckBoxWithoutEnd.Checked)
                    {
                        checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("WithouEndDate", "PT") + " ; ";
                        checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("WithouEndDate", "EN") + " ; ";
                        checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("WithouEndDate", "FR") + " ; ";
                        checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("WithouEndDate", "ES") + " ; ";
                    }

                        // Every value must be a Guid string; Guid.Parse throws FormatException
                        // otherwise.
                        var msDto = new MonthScheduleDto
                        {
                            Day1 = Guid.Parse(values[0]),
                            Day2 = Guid.Parse(values[1]),
                            Day3 = Guid.Parse(values[2]),
                            Day4 = Guid.Parse(values[3]),
                            Day5 = Guid.Parse(values[4]),
                            Day6 = Guid.Parse(values[5]),
                            Day7 = Guid.Parse(values[6]),
                            Day8 = Guid.Parse(values[7]),
                            Day9 = Guid.Parse(values[8]),
                            Day10 = Guid.Parse(values[9]),
                            Day11 = Guid.Parse(values[10]),
                            Day12 = Guid.Parse(values[11]),
                            Day13 = Guid.Parse(values[12]),
                            Day14 = Guid.Parse(values[13]),
                            Day15 = Guid.Parse(values[14]),
                            Day16 = Guid.Parse(values[15]),
                            Day17 = Guid.Parse(values[16]),
                            Day18 = Guid.Parse(values[17]),
                            Day19 = Guid.Parse(values[18]),
                            Day20 = Guid.Parse(values[19]),
                            Day21 = Guid.Parse(values[20]),
                            Day22 = Guid.Parse(values[21]),
                            Day23 = Guid.Parse(values[22]),
                            Day24 = Guid.Parse(values[23]),
                            Day25 = Guid.Parse(values[24]),
                            Day26 = Guid.Parse(values[25]),
                            Day27 = Guid.Parse(values[26]),
                            Day28 = Guid.Parse(values[27]),
                            Day29 = Guid.Parse(values[28]),
                            Day30 = Guid.Parse(values[29]),
                            Day31 = Guid.Parse(values[30])
                        };

                    CrudService.Add(msDto);
                    // The new record's id is read from msDto after Add and becomes the month's
                    // current record.
                    idSelectedMonthSchedule = msDto.IdMonthSchedules.ToString();

                    // The audit entry and the link row are written only with a real profile id and
                    // a record id; otherwise an error alert is shown.
                    if (selectedProfile != "-1" && idSelectedMonthSchedule != "-1")
                        {
                            // The BuildMonthlyScale text takes the profile name, month, year and
                            // the option suffix, in that order.
                            var sysAuditNamePT = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "PT"), nameProfile, month, year,
                                checkBoxOptions);

                            var sysAuditNameEN = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "EN"), nameProfile, month,
                                    year,
                                    checkBoxOptionsEN);

                            var sysAuditNameFR = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "FR"), nameProfile, month,
                                    year,
                                    checkBoxOptionsFR);

                            var sysAuditNameES = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "ES"), nameProfile, month,
                                    year,
                                    checkBoxOptionsES);

                            TimeTrackLogic.Logic.Core.addSystemAudit(
                                AppIdentifiers.idSystemAuditTypeCreate, sysAuditNamePT, sysAuditNameEN, sysAuditNameFR, sysAuditNameES, EmployeeDetails.User.IdUsers.ToString(), "Portal");

                            // The link row ties the new record to this profile, month and year,
                            // which is what monthChanged queries on the next layout.
                            CrudService.Add(new ProfileMonthScheduleDto()
                            {
                                Year = year,
                                Month = month,
                                IdProfile = Guid.Parse(selectedProfile),
                                IdMonthSchedules = Guid.Parse(idSelectedMonthSchedule)
                            });

                            ShowAlertBox(Resx.MonthlyScaleAdded, "Success", "");
                        }
                        else
                        {
                            ShowAlertBox(Resx.ErrorAddingScaleOfTheMonth, "Error", "");
                        }
                }
                else
                {
                    // A record is already linked: log an update audit, then overwrite all 31 day
                    // values of that record. Any other month linked to the same record shows the
                    // new values too, since only the copy handler splits shared links.
                    var checkBoxOptions = "";
                    var checkBoxOptionsEN = "";
                    var checkBoxOptionsFR = "";
                    var checkBoxOptionsES = "";

                    if (ASPxCheckBoxEditAllYear.Checked)
                    {
                        checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("Annual", "PT") + " ; ";
                        checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("Annual", "EN") + " ; ";
                        checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("Annual", "FR") + " ; ";
                        checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("Annual", "ES") + " ; ";
                    }
                    
                    if (ASPxCheckBoxCopyDay.Checked)
                    {
                        checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("CopyDay", "PT") + " ; ";
                        checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("CopyDay", "EN") + " ; ";
                        checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("CopyDay", "FR") + " ; ";
                        checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("CopyDay", "ES") + " ; ";
                    }

                    if (ASPxCheckBoxWithoutEnd.Checked)
                    {
                        checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("WithouEndDate", "PT") + " ; ";
                        checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("WithouEndDate", "EN") + " ; ";
                        checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("WithouEndDate", "FR") + " ; ";
                        checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("WithouEndDate", "ES") + " ; ";
                    }

                    var sysAuditNamePT = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "PT"), nameProfile, month, year,
                        checkBoxOptions);

                    var sysAuditNameEN = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "EN"), nameProfile, month,
                            year,
                            checkBoxOptionsEN);

                    var sysAuditNameFR = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "FR"), nameProfile, month,
                        year,
                        checkBoxOptionsFR);

                    var sysAuditNameES = string.Format(Shared.Rm_GetString("BuildMonthlyScale", "ES"), nameProfile, month,
                        year,
                        checkBoxOptionsES);
                    
                    TimeTrackLogic.Logic.Core.addSystemAudit(
                        AppIdentifiers.idSystemAuditTypeUpdate, sysAuditNamePT, sysAuditNameEN, sysAuditNameFR, sysAuditNameES, EmployeeDetails.User.IdUsers.ToString(), "Portal");
                        
                        // If the record is gone nothing is written, but the success alert below
                        // still appears.
                        var msDto = CrudService.Get<MonthScheduleDto>(Guid.Parse(idSelectedMonthSchedule));
                        if (msDto != null)
                        {
                            msDto.Day1 = Guid.Parse(values[0]);
                            msDto.Day2 = Guid.Parse(values[1]);
                            msDto.Day3 = Guid.Parse(values[2]);
                            msDto.Day4 = Guid.Parse(values[3]);
                            msDto.Day5 = Guid.Parse(values[4]);
                            msDto.Day6 = Guid.Parse(values[5]);
                            msDto.Day7 = Guid.Parse(values[6]);
                            msDto.Day8 = Guid.Parse(values[7]);
                            msDto.Day9 = Guid.Parse(values[8]);
                            msDto.Day10 = Guid.Parse(values[9]);
                            msDto.Day11 = Guid.Parse(values[10]);
                            msDto.Day12 = Guid.Parse(values[11]);
                            msDto.Day13 = Guid.Parse(values[12]);
                            msDto.Day14 = Guid.Parse(values[13]);
                            msDto.Day15 = Guid.Parse(values[14]);
                            msDto.Day16 = Guid.Parse(values[15]);
                            msDto.Day17 = Guid.Parse(values[16]);
                            msDto.Day18 = Guid.Parse(values[17]);
                            msDto.Day19 = Guid.Parse(values[18]);
                            msDto.Day20 = Guid.Parse(values[19]);
                            msDto.Day21 = Guid.Parse(values[20]);
                            msDto.Day22 = Guid.Parse(values[21]);
                            msDto.Day23 = Guid.Parse(values[22]);
                            msDto.Day24 = Guid.Parse(values[23]);
                            msDto.Day25 = Guid.Parse(values[24]);
                            msDto.Day26 = Guid.Parse(values[25]);
                            msDto.Day27 = Guid.Parse(values[26]);
                            msDto.Day28 = Guid.Parse(values[27]);
                            msDto.Day29 = Guid.Parse(values[28]);
                            msDto.Day30 = Guid.Parse(values[29]);
                            msDto.Day31 = Guid.Parse(values[30]);
                        
                            CrudService.Update(msDto);
                        }


                        ShowAlertBox(Resx.MonthlyScaleSuccessfullyUpdated, "Success", "");
                    
                }
            }
        }
    }
    
    /// <summary>
    /// Writes month i of year tempYear for the selected profile from the two-row pattern: each real
    /// day takes its weekday's row-1 value in odd-numbered weeks and its row-2 value in
    /// even-numbered weeks. A month with no link row gets a new record, link row and create audit;
    /// a linked month is overwritten only when upgrade is true and is otherwise left as it is. name
    /// appears in the audit texts.
    /// </summary>
    private void saveYearMonthsSchedule(bool upgrade, int i, string monday, string monday1, string tuesday, string tuesday1,
        string wednesday, string wednesday1, string thursday, string thursday1, string friday, string friday1,
        string saturday, string saturday1, string sunday, string sunday1, int tempYear, string name)
    {
        // 0 marks that no link row exists for this month.
        var idMonthSchedule = "0";

        var pmsRowAllYearList = CrudService
            .GetByFilters<ProfileMonthScheduleDto>(
                CrudFilter.Equal("IdProfile", Guid.Parse(selectedProfile)),
                CrudFilter.Equal("Month", i),
                CrudFilter.Equal("Year", tempYear))
            .FirstOrDefault();

        if (pmsRowAllYearList != null)
            idMonthSchedule = pmsRowAllYearList.IdMonthSchedules.ToString();

        var values = new string[31];

        // j runs from 1 to 31; for days the month lacks, the DateTime constructor throws and the
        // catch stores the default schedule id.
        for (var j = 1; j < 32; j++)
            try
            {
                // Add dataset for every day in month
                var date = new DateTime(tempYear, i, j);

                // Get the Calendar object
                var ciCurr = CultureInfo.CurrentCulture;
                // Same week rule as the grid layout: weeks start on Monday and week 1 holds the
                // first of the year.
                var weekNo = ciCurr.Calendar.GetWeekOfYear(date, CalendarWeekRule.FirstDay, DayOfWeek.Monday);


                var weekOdd = false;
                // weekOdd becomes true for even week numbers and then selects the 1-suffixed row-2
                // values. Example: a Monday in week 10 gets monday1, a Monday in week 11 gets
                // monday.
                if (weekNo % 2 == 0)
                    weekOdd = true;

                switch (date.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        if (weekOdd)
                            values[j - 1] = monday1;
                        else
                            values[j - 1] = monday;
                        break;
                    case DayOfWeek.Tuesday:
                        if (weekOdd)
                            values[j - 1] = tuesday1;
                        else
                            values[j - 1] = tuesday;
                        break;
                    case DayOfWeek.Wednesday:
                        if (weekOdd)
                            values[j - 1] = wednesday1;
                        else
                            values[j - 1] = wednesday;
                        break;
                    case DayOfWeek.Thursday:
                        if (weekOdd)
                            values[j - 1] = thursday1;
                        else
                            values[j - 1] = thursday;
                        break;
                    case DayOfWeek.Friday:
                        if (weekOdd)
                            values[j - 1] = friday1;
                        else
                            values[j - 1] = friday;
                        break;
                    case DayOfWeek.Saturday:
                        if (weekOdd)
                            values[j - 1] = saturday1;
                        else
                            values[j - 1] = saturday;
                        break;
                    case DayOfWeek.Sunday:
                        if (weekOdd)
                            values[j - 1] = sunday1;
                        else
                            values[j - 1] = sunday;
                        break;
                    default:
                        AppLog.Log.Error("AddMonthSChedules (simpleButtonSaveMonthSchedules_Click) unable to identify day of week!");
                        break;
                }
            }
            catch (Exception)
            {
                values[j - 1] = AppIdentifiers.idSchedules.ToString();
            }

        // No link row: create a record and link it; otherwise the existing record may be rewritten
        // below.
        if (idMonthSchedule == "0")
        {
            var mdto = new MonthScheduleDto
            {
                Day1 = Guid.Parse(values[0]),
                Day2 = Guid.Parse(values[1]),
                Day3 = Guid.Parse(values[2]),
                Day4 = Guid.Parse(values[3]),
                Day5 = Guid.Parse(values[4]),
                Day6 = Guid.Parse(values[5]),
                Day7 = Guid.Parse(values[6]),
                Day8 = Guid.Parse(values[7]),
                Day9 = Guid.Parse(values[8]),
                Day10 = Guid.Parse(values[9]),
                Day11 = Guid.Parse(values[10]),
                Day12 = Guid.Parse(values[11]),
                Day13 = Guid.Parse(values[12]),
                Day14 = Guid.Parse(values[13]),
                Day15 = Guid.Parse(values[14]),
                Day16 = Guid.Parse(values[15]),
                Day17 = Guid.Parse(values[16]),
                Day18 = Guid.Parse(values[17]),
                Day19 = Guid.Parse(values[18]),
                Day20 = Guid.Parse(values[19]),
                Day21 = Guid.Parse(values[20]),
                Day22 = Guid.Parse(values[21]),
                Day23 = Guid.Parse(values[22]),
                Day24 = Guid.Parse(values[23]),
                Day25 = Guid.Parse(values[24]),
                Day26 = Guid.Parse(values[25]),
                Day27 = Guid.Parse(values[26]),
                Day28 = Guid.Parse(values[27]),
                Day29 = Guid.Parse(values[28]),
                Day30 = Guid.Parse(values[29]),
                Day31 = Guid.Parse(values[30])
            };
            
            CrudService.Add(mdto);
            // idSelectedMonthSchedule is overwritten for each month created, so after an annual
            // save it names the last record added.
            idSelectedMonthSchedule = mdto.IdMonthSchedules.ToString();

            if (selectedProfile != "-1" && idSelectedMonthSchedule != "-1")
            {
                var sysAuditName = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "PT"), name, i,
                    tempYear);

                var sysAuditNameEN = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "EN"), name,
                    i, tempYear);

                var sysAuditNameFR = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "FR"), name,
                    i, tempYear);

                var sysAuditNameES = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "ES"), name,
                    i, tempYear);

                TimeTrackLogic.Logic.Core.addSystemAudit(
                    AppIdentifiers.idSystemAuditTypeCreate, sysAuditName, sysAuditNameEN, sysAuditNameFR, sysAuditNameES, EmployeeDetails.User.IdUsers.ToString(), "Portal");

                CrudService.Add(new ProfileMonthScheduleDto()
                {
                    Year = tempYear,
                    Month = i,
                    IdProfile = Guid.Parse(selectedProfile),
                    IdMonthSchedules = Guid.Parse(idSelectedMonthSchedule)
                });

                // Raised once per month created, so a save over several months requests several
                // alerts.
                ShowAlertBox(Resx.MonthlyScaleAdded, "Success", "");
            
            }
            else
            {
                ShowAlertBox(Resx.ErrorAddingScaleOfTheMonth, "Error", "");
            }
        }
        else
        {
            // upgrade comes from the caller's check of the first chosen year only, so for later
            // years an existing month is rewritten only if that first year already had links.
            if (upgrade)
            {
                var sysAuditName = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "PT"), name, i,
                    tempYear);

                var sysAuditNameEN = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "EN"), name,
                    i, tempYear);

                var sysAuditNameFR = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "FR"), name,
                    i, tempYear);

                var sysAuditNameES = string.Format(Shared.Rm_GetString("ConstructedMonthlyScale0ForMonth1OfYear2", "ES"), name,
                    i, tempYear);

                TimeTrackLogic.Logic.Core.addSystemAudit(
                    AppIdentifiers.idSystemAuditTypeUpdate, sysAuditName, sysAuditNameEN, sysAuditNameFR, sysAuditNameES, EmployeeDetails.User.IdUsers.ToString(), "Portal");
                
                // The stored record is fetched and every Day value replaced; a missing record is
                // skipped but the success alert is still requested.
                var msDto = CrudService.Get<MonthScheduleDto>(Guid.Parse(idMonthSchedule));
                if (msDto != null)
                {
                    msDto.Day1 = Guid.Parse(values[0]);
                    msDto.Day2 = Guid.Parse(values[1]);
                    msDto.Day3 = Guid.Parse(values[2]);
                    msDto.Day4 = Guid.Parse(values[3]);
                    msDto.Day5 = Guid.Parse(values[4]);
                    msDto.Day6 = Guid.Parse(values[5]);
                    msDto.Day7 = Guid.Parse(values[6]);
                    msDto.Day8 = Guid.Parse(values[7]);
                    msDto.Day9 = Guid.Parse(values[8]);
                    msDto.Day10 = Guid.Parse(values[9]);
                    msDto.Day11 = Guid.Parse(values[10]);
                    msDto.Day12 = Guid.Parse(values[11]);
                    msDto.Day13 = Guid.Parse(values[12]);
                    msDto.Day14 = Guid.Parse(values[13]);
                    msDto.Day15 = Guid.Parse(values[14]);
                    msDto.Day16 = Guid.Parse(values[15]);
                    msDto.Day17 = Guid.Parse(values[16]);
                    msDto.Day18 = Guid.Parse(values[17]);
                    msDto.Day19 = Guid.Parse(values[18]);
                    msDto.Day20 = Guid.Parse(values[19]);
                    msDto.Day21 = Guid.Parse(values[20]);
                    msDto.Day22 = Guid.Parse(values[21]);
                    msDto.Day23 = Guid.Parse(values[22]);
                    msDto.Day24 = Guid.Parse(values[23]);
                    msDto.Day25 = Guid.Parse(values[24]);
                    msDto.Day26 = Guid.Parse(values[25]);
                    msDto.Day27 = Guid.Parse(values[26]);
                    msDto.Day28 = Guid.Parse(values[27]);
                    msDto.Day29 = Guid.Parse(values[28]);
                    msDto.Day30 = Guid.Parse(values[29]);
                    msDto.Day31 = Guid.Parse(values[30]);
                
                    CrudService.Update(msDto);
                }

                ShowAlertBox(Resx.MonthlyScaleSuccessfullyUpdated, "Success", "");
            }
        }
    }

    protected void ASPxCheckBoxEditAllYear_CheckedChanged(object sender, EventArgs e)
    {
        // Switching between annual and month mode lays the grid out again.
        showMonth();
    }

    protected void simpleButtonCancel_Click(object sender, EventArgs e)
    {
        // Leaves the page for the dashboard without saving.
        Page.Response.Redirect("../Common/DashboardStack.aspx");
    }

    protected void simpleButtonAddProfile_Click(object sender, EventArgs e)
    {

    }

    protected void ButtonAdicionarHorario_Click(object sender, EventArgs e)
    {
        // Opens the schedule details page, where new schedules are created.
        Response.Redirect("../Schedules/ScheduleDetails.aspx");
    }

    /// <summary>
    /// Without end date implies annual mode, so annual is forced on and locked, and the year is
    /// fixed to the current year, from which the save spans eleven years. Unticking unlocks both
    /// controls but leaves annual ticked.
    /// </summary>
    protected void ASPxCheckBoxWithoutEnd_CheckedChanged(object sender, EventArgs e)
    {
        if (ASPxCheckBoxWithoutEnd.Checked)
        {
            ASPxCheckBoxEditAllYear.Checked = true;
            ASPxCheckBoxEditAllYear.Enabled = false;

            ASPxComboBoxYear.Enabled = false;
            ASPxComboBoxYear.Value = DateTime.Now.Year;
        }
        else
        {
            ASPxCheckBoxEditAllYear.Enabled = true;
            ASPxComboBoxYear.Enabled = true;
        }

        showMonth();
    }

    protected void ASPxComboBoxEditProfile_ValueChanged(object sender, EventArgs e)
    {
        // A different profile means different stored months, so the grid is laid out again.
        showMonth();
    }

    protected void ASPxComboBoxYear_ValueChanged(object sender, EventArgs e)
    {
        // A new year changes week numbers and stored months, so the grid is laid out again.
        showMonth();
    }

    protected void comboBoxEditMonth_ValueChanged(object sender, EventArgs e)
    {
        // A new month changes the layout and the stored record, so the grid is laid out again.
        showMonth();
    }

    protected void ASPxButtonConsult_Click(object sender, EventArgs e)
    {
        // Lays the grid out again from the stored data, dropping unsaved edits in the cells.
        showMonth();
    }

    protected void ButtonAdd_Click(object sender, EventArgs e)
    {
        try
        {
            // Asks the browser to run the client function showPanel once the response loads; a
            // registration error is only logged.
            ScriptManager.RegisterStartupScript(this, GetType(), "showPanel", "showPanel();", true);
        }
        catch (Exception ex)
        {
            AppLog.Log.Error("", ex);
        }
    }

    protected void ASPxComboBoxEditProfile_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Same refresh as the value-changed handler of the profile combo box.
        showMonth();
    }

    /// <summary>
    /// Fills the current month from the profile's stored schedule of the month before. With Copy
    /// day ticked, the 31 stored values are copied day by day straight into the database; otherwise
    /// the first seven days of the source month give one value per weekday, written into the
    /// enabled grid cells but not saved. In annual mode the source is always December of the year
    /// before the chosen one.
    /// </summary>
    protected void ASPxButtonCopyScale_Click(object sender, EventArgs e)
    {
        try
        {
            // Stops when nothing is selected in the profile combo box.
            if (ASPxComboBoxEditProfile.SelectedIndex == -1 && ASPxComboBoxEditProfile.Value == null)
                return;

            //********************** FIRST STEP: Get Selected Month Year Of Profile  *******************//

            // Get selected month
            month = comboBoxEditMonth.SelectedIndex >= 0 ? comboBoxEditMonth.SelectedIndex + 1 : DateTime.Now.Month;

            // Get selected year
            year = ASPxComboBoxYear.SelectedItem != null
                ? Conversions.GetInt(ASPxComboBoxYear.Value, DateTime.Now.Year)
                : DateTime.Now.Year;

            //********************** END FIRST STEP  *******************//

            var mon = "";
            var tue = "";
            var wed = "";
            var thu = "";
            var fri = "";
            var sat = "";
            var sun = "";
            
            // First day of the selected month; the source month is one month earlier. Example:
            // month 1 gives month 12 of the previous year, since AddMonths rolls the year back.
            var date = new DateTime(year, month, 1, 0, 0, 0);
            if (ASPxCheckBoxEditAllYear.Checked)
            {
                // Enter new all year scale
                date = new DateTime(year, 1, 1, 0, 0, 0);

                // Copy previous month schedule
                date = date.AddMonths(-1);
            }
            else
            {
                // All year scale is already entered
                date = date.AddMonths(-1);
            }

            // Link row of the source month for the same profile; the first match is used.
            var profileMonthScheduleDto = CrudService.GetByFilters<ProfileMonthScheduleDto>(
                    CrudFilter.Equal("IdProfile", Guid.Parse(selectedProfile)),
                    CrudFilter.Equal("Month", date.Month),
                    CrudFilter.Equal("Year", date.Year))
                .FirstOrDefault();


            // actualMS stays null when the source month has no link row or its record is missing,
            // and then the handler does nothing more.
            var actualMS = profileMonthScheduleDto != null
                ? CrudService.Get<MonthScheduleDto>(profileMonthScheduleDto.IdMonthSchedules)
                : null;

            if (actualMS != null)
            {
                if (ASPxCheckBoxCopyDay.Checked)
                {
                    // Only an existing record can be shared with other link rows, so the check is
                    // skipped when this month has none.
                    if (idSelectedMonthSchedule != "-1")
                    {
                        // Every link row, of any profile or month, that points at the current
                        // month's record.
                        var pmsRowsList = CrudService
                            .GetByColumn<ProfileMonthScheduleDto>(
                            Guid.Parse(idSelectedMonthSchedule),
                            "IdMonthSchedules")
                            .ToList();

                        // When more than one link row points at the current schedule, all of those
                        // link rows are deleted, the other months are linked to it again, and a
                        // fresh copy is created for this month. Editing the shared record in place
                        // would change every month linked to it.
                        if (pmsRowsList != null && pmsRowsList.Count > 1)
                        {
                            CrudService.DeleteByColumn<ProfileMonthScheduleDto>(
                            Guid.Parse(idSelectedMonthSchedule),
                            "IdMonthSchedules");

                            // Every deleted link except this profile's link for this month and
                            // year is written back unchanged.
                            foreach (var pms in pmsRowsList)
                                if (!(pms.IdProfile == Guid.Parse(selectedProfile) && pms.Month == month && pms.Year == year))
                                    CrudService.Add(new ProfileMonthScheduleDto()
                                    {
                                        Year = pms.Year,
                                        Month = pms.Month,
                                        IdProfile = pms.IdProfile,
                                        IdMonthSchedules = pms.IdMonthSchedules
                                    });

                            // -1 sends control to the creation branch below, which links this
                            // month to a fresh record instead of the shared one.
                            idSelectedMonthSchedule = "-1";
                        }
                    }

                    // No record of its own for this month: create a copy of the source record,
                    // link it and audit a create.
                    if (idSelectedMonthSchedule == "-1")
                    {
                        var checkBoxOptions = "";
                        var checkBoxOptionsEN = "";
                        var checkBoxOptionsFR = "";
                        var checkBoxOptionsES = "";
                        
                        if (ASPxCheckBoxEditAllYear.Checked)
                        {
                            checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("Annual", "PT") + " ; ";
                            checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("Annual", "EN") + " ; ";
                            checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("Annual", "FR") + " ; ";
                            checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("Annual", "ES") + " ; ";
                        }
                        
                        if (ASPxCheckBoxCopyDay.Checked)
                        {
                            checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("CopyDay", "PT") + " ; ";
                            checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("CopyDay", "EN") + " ; ";
                            checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("CopyDay", "FR") + " ; ";
                            checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("CopyDay", "ES") + " ; ";
                        }

                        if (ASPxCheckBoxWithoutEnd.Checked)
                        {
                            checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("WithouEndDate", "PT") + " ; ";
                            checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("WithouEndDate", "EN") + " ; ";
                            checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("WithouEndDate", "FR") + " ; ";
                            checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("WithouEndDate", "ES") + " ; ";
                        }

                        // SelectedItem.Text throws if no profile item is selected; the outer catch
                        // logs it.
                        var sysAuditNamePT = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "PT"), ASPxComboBoxEditProfile.SelectedItem.Text,
                            month, year, checkBoxOptions);

                        var sysAuditNameEN = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "EN"), ASPxComboBoxEditProfile.SelectedItem.Text,
                                month, year, checkBoxOptionsEN);

                        var sysAuditNameFR = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "FR"), ASPxComboBoxEditProfile.SelectedItem.Text,
                                month, year, checkBoxOptionsFR);

                        var sysAuditNameES = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "ES"), ASPxComboBoxEditProfile.SelectedItem.Text,
                                month, year, checkBoxOptionsES);
                        
                        TimeTrackLogic.Logic.Core.addSystemAudit(
                            AppIdentifiers.idSystemAuditTypeCreate, sysAuditNamePT, 
                                sysAuditNameEN, sysAuditNameFR, sysAuditNameES,
                                EmployeeDetails.User.IdUsers.ToString(), "Portal");
                        
                        // Copy Day to day
                        var mdto = new MonthScheduleDto
                        {
                            Day1 = actualMS.Day1,
                            Day2 = actualMS.Day2,
                            Day3 = actualMS.Day3,
                            Day4 = actualMS.Day4,
                            Day5 = actualMS.Day5,
                            Day6 = actualMS.Day6,
                            Day7 = actualMS.Day7,
                            Day8 = actualMS.Day8,
                            Day9 = actualMS.Day9,
                            Day10 = actualMS.Day10,
                            Day11 = actualMS.Day11,
                            Day12 = actualMS.Day12,
                            Day13 = actualMS.Day13,
                            Day14 = actualMS.Day14,
                            Day15 = actualMS.Day15,
                            Day16 = actualMS.Day16,
                            Day17 = actualMS.Day17,
                            Day18 = actualMS.Day18,
                            Day19 = actualMS.Day19,
                            Day20 = actualMS.Day20,
                            Day21 = actualMS.Day21,
                            Day22 = actualMS.Day22,
                            Day23 = actualMS.Day23,
                            Day24 = actualMS.Day24,
                            Day25 = actualMS.Day25,
                            Day26 = actualMS.Day26,
                            Day27 = actualMS.Day27,
                            Day28 = actualMS.Day28,
                            Day29 = actualMS.Day29,
                            Day30 = actualMS.Day30,
                            Day31 = actualMS.Day31
                        };

                        // The copy is a new record, so later edits to the source month do not
                        // reach it.
                        CrudService.Add(mdto);

                        idSelectedMonthSchedule = mdto.IdMonthSchedules.ToString();

                        if (selectedProfile != "-1" && idSelectedMonthSchedule != "-1")
                        {

                            CrudService.Add(new ProfileMonthScheduleDto()
                            {
                                Year = year,
                                Month = month,
                                IdProfile = Guid.Parse(selectedProfile),
                                IdMonthSchedules = Guid.Parse(idSelectedMonthSchedule)
                            });
                        }

                        // Lays the month out again so the grid shows the copied values.
                        monthChanged();
                    }
                    else
                    {
                        // The month has its own record: audit an update and overwrite its 31
                        // values with the source month's.
                        var checkBoxOptions = "";
                        var checkBoxOptionsEN = "";
                        var checkBoxOptionsFR = "";
                        var checkBoxOptionsES = "";
                        
                        if (ASPxCheckBoxEditAllYear.Checked)
                        {
                            checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("Annual", "PT") + " ; ";
                            checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("Annual", "EN") + " ; ";
                            checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("Annual", "FR") + " ; ";
                            checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("Annual", "ES") + " ; ";
                        }

                        if (ASPxCheckBoxCopyDay.Checked)
                        {
                            checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("CopyDay", "PT") + " ; ";
                            checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("CopyDay", "EN") + " ; ";
                            checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("CopyDay", "FR") + " ; ";
                            checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("CopyDay", "ES") + " ; ";
                        }

                        if (ASPxCheckBoxWithoutEnd.Checked)
                        {
                            checkBoxOptions = checkBoxOptions + Shared.Rm_GetString("WithouEndDate", "PT") + " ; ";
                            checkBoxOptionsEN = checkBoxOptionsEN + Shared.Rm_GetString("WithouEndDate", "EN") + " ; ";
                            checkBoxOptionsFR = checkBoxOptionsFR + Shared.Rm_GetString("WithouEndDate", "FR") + " ; ";
                            checkBoxOptionsES = checkBoxOptionsES + Shared.Rm_GetString("WithouEndDate", "ES") + " ; ";
                        }

                        var sysAuditNamePT = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "PT"), ASPxComboBoxEditProfile.SelectedItem.Text,
                            month, year, checkBoxOptions);

                        var sysAuditNameEN = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "EN"), ASPxComboBoxEditProfile.SelectedItem.Text,
                                month, year, checkBoxOptionsEN);

                        var sysAuditNameFR = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "FR"), ASPxComboBoxEditProfile.SelectedItem.Text,
                                month, year, checkBoxOptionsFR);

                        var sysAuditNameES = string.Format(Shared.Rm_GetString("CopyMonthlyScale", "ES"), ASPxComboBoxEditProfile.SelectedItem.Text,
                                month, year, checkBoxOptionsES);

                        TimeTrackLogic.Logic.Core.addSystemAudit(
                            AppIdentifiers.idSystemAuditTypeUpdate, sysAuditNamePT, 
                                sysAuditNameEN, sysAuditNameFR, sysAuditNameES,
                                EmployeeDetails.User.IdUsers.ToString(), "Portal");

                        // A missing record is skipped; the grid is still laid out again below.
                        var msDto =
                            CrudService.Get<MonthScheduleDto>(Guid.Parse(idSelectedMonthSchedule));
                        if (msDto != null)
                        {
                            msDto.Day1 = actualMS.Day1;
                            msDto.Day2 = actualMS.Day2;
                            msDto.Day3 = actualMS.Day3;
                            msDto.Day4 = actualMS.Day4;
                            msDto.Day5 = actualMS.Day5;
                            msDto.Day6 = actualMS.Day6;
                            msDto.Day7 = actualMS.Day7;
                            msDto.Day8 = actualMS.Day8;
                            msDto.Day9 = actualMS.Day9;
                            msDto.Day10 = actualMS.Day10;
                            msDto.Day11 = actualMS.Day11;
                            msDto.Day12 = actualMS.Day12;
                            msDto.Day13 = actualMS.Day13;
                            msDto.Day14 = actualMS.Day14;
                            msDto.Day15 = actualMS.Day15;
                            msDto.Day16 = actualMS.Day16;
                            msDto.Day17 = actualMS.Day17;
                            msDto.Day18 = actualMS.Day18;
                            msDto.Day19 = actualMS.Day19;
                            msDto.Day20 = actualMS.Day20;
                            msDto.Day21 = actualMS.Day21;
                            msDto.Day22 = actualMS.Day22;
                            msDto.Day23 = actualMS.Day23;
                            msDto.Day24 = actualMS.Day24;
                            msDto.Day25 = actualMS.Day25;
                            msDto.Day26 = actualMS.Day26;
                            msDto.Day27 = actualMS.Day27;
                            msDto.Day28 = actualMS.Day28;
                            msDto.Day29 = actualMS.Day29;
                            msDto.Day30 = actualMS.Day30;
                            msDto.Day31 = actualMS.Day31;
                        
                            CrudService.Update(msDto);
                        }

                        monthChanged();
                    }
                }
                else
                {
                    // Iterates days of the week starting with the same day of the week as the first day of the month until all MS day are set
                    for (var i = 0; i < 1; i++)
                    {
                        // The loop body runs once. Days 1 to 7 of the source month cover each
                        // weekday exactly once, so each of mon to sun gets the value of that
                        // weekday's first day. Example: if the source month starts on a Thursday,
                        // Day1 goes to thu, Day5 to mon and Day7 to wed.
                        date = new DateTime(date.Year, date.Month, 1, 0, 0, 0);

                        // Descobre o dia da semana e assigna a string
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                mon = actualMS.Day1.ToString();
                                break;
                            case DayOfWeek.Tuesday:
                                tue = actualMS.Day1.ToString();
                                break;
                            case DayOfWeek.Wednesday:
                                wed = actualMS.Day1.ToString();
                                break;
                            case DayOfWeek.Thursday:
                                thu = actualMS.Day1.ToString();
                                break;
                            case DayOfWeek.Friday:
                                fri = actualMS.Day1.ToString();
                                break;
                            case DayOfWeek.Saturday:
                                sat = actualMS.Day1.ToString();
                                break;
                            case DayOfWeek.Sunday:
                                sun = actualMS.Day1.ToString();
                                break;
                        }

                        date = new DateTime(date.Year, date.Month, 2, 0, 0, 0);
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                mon = actualMS.Day2.ToString();
                                break;
                            case DayOfWeek.Tuesday:
                                tue = actualMS.Day2.ToString();
                                break;
                            case DayOfWeek.Wednesday:
                                wed = actualMS.Day2.ToString();
                                break;
                            case DayOfWeek.Thursday:
                                thu = actualMS.Day2.ToString();
                                break;
                            case DayOfWeek.Friday:
                                fri = actualMS.Day2.ToString();
                                break;
                            case DayOfWeek.Saturday:
                                sat = actualMS.Day2.ToString();
                                break;
                            case DayOfWeek.Sunday:
                                sun = actualMS.Day2.ToString();
                                break;
                        }

                        date = new DateTime(date.Year, date.Month, 3, 0, 0, 0);
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                mon = actualMS.Day3.ToString();
                                break;
                            case DayOfWeek.Tuesday:
                                tue = actualMS.Day3.ToString();
                                break;
                            case DayOfWeek.Wednesday:
                                wed = actualMS.Day3.ToString();
                                break;
                            case DayOfWeek.Thursday:
                                thu = actualMS.Day3.ToString();
                                break;
                            case DayOfWeek.Friday:
                                fri = actualMS.Day3.ToString();
                                break;
                            case DayOfWeek.Saturday:
                                sat = actualMS.Day3.ToString();
                                break;
                            case DayOfWeek.Sunday:
                                sun = actualMS.Day3.ToString();
                                break;
                        }

                        date = new DateTime(date.Year, date.Month, 4, 0, 0, 0);
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                mon = actualMS.Day4.ToString();
                                break;
                            case DayOfWeek.Tuesday:
                                tue = actualMS.Day4.ToString();
                                break;
                            case DayOfWeek.Wednesday:
                                wed = actualMS.Day4.ToString();
                                break;
                            case DayOfWeek.Thursday:
                                thu = actualMS.Day4.ToString();
                                break;
                            case DayOfWeek.Friday:
                                fri = actualMS.Day4.ToString();
                                break;
                            case DayOfWeek.Saturday:
                                sat = actualMS.Day4.ToString();
                                break;
                            case DayOfWeek.Sunday:
                                sun = actualMS.Day4.ToString();
                                break;
                        }

                        date = new DateTime(date.Year, date.Month, 5, 0, 0, 0);
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                mon = actualMS.Day5.ToString();
                                break;
                            case DayOfWeek.Tuesday:
                                tue = actualMS.Day5.ToString();
                                break;
                            case DayOfWeek.Wednesday:
                                wed = actualMS.Day5.ToString();
                                break;
                            case DayOfWeek.Thursday:
                                thu = actualMS.Day5.ToString();
                                break;
                            case DayOfWeek.Friday:
                                fri = actualMS.Day5.ToString();
                                break;
                            case DayOfWeek.Saturday:
                                sat = actualMS.Day5.ToString();
                                break;
                            case DayOfWeek.Sunday:
                                sun = actualMS.Day5.ToString();
                                break;
                        }

                        date = new DateTime(date.Year, date.Month, 6, 0, 0, 0);
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                mon = actualMS.Day6.ToString();
                                break;
                            case DayOfWeek.Tuesday:
                                tue = actualMS.Day6.ToString();
                                break;
                            case DayOfWeek.Wednesday:
                                wed = actualMS.Day6.ToString();
                                break;
                            case DayOfWeek.Thursday:
                                thu = actualMS.Day6.ToString();
                                break;
                            case DayOfWeek.Friday:
                                fri = actualMS.Day6.ToString();
                                break;
                            case DayOfWeek.Saturday:
                                sat = actualMS.Day6.ToString();
                                break;
                            case DayOfWeek.Sunday:
                                sun = actualMS.Day6.ToString();
                                break;
                        }

                        date = new DateTime(date.Year, date.Month, 7, 0, 0, 0);
                        switch (date.DayOfWeek)
                        {
                            case DayOfWeek.Monday:
                                mon = actualMS.Day7.ToString();
                                break;
                            case DayOfWeek.Tuesday:
                                tue = actualMS.Day7.ToString();
                                break;
                            case DayOfWeek.Wednesday:
                                wed = actualMS.Day7.ToString();
                                break;
                            case DayOfWeek.Thursday:
                                thu = actualMS.Day7.ToString();
                                break;
                            case DayOfWeek.Friday:
                                fri = actualMS.Day7.ToString();
                                break;
                            case DayOfWeek.Saturday:
                                sat = actualMS.Day7.ToString();
                                break;
                            case DayOfWeek.Sunday:
                                sun = actualMS.Day7.ToString();
                                break;
                        }
                    }

                    // Falls back to the default schedule id for a weekday that received no value.
                    if (mon == "") mon = AppIdentifiers.idSchedules.ToString();
                    if (tue == "") tue = AppIdentifiers.idSchedules.ToString();
                    if (wed == "") wed = AppIdentifiers.idSchedules.ToString();
                    if (thu == "") thu = AppIdentifiers.idSchedules.ToString();
                    if (fri == "") fri = AppIdentifiers.idSchedules.ToString();
                    if (sat == "") sat = AppIdentifiers.idSchedules.ToString();
                    if (sun == "") sun = AppIdentifiers.idSchedules.ToString();


                    // Only enabled cells, the days of the displayed month or the annual pattern
                    // cells, receive the copied weekday value; nothing is stored until the save
                    // button is used.
                    foreach (ASPxComboBox arr in mondays)
                        if (arr.Enabled)
                            arr.Value = Guid.Parse(mon);

                    foreach (ASPxComboBox arr in tuesdays)
                        if (arr.Enabled)
                            arr.Value = Guid.Parse(tue);

                    foreach (ASPxComboBox arr in wednesdays)
                        if (arr.Enabled)
                            arr.Value = Guid.Parse(wed);

                    foreach (ASPxComboBox arr in thursdays)
                        if (arr.Enabled)
                            arr.Value = Guid.Parse(thu);

                    foreach (ASPxComboBox arr in fridays)
                        if (arr.Enabled)
                            arr.Value = Guid.Parse(fri);

                    foreach (ASPxComboBox arr in saturdays)
                        if (arr.Enabled)
                            arr.Value = Guid.Parse(sat);

                    foreach (ASPxComboBox arr in sundays)
                        if (arr.Enabled)
                            arr.Value = Guid.Parse(sun);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure, including Guid.Parse on selectedProfile or a missing selected item, is
            // logged and the page is left as it is.
            AppLog.Log.Error("", ex);
        }
    }

    protected void ASPxButtonRefreshProfile_Click(object sender, EventArgs e)
    {
        // Clears and rebinds the profile items so that profiles changed elsewhere appear without
        // reloading the page.
        loadProfiles();
    }
}
