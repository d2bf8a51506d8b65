/*
 * Builds a task sheet report for the selected tasks over a date range and shows it in the page's
 * document viewer. Page_Load checks access and, on the first request only, restores the date
 * filters that the last report run saved. ButtonGenerateReport_Click reads the raw movement rows
 * and works out any missing normal hours, writing them back to the database. It then merges the
 * rows into one row per day, task and sector, accumulating hour totals as "hh:mm" strings. The
 * merged table and the raw rows both go to the XtraReport.
 */
namespace time.track_portal.TaskManagement
{
    using DataLayer;
    using DevExpress.Web.ASPxTreeList;
    using DevExpress.XtraReports.UI;
    using System;
    using System.Data;
    using System.Linq;
    using System.Web.UI;
    using time.track_portal;
    using global::track.application.Logic;
    using global::track.domain;
    using global::track.domain.Helpers;
    using global::track.domain.Enums;
    using global::track.infrastructure.logging;
    using global::track.infrastructure.reporting.XtraReports;
    using global::track.resources.Resources.Localization;

    /// <summary>
    /// Task sheet report
    /// </summary>
    public partial class ReportTaskManagementTaskSheet : BasePageExtended
    {

        #region Events

        /// <summary>
        /// On page load event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Page_Load(object sender, EventArgs e)
        {
            // When access is refused, the method returns before any labels, filters or data are
            // set up.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportTaskManagementTaskSheet, TimeTrackLogic.fLicence.ModuleTaskManagement))
            {
                return;
            }

            this.loadLanguageResources();

            // Only the first GET fills the date editors from EmployeeDetails. Postbacks keep what
            // the user typed, and the click handler writes those dates back to EmployeeDetails.
            if (!IsCallback && !IsPostBack)
            {
                this.AddViewPageAudit("HoursOfTasksBySectors", "");
                ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                this.InitData();
            }
        }

        #endregion

        #region Methods

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.TaskManagement, "Folha de tarefa");
            SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementTaskSheet");

            ASPxLabelDep.Text = Resx.Tasks + ":";

            ASPxButtonReport.Text = Resx.Consult;

            this.PageHeaderLabel.Text = "Folha de tarefa";
        }

        private void InitData()
        {
            this.resultHoursPerTaskPerSectors = new DataTable();
         }
        private static string FormatTotalHours(TimeSpan value)
        {
            // The hours are cast from TotalHours, so they can pass 24: 1 day 1 h 30 min gives
            // "25:30". Values under ten hours are zero-padded, as in "07:05".
            return $"{(int)value.TotalHours:00}:{value.Minutes:00}";
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            try
            {
                // Builds a comma-separated list of quoted ids from the tree selection, for example
                // 'a1', 'b2', and passes it to the data query as one string.
                string ids = "";

                foreach (TreeListNode node in SelectionTree.TreeDeps.GetSelectedNodes())
                {
                    if (ids != "")
                    {
                        ids += ", ";
                    }

                    ids += string.Format("'{0}'", ((global::track.domain.Entities.TreeDto)node.DataItem).Id.ToString());
                }

                // The check reads the dropdown text, not the node list, so the id string is built
                // before this test can reject the request.
                if (string.IsNullOrEmpty(((DevExpress.Web.ASPxTextEdit)SelectionTree.DdNodes).Text))
                {
                    ShowAlertBox(Resx.YouHaveToChooseATask, "Error", "");
                    return;
                }

                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

                // The range runs from midnight of the start day to 23:59:59 of the end day. An end
                // date of 10 March covers up to 10 March 23:59:59.
                resultHoursPerTaskPerSectors = TimeTrackLogic.DbMethods.GetTaskManagementEmployeesOrMachinesMovements(ids, ASPxDateEditStartDate.Date.Date, ASPxDateEditEndDate.Date.Date.AddDays(1).AddSeconds(-1));

                // A null or empty result hides the viewer, so a report from an earlier run is no
                // longer shown.
                if (resultHoursPerTaskPerSectors == null || resultHoursPerTaskPerSectors.Rows.Count == 0)
                {
                    ASPxWebDocumentViewer1.Visible = false;
                    ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info", "");
                    return;
                }

                var res = new DataTable();
                res.Columns.Add("day", typeof(String));
                res.Columns.Add("task", typeof(String));
                res.Columns.Add("codeAuxiliar", typeof(String));
                res.Columns.Add("name", typeof(String));
                res.Columns.Add("taskObservations", typeof(String));
                res.Columns.Add("sector", typeof(String));
                res.Columns.Add("driveHours", typeof(String));
                res.Columns.Add("totalNormalHours", typeof(String));
                res.Columns.Add("totalExtraHOurs", typeof(String));
                res.Columns.Add("totalDriveHours", typeof(String));
                res.Columns.Add("observations", typeof(String));
                res.Columns.Add("employee", typeof(String));

                foreach (DataRow temp in resultHoursPerTaskPerSectors.Rows)
                {
                    var startDate = Convert.ToDateTime(temp["startDate"]);
                    // An empty endDate falls back to startDate. The worked span is then zero, and
                    // after subtracting extra and break hours it goes negative and is clamped to
                    // zero below.
                    var endDate = (temp["endDate"].ToString() != "" ? Convert.ToDateTime(temp["endDate"]) : startDate);
                    var extraHours = Convert.ToDateTime(temp["extraHours"]);
                    var breakHours = Convert.ToDateTime(temp["breakHours"]);
                    var driveHours = Convert.ToDateTime(temp["driveHours"]);
                    DateTime timeNormalHours;

                    // When normalHours is empty, it is derived as (end − start) − extra − break.
                    // For example, 08:00 to 17:00 with 01:00 extra and 01:00 break gives 07:00,
                    // which is then stored back so later runs read the saved value.
                    if (string.IsNullOrEmpty(temp["normalHours"].ToString()))
                    {
                        var totalTime = (endDate - startDate);
                        totalTime = totalTime.Subtract(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second));
                        totalTime = totalTime.Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));

                        if (totalTime.TotalHours < 0)
                        {
                            totalTime = new TimeSpan();
                        }

                        // Only the hours, minutes and seconds of the span go into the time value.
                        // A span of 1 day 2 hours is therefore stored as 02:00.
                        timeNormalHours = new DateTime(2000, 1, 1, totalTime.Hours, totalTime.Minutes, totalTime.Seconds);

                        TimeTrackLogic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(temp["idTaskManagementEmployeesOrMachinesMovements"].ToString(), timeNormalHours);
                    }
                    else
                    {
                        timeNormalHours = Convert.ToDateTime(temp["normalHours"]);
                    }

                    // Rows are grouped by day, task code and sector. Single quotes are doubled so
                    // that values such as O'Neil do not break the DataTable filter expression.
                    DataRow[] dtRows = res.Select(string.Format("day = '{0}' AND task = '{1}' AND sector = '{2}'", temp["day"].ToString().Replace("'", "''"), temp["code"].ToString().Replace("'", "''"), temp["sector"].ToString().Replace("'", "''")));

                    if(dtRows.Length == 0)
                    {
                        // The first row of a group seeds its totals with its own values, so drive
                        // hours fill both the driveHours and totalDriveHours columns.
                        res.Rows.Add(temp["day"].ToString(),
                                     temp["code"].ToString(),
                                     temp["codeAuxiliar"].ToString(),
                                     temp["name"].ToString(),
                                     temp["taskObservations"].ToString(),
                                     temp["sector"].ToString(),
                                     driveHours.ToString("HH:mm"),
                                     timeNormalHours.ToString("HH:mm"),
                                     extraHours.ToString("HH:mm"),
                                     driveHours.ToString("HH:mm"),
                                     temp["observations"].ToString(),
                                     temp["employee"].ToString());
                    }
                    else
                    {
                        // Totals are kept as "hh:mm" strings and parsed back before adding.
                        // Whole hours are kept past 24, so 20:00 plus 05:00 is stored as 25:00.
                        var val = Conversions.GetTimeSpanFromString(dtRows[0]["totalNormalHours"].ToString());
                        dtRows[0]["totalNormalHours"] = FormatTotalHours(val.Add(new TimeSpan(timeNormalHours.Hour, timeNormalHours.Minute, timeNormalHours.Second)));

                        val = Conversions.GetTimeSpanFromString(dtRows[0]["totalExtraHours"].ToString());
                        dtRows[0]["totalExtraHOurs"] = FormatTotalHours(val.Add(new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second)));

                        val = Conversions.GetTimeSpanFromString(dtRows[0]["totalDriveHours"].ToString());
                        dtRows[0]["totalDriveHours"] = FormatTotalHours(val.Add(new TimeSpan(driveHours.Hour, driveHours.Minute, driveHours.Second)));

                        // Observations are added, on a new line, only when the group's text does
                        // not already contain them. The check is a substring test, so a shorter
                        // text found inside a longer one is not added again.
                        if (!dtRows[0]["observations"].ToString().Contains(temp["observations"].ToString()))
                        {
                            dtRows[0]["observations"] = dtRows[0]["observations"].ToString() + "\n" + temp["observations"].ToString();
                        }

                        // Employees are joined with ";" under the same substring rule as the
                        // observations.
                        if (!dtRows[0]["employee"].ToString().Contains(temp["employee"].ToString()))
                        {
                            dtRows[0]["employee"] = dtRows[0]["employee"].ToString() + ";" + temp["employee"].ToString();
                        }
                    }
                }

                XtraReportTaskManagementTaskSheet report = new XtraReportTaskManagementTaskSheet(TimeTrackLogic.Logic);
                // The report receives both the grouped table and the raw query rows, along with
                // the brand configuration.
                report.addData(res, resultHoursPerTaskPerSectors, TimeTrackLogic.BrandConfig);

                ASPxWebDocumentViewer1.Visible = true;

                // The report is wrapped in a cached report source before the viewer opens it.
                DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
                ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);

            }
            catch (Exception ex)
            {
                // Any exception is only logged, with an empty message. The user gets no alert, and
                // the viewer keeps its previous state.
                AppLog.Log.Error("", ex);
            }
        }
        #endregion
    }
}
