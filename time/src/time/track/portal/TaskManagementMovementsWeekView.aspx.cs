/*
 * Builds a weekly grid with one row per employee, showing each day's clock movements, who recorded
 * them, the worked hours and the tasks. loadGrid works out the employees from the role or the
 * selection tree and gets the Monday-to-Sunday window from GetStartDate. It fetches that week's
 * movements in one query, then calls PopulateDayData once for each of the seven days.
 * PopulateDayData filters the movements in memory, takes recorder names from GetEmployeeName and
 * hands the paired-hours total to AdjustHoursForBreaks. The finished table is kept in the session,
 * and Page_Load reads it back on postbacks and callbacks to rebind the grid.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using track.domain.Entities;
using track.domain;
using track.application.Dtos.Aggregates;
using track.domain.Constants;

namespace time.track.Portal
{
    public partial class TaskManagementMovementsWeekView : BasePageExtended
    {
        /// <summary>
        /// Set by loadLanguageResources on every request that passes the access check; they are
        /// public so the page markup can read them.
        /// </summary>
        public string refuse;

        public string delete;

        public string yes;

        public string no;

        /// <summary>
        /// Same access-first flow as the validation page; the week picker starts on today.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // A failed check returns before anything else, so neither the labels nor the cached
            // grid are loaded on that request.
            if (!ValidateUserAccess((Guid?)global::track.domain.AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportMovementsWeekView))
            {
                return;
            }

            loadLanguageResources();

            if (!IsCallback && !IsPostBack) //First Time
            {
                // Runs only on the first request, so later postbacks keep the chosen week; unlike
                // the validation page, the date is not taken from or saved to the employee
                // details.
                ASPxDateEditWeek.Date = DateTime.Now;

                // Only the tree dropdown and its label are hidden; loadGrid does not read the tree
                // for these users at all.
                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
                {
                    SelectionTree.DdNodes.Visible = false;
                    ASPxLabelDepartamento.Visible = false;
                }
            }

            if (IsCallback || IsPostBack)
            {
                // This session key differs from the one the validation page uses, so the two pages
                // do not overwrite each other's cached table.
                dtTaskManagementMovementsWeekView = Session["TaskManagementMovementsWeekView_dt"] as DataTable;
            }

            if (dtTaskManagementMovementsWeekView != null)
            {
                // The key is the employee id because each row holds one employee's whole week.
                ASPxGridView1.KeyFieldName = "idEmployees";
                ASPxGridView1.DataSource = dtTaskManagementMovementsWeekView;
                ASPxGridView1.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.TaskManagement, "Movimentos por semana");
            SetActiveMenuItems("ParentTaskManagement", "ReportMovimentsByWeek");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "Movimentos por semana";
            ASPxLabelDepartamento.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            ASPxButton2.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ASPxLabel3.Text = global::track.resources.Resources.Localization.Resx.Week + ":";
        
            delete = global::track.resources.Resources.Localization.Resx.DeleteQuestion;
            refuse = global::track.resources.Resources.Localization.Resx.YouWillFailTheRequestForMissingIntendsToContinue;
            yes = global::track.resources.Resources.Localization.Resx.Confirm;
            no = global::track.resources.Resources.Localization.Resx.Cancel;
        }

        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            loadGrid();
        }

        /// <summary>
        /// Stays null until loadGrid builds it or Page_Load restores it from the session; the grid
        /// is rebound only when it is non-null.
        /// </summary>
        DataTable dtTaskManagementMovementsWeekView = null;

        /// <summary>
        /// Per employee row: id, number, name, then five columns for each of the seven days in
        /// order date, movs, employees, hours, tasks, which the Rows.Add call below must follow.
        /// </summary>
        private void InitializeDataTable()
        {
            dtTaskManagementMovementsWeekView = new DataTable();

            // The table has 38 columns: these three plus five for each of the seven days.
            dtTaskManagementMovementsWeekView.Columns.Add("idEmployees", typeof(string));
            dtTaskManagementMovementsWeekView.Columns.Add("number", typeof(string));
            dtTaskManagementMovementsWeekView.Columns.Add("name", typeof(string));

            for (int i = 1; i <= 7; i++)
            {
                dtTaskManagementMovementsWeekView.Columns.Add($"date{i}", typeof(string));
                dtTaskManagementMovementsWeekView.Columns.Add($"movs{i}", typeof(string));
                dtTaskManagementMovementsWeekView.Columns.Add($"employees{i}", typeof(string));
                dtTaskManagementMovementsWeekView.Columns.Add($"hours{i}", typeof(string));
                dtTaskManagementMovementsWeekView.Columns.Add($"tasks{i}", typeof(string));
            }
        }

        private void loadGrid()
        {
            // The table is rebuilt before the selection is checked. On the early return below, the
            // empty table is neither stored nor bound, so the previous results stay on screen.
            InitializeDataTable();

            // Two forms of the same ids: a plain list for building rows and a quoted,
            // comma-separated string for the movements query.
            List<string> idEmployeesList = new List<string>();
            string queryIdEmployeesList = "";

            // Own-data users always see only themselves; others must have at least one tree node
            // selected.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool)
            {
                queryIdEmployeesList = "'" + TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString() + "'";
                idEmployeesList.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees.ToString());
            }
            else
            {
                // The check counts the tree's selected nodes, while the ids themselves come from
                // GetSelectedNodesReport.
                if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
                {
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                    return;
                }

                List<string> empsList = SelectionTree.GetSelectedNodesReport().Select(x => x.IdEmployees.ToString()).ToList();
                // Builds a quoted, comma separated list of ids for the movements query.
                queryIdEmployeesList = string.Join(", ", empsList.Select(x => "'" + x + "'"));
                idEmployeesList = empsList;
            }

            // The time of day is dropped, so a Wednesday at 15:00 gives the Monday two days
            // earlier at 00:00:00.
            DateTime startDate = GetStartDate(ASPxDateEditWeek.Date);
            // The week runs Monday 00:00:00 to Sunday 23:59:59.
            DateTime endDate = startDate.AddDays(7).AddSeconds(-1);

            // A single query covers the whole week for all selected employees; PopulateDayData
            // then splits the result by employee and day in memory.
            DataTable dtMovements = TimeTrackLogic.DbMethods.GetTaskManagementMovements(queryIdEmployeesList, startDate, endDate);

            // Rows are added in the order of this list, which is either the single own-data id or
            // the order the selection returns.
            foreach (string id in idEmployeesList)
            {
                // Employees not present in the cached employee list are left out of the grid.
                EmployeeAggregateDto employeeItem = TimeTrackLogic.Logic.EmployeeDetails.EmployeeList.FirstOrDefault(x => x.IdEmployees == Guid.Parse(id));

                if (employeeItem != null)
                {
                    string number = employeeItem.Number.ToString();
                    string employeeName = employeeItem.Name;

                    string[] dates = new string[7];
                    string[] movs = new string[7];
                    string[] times = new string[7];
                    string[] tasks = new string[7];
                    string[] employees = new string[7];

                    DateTime currentDate = startDate;

                    // Index 0 is Monday and index 6 is Sunday, because currentDate starts at the
                    // week's Monday and moves on one day per step.
                    for (int i = 0; i < 7; i++)
                    {
                        // The employee's own record is passed so AdjustHoursForBreaks can read its
                        // lunch settings and schedule.
                        PopulateDayData(id, currentDate, dtMovements, employeeItem.Employee
                            , out dates[i], out movs[i], out times[i], out tasks[i], out employees[i]);
                        currentDate = currentDate.AddDays(1);
                    }

                    // Within each day the order is date, movs, employees, times, tasks, which
                    // matches the columns date, movs, employees, hours, tasks.
                    dtTaskManagementMovementsWeekView.Rows.Add(id, number, employeeName,
                           dates[0], movs[0], employees[0], times[0], tasks[0],
                           dates[1], movs[1], employees[1], times[1], tasks[1],
                           dates[2], movs[2], employees[2], times[2], tasks[2],
                           dates[3], movs[3], employees[3], times[3], tasks[3],
                           dates[4], movs[4], employees[4], times[4], tasks[4],
                           dates[5], movs[5], employees[5], times[5], tasks[5],
                           dates[6], movs[6], employees[6], times[6], tasks[6]);
                }
            }

            // Stored so that later paging, sorting and callbacks can rebind without querying the
            // database again.
            Session["TaskManagementMovementsWeekView_dt"] = dtTaskManagementMovementsWeekView;

            ASPxGridView1.DataSource = dtTaskManagementMovementsWeekView;
            ASPxGridView1.KeyFieldName = "idEmployees";
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Returns the Monday on or before the selected date; for a Sunday it goes back six days.
        /// </summary>
        private DateTime GetStartDate(DateTime selectedDate)
        {
            // Each case steps back to Monday. The default branch is reached only for a value
            // outside the seven defined days.
            switch (selectedDate.DayOfWeek)
            {
                case DayOfWeek.Monday: return selectedDate.Date;
                case DayOfWeek.Tuesday: return selectedDate.Date.AddDays(-1);
                case DayOfWeek.Wednesday: return selectedDate.Date.AddDays(-2);
                case DayOfWeek.Thursday: return selectedDate.Date.AddDays(-3);
                case DayOfWeek.Friday: return selectedDate.Date.AddDays(-4);
                case DayOfWeek.Saturday: return selectedDate.Date.AddDays(-5);
                case DayOfWeek.Sunday: return selectedDate.Date.AddDays(-6);
                default: return selectedDate.Date;
            }
        }

        private void PopulateDayData(string employeeId, DateTime date, DataTable dtMovements, EmployeeDto employee,
                                     out string dateStr, out string movs, out string hours, out string tasks, out string employees)
        {
            // Returned even when the day has no movements, so every day column has its date filled
            // in.
            dateStr = date.ToString("yyyy-MM-dd");
            string movsTmp = string.Empty;
            TimeSpan workHoursTmp = new TimeSpan(0, 0, 0);
            string workTasksTmp = string.Empty;
            string employeesTmp = string.Empty;

            // Bounds are exclusive, so a movement at exactly 00:00:00 or 23:59:59 of the day is
            // not picked up.
            DataRow[] movSlots = dtMovements.Select(string.Format("idEmployees = '{0}' AND date > '{1:yyyy-MM-dd HH:mm:ss}' AND date < '{2:yyyy-MM-dd HH:mm:ss}'", employeeId, date, date.AddDays(1).AddSeconds(-1)));

            // Hours are paired by position in the Select result, so each odd-indexed row is
            // treated as the exit for the row before it.
            for (int i = 0; i < movSlots.Length; i++)
            {
                // Every time is followed by a separator. For an approved 08:00 and an unapproved
                // 12:00 the text is "08:00; 12:00 (P); ".
                var notApproved = Convert.ToBoolean(movSlots[i]["approved"]) ? "; " : " (P); ";

                string movementEmployeeName = GetEmployeeName(movSlots[i]);
                // The "; " is appended even when the name is empty, so movements from other
                // devices still take a slot in this column.
                employeesTmp = employeesTmp + movementEmployeeName + "; ";

                movsTmp = movsTmp + Convert.ToDateTime(movSlots[i]["date"]).ToString("HH:mm") + notApproved;

                // Same substring deduplication as the validation page: a task contained in the
                // text already built is not added again.
                if (!workTasksTmp.Contains(movSlots[i]["task"].ToString()))
                {
                    workTasksTmp += string.IsNullOrEmpty(workTasksTmp) ? movSlots[i]["task"].ToString() : " | " + movSlots[i]["task"].ToString();
                }

                // Hours add up each even/odd pair of movements; an unpaired last movement is
                // ignored. No cap on the number of movements here.
                if (i % 2 == 1)
                {
                    // Reads the previous row directly rather than a stored start time. With 08:00,
                    // 12:00, 13:00 and 17:00, i=1 adds 4:00 and i=3 adds another 4:00.
                    workHoursTmp += Convert.ToDateTime(movSlots[i]["date"]) - Convert.ToDateTime(movSlots[i - 1]["date"]);
                }
            }

            // The full movement count is passed, including an unpaired last movement, because the
            // break rules test for exactly two movements.
            AdjustHoursForBreaks(employee, movSlots.Length, date, ref workHoursTmp);

            movs = movsTmp;
            hours = workHoursTmp.ToString("hh\\:mm");
            tasks = workTasksTmp;
            employees = employeesTmp;
        }

        /// <summary>
        /// Names who recorded a movement only when it came from the device matching
        /// AppIdentifiers.idDevices; otherwise returns an empty string.
        /// </summary>
        private string GetEmployeeName(DataRow movementRow)
        {
            string movementEmployeeName = string.Empty;

            // The device and user ids are compared as strings against fixed identifiers.
            if (movementRow["device"].ToString() == AppIdentifiers.idDevices.ToString())
            {
                var userId = movementRow["idUser"].ToString();

                // Either of the two fixed user ids is labelled as administrator instead of being
                // looked up.
                if (userId == AppIdentifiers.idUsers.ToString() || userId == AppIdentifiers.idUsersLP.ToString())
                {
                    movementEmployeeName = " (Administrador) ";
                }
                else
                {
                    // Guid.Parse throws if idUser is not a valid guid.
                    UserDto movementUser = AuxiliarTables.Users.FirstOrDefault(x => x.IdUsers == Guid.Parse(userId));

                    // If no user matches, the name stays empty.
                    if (movementUser != null)
                    {
                        movementEmployeeName = movementUser.Name;

                        if (string.IsNullOrWhiteSpace(movementEmployeeName))
                        {
                            // When the user's name is blank, the name of the employee linked to
                            // that user is used instead.
                            EmployeeDto movementEmployee = AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == movementUser.IdEmployees);
                            if (movementEmployee != null)
                            {
                                movementEmployeeName = movementEmployee.Name;
                            }
                        }

                        // Names of three or more words are cut to first and last word, e.g. "Ana
                        // Maria Silva" becomes " (Ana Silva) ".
                        string[] names = movementEmployeeName.Split(' ');
                        // Names of one or two words are kept whole, so "Ana Silva" becomes " (Ana
                        // Silva) ".
                        movementEmployeeName = names.Length > 2
                            ? " (" + names[0] + " " + names[names.Length - 1] + ") "
                            : " (" + movementEmployeeName + ") ";
                    }
                }
            }

            return movementEmployeeName;
        }

        /// <summary>
        /// Subtracts the scheduled break from the day's total, only when the employee has a
        /// schedule and either always removes lunch or removes it when the day has exactly two
        /// movements.
        /// </summary>
        private void AdjustHoursForBreaks(EmployeeDto employee, int movementsCount, DateTime date, ref TimeSpan totalHours)
        {
            // The settings are stored as integers, and only the value 1 turns a rule on.
            bool removeLunchHour = employee.RemoveLunchHour == 1;
            bool removeLunchHourWithoutMoviments = employee.RemoveLunchHourWithoutMoviments == 1;

            // The schedule is fetched for this exact day, so the break can differ from one day of
            // the week to another.
            var schedule = TimeTrackLogic.Logic.Core.GetScheduleFromDate(employee.IdEmployees, date);

            if (schedule.EmployeeHasSchedule)
            {
                // With RemoveLunchHour off and the other flag on, a day with two movements loses
                // its break, but a day with four movements keeps its full total.
                if (removeLunchHour || (removeLunchHourWithoutMoviments && movementsCount == 2))
                {
                    WorkResumeDto workResumeTmp = new WorkResumeDto();
                    // The new WorkResumeDto serves only to receive BreakHoursToRemoveTimeSpan from
                    // the schedule.
                    TimeTrackLogic.Logic.Core.GetExpectedBreakTimeFromSchedule(schedule, workResumeTmp);

                    if (workResumeTmp.BreakHoursToRemoveTimeSpan.TotalMinutes > 0)
                    {
                        // With exactly two movements and less work than the schedule's minimum, no
                        // break is taken off.
                        if (schedule.NotDiscountBreakIfWorkLessThanMinutes > 0 && movementsCount == 2 &&
                            totalHours.TotalMinutes < schedule.NotDiscountBreakIfWorkLessThanMinutes)
                        {
                            return;
                        }

                        // The result never goes negative: a total at or below the break becomes
                        // zero.
                        if (totalHours - workResumeTmp.BreakHoursToRemoveTimeSpan <= new TimeSpan(0, 0, 0))
                        {
                            totalHours = new TimeSpan(0, 0, 0);
                            return;
                        }

                        // A total of 9:00 with a one-hour break gives 8:00.
                        totalHours -= workResumeTmp.BreakHoursToRemoveTimeSpan;
                    }
                }
            }
        }
    }
}
