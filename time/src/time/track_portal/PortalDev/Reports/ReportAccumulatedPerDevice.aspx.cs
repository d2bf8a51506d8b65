/*
 * Serves a report of accumulated movements per device. The first load restores the date range
 * saved in EmployeeDetails, builds starter tables and binds the device list. Each click on the
 * report button writes an audit entry, checks the dates and the device selection, saves the dates
 * back to EmployeeDetails, and fills result and selectedDevices through
 * logicReportAccumulatedPerDevice.ConsultData. GenerateReport then passes both tables to
 * XtraReportAccumulatedPerDevice and opens it in the web document viewer.
 */
using DataLayer;
using DevExpress.Web;
using track.infrastructure.reporting.XtraReports;
using System;
using System.Collections;
using System.Data;
using track.application;
using track.application.Interfaces;
using track.application.Logic;
using track.application.Reporting;
using track.domain;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.PortalDev.Reports
{
    public partial class ReportAccumulatedPerDevice : BasePageExtended
    {
        /// <summary>
        /// Labels and breadcrumb are set on every request that passes the access check, including
        /// postbacks. The dates and InitData run only on the first GET, so a postback keeps the
        /// dates and devices the user picked.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // When access is denied the method returns at once, so no labels are set and no data
            // is prepared.
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsAccumulatedPerDevice))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("ReportAccumulatedPerDevice");
                // These dates come from the shared EmployeeDetails filters that
                // ButtonGenerateReport_Click writes, so the last range a user chose is shown again
                // here.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }
        }

        private void loadLanguageResources()
        {
            //Breadcrumb
            UpdateBreadcrumbText(Resx.Devices, Resx.ReportAccumulatedPerDevice);

            SetActiveMenuItems("ParentDevices","ReportAccumulatedPerDevice");

            //page
            PageHeaderLabel.Text = Resx.ReportAccumulatedPerDevice;
            ASPxLabel1.Text = Resx.Devices + ":";
            ASPxLabel3.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.EndDate + ":";
            ASPxButtonReport.Text = Resx.SeeReport;
        }

        private void InitData()
        {
            // This column set is only the initial layout. ButtonGenerateReport_Click replaces both
            // tables with those filled by ConsultData.
            result = new DataTable();
            result.Columns.Add("idEmployee");
            result.Columns.Add("number", typeof(int));
            result.Columns.Add("name");
            result.Columns.Add("depName");
            result.Columns.Add("date");
            result.Columns.Add("weekDayName");
            result.Columns.Add("weekCalc", typeof(int));
            result.Columns.Add("movEntry1");
            result.Columns.Add("movExit1");
            result.Columns.Add("movEntry2");
            result.Columns.Add("movExit2");
            result.Columns.Add("movEntry3");
            result.Columns.Add("movExit3");
            result.Columns.Add("movEntry4");
            result.Columns.Add("movExit4");
            result.Columns.Add("movEntry5");
            result.Columns.Add("movExit5");
            result.Columns.Add("expectedHours");
            result.Columns.Add("efectiveHours");
            result.Columns.Add("extraHours");
            result.Columns.Add("late");
            result.Columns.Add("extraInfo");
            result.Columns.Add("absenceInfo");
            result.Columns.Add("hasErrors");

            result.Columns.Add("HoursExpectedWork", typeof(float));
            result.Columns.Add("HoursEfectiveWork", typeof(float));
            result.Columns.Add("HoursLateTime", typeof(float));
            result.Columns.Add("HoursExtra", typeof(float));

            // Like result, this layout lasts only until a report is generated, when the table is
            // replaced.
            selectedDevices = new DataTable();
            selectedDevices.Columns.Add("idEmployee");
            selectedDevices.Columns.Add("number");
            selectedDevices.Columns.Add("name");
            selectedDevices.Columns.Add("depName");

            //DropDown devices
            ASPxListBox lb1 = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
            // The list box lives inside the drop-down and is found by its ID "listBox". Clearing
            // it first keeps a rebind from doubling the items.
            lb1.Items.Clear();
            lb1.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
            // IdDevices becomes each item's Value, which the click handler reads as the device id.
            lb1.ValueField = "IdDevices";
            lb1.TextField = "name";
            lb1.DataBind();
        }

        private void GenerateReport()
        {
            // A null or empty result hides the viewer and shows an info alert, so no empty report
            // is opened.
            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resx.ThereArentDataToGenerateTheReport, "Info");
                return;
            }

            XtraReportAccumulatedPerDevice report = new XtraReportAccumulatedPerDevice(TimeTrackLogic.Logic);
            // The report gets the raw date editor values, not the widened 00:00:00 to 23:59:59
            // range used for the query.
            report.addData(selectedDevices, result, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resx.ReportAccumulatedPerDevice, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;

            // The report is wrapped in a cached source before the viewer opens it.
            DevExpress.XtraReports.Web.CachedReportSourceWeb reportSourceWeb = new DevExpress.XtraReports.Web.CachedReportSourceWeb(report);
            ASPxWebDocumentViewer1.OpenReport(reportSourceWeb);
        }

        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {
            // The audit entry is written in the current language and in EN, FR and ES. It uses the
            // raw control text and is recorded before any validation, so rejected requests are
            // audited too.
            string logMessage = string.Format(Resx.ConsultReport, Resx.ReportAccumulatedPerDevice, ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string logMessageUs = string.Format(Shared.Rm_GetString("ConsultReport", "EN"), Shared.Rm_GetString("ReportAccumulatedPerDevice", "EN"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string logMessageFr = string.Format(Shared.Rm_GetString("ConsultReport", "FR"), Shared.Rm_GetString("ReportAccumulatedPerDevice", "FR"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string logMessageEs = string.Format(Shared.Rm_GetString("ConsultReport", "ES"), Shared.Rm_GetString("ReportAccumulatedPerDevice", "ES"), ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, logMessage, logMessageUs, logMessageFr, logMessageEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            // The full DateTime values are compared, so equal start and end dates pass and give a
            // one-day report.
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            try
            {
                // The filters are saved before the device check, so a request rejected for having
                // no device still updates the remembered dates.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                ASPxListBox lb = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");
                // No device selected ends the request with an error, before the previous result
                // tables are cleared.
                if (lb.SelectedItems.Count == 0)
                {
                    ShowAlertBox(Resx.YouMustSelectADevice, "Error");
                    return;
                }
                // Both tables are swapped for empty ones here. If ConsultData or a later step
                // throws, GenerateReport does not run and the fields stay empty until the next
                // successful click.
                result = new DataTable();
                selectedDevices = new DataTable();

                DateTime date1 = ASPxDateEdit1.Date;
                DateTime date2 = ASPxDateEdit2.Date;
                // The range is stretched from 00:00:00 on the start day to 23:59:59 on the end
                // day, so the whole final day is covered.
                date1 = new DateTime(date1.Year, date1.Month, date1.Day, 0, 0, 0);
                date2 = new DateTime(date2.Year, date2.Month, date2.Day, 23, 59, 59);

                // Each selected item adds its Value as a string. For example, selecting two
                // devices gives a list of two ids.
                ArrayList arrIds = new ArrayList();
                foreach (ListEditItem item in lb.SelectedItems)
                {
                    arrIds.Add(item.Value.ToString());
                }

                if (arrIds.Count > 0)
                {
                    DataTable result1 = new DataTable();
                    DataTable selectedDevices1 = new DataTable();

                    // ConsultData fills result1 and selectedDevices1 through ref parameters. The
                    // local tables are copied to the fields only after the sort step.
                    logicReportAccumulatedPerDevice.ConsultData(TimeTrackLogic.Logic, arrIds, date1, date2, ref result1, ref selectedDevices1);

                    // Sorting by date is best-effort. If the table has no date column, the
                    // exception is swallowed and the unsorted table is used.
                    try
                    {
                        var dv = result1.DefaultView;
                        dv.Sort = "date asc";
                        // ToTable returns a new table whose rows follow the view's sort order. The
                        // sorted copy replaces result1.
                        result1 = dv.ToTable();
                    }
                    catch
                    { }

                    result = result1;
                    selectedDevices = selectedDevices1;

                    // GenerateReport reads the fields set just above, so it must run after them.
                    GenerateReport();
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and no alert is shown, so the viewer keeps whatever it
                // last displayed.
                AppLog.Log.Error("", ex);
            }
        }
    }
}
