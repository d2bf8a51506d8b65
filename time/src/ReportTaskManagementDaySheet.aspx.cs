/*
 * Produces a day sheet of task movements for a single day, grouped by day, task code and sector.
 * The click handler turns the selected tree nodes into a quoted id list and loads the movements
 * from the start of the chosen start date to one second before the next midnight. Rows lacking
 * normal hours get them computed from entry, exit, extra and break times, and the result is
 * written back to the database before grouping. The grouped table and the raw movements go to the
 * day-sheet report shown in the viewer; the end date editor only updates the stored filters.
 */
using System;
using System.Data;
using System.Web;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.Web;
using DevExpress.Web.ASPxTreeList;
using DevExpress.XtraReports.Web;
using track.infrastructure.reporting.XtraReports;
using track.infrastructure.logging;
using track.domain;
using track.domain.Helpers;

public class ReportTaskManagementDaySheet : BasePageExtended
{
    protected UpdatePanel UpdatePanel1;
    protected ASPxImage PageHeaderImage;
    protected ASPxLabel PageHeaderLabel;
    protected ASPxButton ASPxButtonReport;
    protected ASPxLabel ASPxLabelDep;
    protected SelectionTree SelectionTree;
    protected ASPxLabel ASPxLabelStartDate;
    protected ASPxDateEdit ASPxDateEditStartDate;
    protected ASPxLabel ASPxLabelEndDate;
    protected ASPxDateEdit ASPxDateEditEndDate;
    protected ASPxWebDocumentViewer ASPxWebDocumentViewer1;

    private void Page_Load(object sender, EventArgs e)
    {
        if (!ValidateUserAccess(track.domain.AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportTaskManagementDaySheet, TimeTrackLogic.fLicence.ModuleTaskManagement))
        {
            return;
        }

        loadLanguageResources();

        // Dates are taken from the stored filters only on the first request; InitData then starts
        // with an empty result table.
        if (!IsCallback && !IsPostBack)
        {
            AddViewPageAudit("HoursOfTasksBySectors", "");

            ASPxDateEditStartDate.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
            ASPxDateEditEndDate.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

            this.InitData();
        }
    }
    private void loadLanguageResources()
    {
        UpdateBreadcrumbText( track.resources.Resources.Localization.Resx.TaskManagement, "Folha do dia");
        SetActiveMenuItems("ParentTaskManagement", "ReportTaskManagementDaySheet");

        ASPxLabelDep.Text = track.resources.Resources.Localization.Resx.Tasks + ":";         
        ASPxButtonReport.Text = track.resources.Resources.Localization.Resx.Consult;
        PageHeaderLabel.Text = $"Folha do dia";
    }
    private void InitData()
    {
        resultHoursPerTaskPerSectors = new DataTable();
    }
    /// <summary>
    /// Uses the truncated TotalHours rather than Hours, so sums past a day keep counting: one day,
    /// 2 hours and 5 minutes gives "26:05".
    /// </summary>
    private static string FormatTotalHours(TimeSpan value)
    {
        return $"{(int)value.TotalHours:00}:{value.Minutes:00}";
    }
    protected void ButtonGenerateReport_Click(object sender, EventArgs e)
    {
        try
        {
            string taskIds = "";
            // Each selected node's TreeDto Id is quoted and comma-joined, e.g. "'3', '8'", for use
            // in the query.
            foreach (TreeListNode node in this.SelectionTree.TreeDeps.GetSelectedNodes())
            {
                if (taskIds != "")
                    taskIds += ", ";
                taskIds += $"'{((track.domain.Entities.TreeDto)node.DataItem).Id.ToString()}'";
            }

            // The check looks at the dropdown text, not at taskIds.
            if (string.IsNullOrEmpty(SelectionTree.DdNodes.Text))
            {
                ShowAlertBox(track.resources.Resources.Localization.Resx.YouHaveToChooseATask, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEditStartDate.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEditEndDate.Date;

            var db = TimeTrackLogic.DbMethods;

            // Only the start date is used: the range runs from 00:00:00 to 23:59:59 of that day.
            resultHoursPerTaskPerSectors = db.GetTaskManagementEmployeesOrMachinesMovements(taskIds, ASPxDateEditStartDate.Date.Date, ASPxDateEditStartDate.Date.Date.AddDays(1).AddSeconds(-1));

            if (resultHoursPerTaskPerSectors == null || resultHoursPerTaskPerSectors.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(track.resources.Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            // Grouped output with one row per day, task code and sector; the total columns are
            // kept as text.
            var report = new DataTable();
            report.Columns.Add("day", typeof(string));
            report.Columns.Add("task", typeof(string));
            report.Columns.Add("codeAuxiliar", typeof(string));
            report.Columns.Add("name", typeof(string));
            report.Columns.Add("taskObservations", typeof(string));
            report.Columns.Add("sector", typeof(string));
            report.Columns.Add("driveHours", typeof(string));
            report.Columns.Add("totalNormalHours", typeof(string));
            report.Columns.Add("totalExtraHOurs", typeof(string));
            report.Columns.Add("totalDriveHours", typeof(string));
            report.Columns.Add("observations", typeof(string));
            report.Columns.Add("employee", typeof(string));

            foreach (DataRow dr in resultHoursPerTaskPerSectors.Rows)
            {
                var entriDate = Convert.ToDateTime(dr["startDate"]);
                // An empty endDate makes exit equal to entry, so a computed duration starts from
                // zero.
                var exitDate = dr["endDate"].ToString() != "" ? Convert.ToDateTime(dr["endDate"]) : entriDate;

                // Extra, break and drive hours are stored as date-times; only their time of day is
                // used below.
                var extarHours = Convert.ToDateTime(dr["extraHours"]);
                var breakHours = Convert.ToDateTime(dr["breakHours"]);
                var driveHOurs = Convert.ToDateTime(dr["driveHours"]);

                DateTime normalHoues;

                // Missing normal hours are derived as exit minus entry minus extra minus break,
                // clamped at zero, e.g. 08:00 to 17:30 with 01:00 extra and 00:30 break gives
                // 08:00; the value is saved back on the movement so the next run reads it
                // directly.
                if (string.IsNullOrEmpty(dr["normalHours"].ToString()))
                {
                    var time = exitDate - entriDate;
                    time = time.Subtract(new TimeSpan(extarHours.Hour, extarHours.Minute, extarHours.Second)).Subtract(new TimeSpan(breakHours.Hour, breakHours.Minute, breakHours.Second));

                    if (time.TotalHours < 0)
                        time = new TimeSpan();

                    // Only the Hours, Minutes and Seconds parts of the span are kept, placed on a
                    // fixed date so the value formats like the stored ones.
                    normalHoues = new DateTime(2000, 1, 1, time.Hours, time.Minutes, time.Seconds);

                    TimeTrackLogic.DbMethods.UpdateTaskManagementEmployeesOrMachinesMovementsNormalHours(dr["idTaskManagementEmployeesOrMachinesMovements"].ToString(), normalHoues);
                }
                else
                {
                    normalHoues = Convert.ToDateTime(dr["normalHours"]);
                }
                
                // Single quotes are doubled so the values stay literal inside the Select filter
                // expression.
                var rows = report.Select(string.Format("day = '{0}' AND task = '{1}' AND sector = '{2}'", dr["day"].ToString().Replace("'", "''"), dr["code"].ToString().Replace("'", "''"), dr["sector"].ToString().Replace("'", "''")));

                if (rows.Length == 0)
                {
                    // The first movement of a group seeds its totals; drive hours fill both
                    // driveHours and totalDriveHours.
                    report.Rows.Add(
                        dr["day"].ToString(),
                        dr["code"].ToString(),
                        dr["codeAuxiliar"].ToString(),
                        dr["name"].ToString(),
                        dr["taskObservations"].ToString(),
                        dr["sector"].ToString(),
                        driveHOurs.ToString("HH:mm"),
                        normalHoues.ToString("HH:mm"),
                        extarHours.ToString("HH:mm"),
                        driveHOurs.ToString("HH:mm"),
                        dr["observations"].ToString(),
                        dr["employee"].ToString()
                    );
                }
                else
                {
                    // Later movements add to the group's totals: the stored text is converted back
                    // with Conversions.GetTimeSpanFromString, this row's time is added and
                    // FormatTotalHours writes it, e.g. 20:30 plus 05:00 becomes "25:30".
                    TimeSpan ts = Conversions.GetTimeSpanFromString(rows[0]["totalNormalHours"].ToString());
                    rows[0]["totalNormalHours"] = FormatTotalHours(ts.Add(new TimeSpan(normalHoues.Hour, normalHoues.Minute, normalHoues.Second)));

                    ts = Conversions.GetTimeSpanFromString(rows[0]["totalExtraHours"].ToString());
                    rows[0]["totalExtraHOurs"] = FormatTotalHours(ts.Add(new TimeSpan(extarHours.Hour, extarHours.Minute, extarHours.Second)));

                    ts = Conversions.GetTimeSpanFromString(rows[0]["totalDriveHours"].ToString());
                    rows[0]["totalDriveHours"] = FormatTotalHours(ts.Add(new TimeSpan(driveHOurs.Hour, driveHOurs.Minute, driveHOurs.Second)));

                    // Contains is a substring test, so observations or employees already present
                    // in the joined text are not appended again; observations join with a newline,
                    // employees with a semicolon.
                    if(!rows[0]["observations"].ToString().Contains(dr["observations"].ToString()))
                    {
                        rows[0]["observations"] = rows[0]["observations"].ToString() + "\n" + dr["observations"].ToString();
                    }

                    if (!rows[0]["employee"].ToString().Contains(dr["employee"].ToString()))
                    {
                        rows[0]["employee"] = rows[0]["employee"].ToString() + ";" + dr["employee"].ToString();
                    }
                }
            }

            var xtraReport1 = new XtraReportTaskManagementDaySheet(TimeTrackLogic.Logic);
            // The report receives both the grouped rows and the raw movement rows.
            xtraReport1.addData(report, resultHoursPerTaskPerSectors, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            var reportSourceRequestResult = new CachedReportSourceWeb(xtraReport1);
            ASPxWebDocumentViewer1.OpenReport(reportSourceRequestResult);
        }
        catch (Exception ex)
        {
            // Failures are only logged: no alert is shown and this handler leaves the viewer's
            // visibility unchanged.
            AppLog.Log.Error("", ex);
        }
    }
}
