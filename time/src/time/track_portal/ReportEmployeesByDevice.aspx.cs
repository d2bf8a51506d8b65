/*
 * Builds a report of employee movements for the devices chosen in a drop-down list box, over a
 * date range and for the employees picked in the selection tree or, for a user limited to their
 * own data, for that user alone. Page_Load checks the permission and, on the first request,
 * restores the saved date filters and fills the device list through InitData. The button handler
 * audits the request, checks the filters, turns the selections into quoted id lists and passes
 * them to logicReportEmployeesByDevice.ConsultData. The tables and total it returns go into the
 * result, selectedDevices and totalFinal fields, and GenerateReport reads those fields to show the
 * report in the document viewer, or an alert when there are no rows.
 */
using Resources = track.resources.Resources;
namespace time.track_portal
{
    using global::track.application;
    using global::track.application.Interfaces;
    using global::track.application.Logic;
    using global::track.application.Reporting;
    using global::track.domain;
    using global::track.infrastructure.logging;
    using global::track.infrastructure.reporting.XtraReports;
    using global::track.resources.Resources.Localization;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI;
    using DevExpress.Web;
    using DevExpress.XtraReports.Web;
    using System.Resources;
    using System.Linq;

    public partial class ReportEmployeesByDevice : BasePageExtended
    {

        #region Load Events

        /// <summary>
        /// Returns before any other work when the access check fails, so no labels, audit or data
        /// are set up on that request.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {

            // Validation of Functionality Permissions
            if (!ValidateUserAccess(AppIdentifiers.idFunctionstimetrackPortalReportsAccumulatedPerWeek))
            {
                return;
            }

            // Runs on every request, postbacks and callbacks included, so the labels are set again
            // each time and not only on the first load.
            loadLanguageResources();

            // The audit, the date restore and the data binding run only on the first request, so
            // later postbacks keep the filter values the user entered.
            if (!IsCallback && !IsPostBack)
            {

                AddViewPageAudit("ReportEmployeesByDevice", "");

                // Start and end dates come from the filters stored on EmployeeDetails, which the
                // button handler writes back, so a return visit shows the last range used.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                InitData();
            }

        }

        private void loadLanguageResources()
        {

            UpdateBreadcrumbText(Resources.Localization.Resx.Devices, Resources.Localization.Resx.MovementsPerDeviceWeekly);
            SetActiveMenuItems("ParentDevices", "MovementsPerDeviceWeekly");

            PageHeaderLabel.Text = Resources.Localization.Resx.MovementsPerDeviceWeekly;
            ASPxLabel4.Text = Resources.Localization.Resx.Employees + ":";
            ASPxLabel1.Text = Resources.Localization.Resx.Devices + ":";
            ASPxLabel3.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxButtonReport.Text = Resources.Localization.Resx.SeeReport;

        }

        #endregion

        #region Methods

        /// <summary>
        /// Hides the employee tree for own-data users, sets up empty result and selectedDevices
        /// tables with their column layouts, and binds the device list.
        /// </summary>
        private void InitData()
        {

            // A user whose role is limited to own data cannot pick employees; the click handler
            // then uses that user's own employee id and department instead of the tree.
            if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
            {
                SelectionTree.TreeDeps.Enabled = false;
                SelectionTree.TreeDeps.Visible = false;
                SelectionTree.DdNodes.Visible = false;
                ASPxLabel4.Visible = false;
            }

            // Empty table with the column layout of the report rows; the click handler replaces it
            // with the table from ConsultData before GenerateReport reads it.
            result = new DataTable();

                result.Columns.Add("idEmployee", typeof(String));
                result.Columns.Add("number", typeof(int));
                result.Columns.Add("name", typeof(String));
                result.Columns.Add("depName", typeof(String));
                result.Columns.Add("date", typeof(String));
                result.Columns.Add("weekDayName", typeof(String));
                result.Columns.Add("weekCalc", typeof(int));
                result.Columns.Add("movEntry1", typeof(String));
                result.Columns.Add("movExit1", typeof(String));
                result.Columns.Add("movEntry2", typeof(String));
                result.Columns.Add("movExit2", typeof(String));
                result.Columns.Add("movEntry3", typeof(String));
                result.Columns.Add("movExit3", typeof(String));
                result.Columns.Add("movEntry4", typeof(String));
                result.Columns.Add("movExit4", typeof(String));
                result.Columns.Add("movEntry5", typeof(String));
                result.Columns.Add("movExit5", typeof(String));
                result.Columns.Add("expectedHours", typeof(String));
                result.Columns.Add("efectiveHours", typeof(String));
                result.Columns.Add("extraHours", typeof(String));
                result.Columns.Add("late", typeof(String));
                result.Columns.Add("extraInfo", typeof(String));
                result.Columns.Add("absenceInfo", typeof(String));
                result.Columns.Add("hasErrors", typeof(String));
                result.Columns.Add("HoursExpectedWork", typeof(float));
                result.Columns.Add("HoursEfectiveWork", typeof(float));
                result.Columns.Add("HoursLateTime", typeof(float));
                result.Columns.Add("HoursExtra", typeof(float));

            // Holds employee columns (id, number, name, department); the click handler replaces it
            // with the employees table returned by ConsultData.
            selectedDevices = new DataTable();
                selectedDevices.Columns.Add("idEmployee", typeof(String));
                selectedDevices.Columns.Add("number", typeof(String));
                selectedDevices.Columns.Add("name", typeof(String));
                selectedDevices.Columns.Add("depName", typeof(String));

            // The list box sits inside the drop-down edit, so it is looked up by the ID "listBox";
            // the cast needs that control to be an ASPxListBox, and a missing control makes the
            // next line throw NullReferenceException.
            ASPxListBox listBoxDevices = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

            listBoxDevices.Items.Clear();
            // Each item's value is the device's IdDevices and its text is the name, and the click
            // handler reads both back as the dictionary key and value.
            listBoxDevices.DataSource = TimeTrackLogic.Logic.EmployeeDetails.DeviceEnabledWithoutSystemList;
            listBoxDevices.ValueField = "IdDevices";
            listBoxDevices.TextField = "name";
            listBoxDevices.DataBind();

        }

        /// <summary>
        /// Needs the result, selectedDevices and totalFinal fields set by the click handler; a null
        /// or empty result hides the viewer and shows an info alert instead of a report.
        /// </summary>
        private void GenerateReport()
        {
            if (result == null || result.Rows.Count == 0)
            {
                ASPxWebDocumentViewer1.Visible = false;
                ShowAlertBox(Resources.Localization.Resx.ThereArentDataToGenerateTheReport, "Info", "");
                return;
            }

            // The report receives the employees table, the rows, the total from ConsultData, the
            // raw date edit values (not the midnight and 23:59:59 bounds used for the query), the
            // title and the brand configuration.
            XtraReportEmployeesByDevice xtraReportEmployeesByDevice = new XtraReportEmployeesByDevice(TimeTrackLogic.Logic);
            xtraReportEmployeesByDevice.addData(selectedDevices, result, totalFinal, ASPxDateEdit1.Date, ASPxDateEdit2.Date, Resources.Localization.Resx.MovementsPerDeviceWeekly, TimeTrackLogic.BrandConfig);

            ASPxWebDocumentViewer1.Visible = true;
            CachedReportSourceWeb cs = new CachedReportSourceWeb(xtraReportEmployeesByDevice);
            ASPxWebDocumentViewer1.OpenReport(cs);
        }

        #endregion

        #region Button Events

        /// <summary>
        /// Audits the request, checks the dates and the device selection, queries the data and
        /// builds the report; any exception inside the try block is only logged, with no alert to
        /// the user.
        /// </summary>
        protected void ButtonGenerateReport_Click(object sender, EventArgs e)
        {

            //Auditoria Visualização do relatorio
            String strNamePT = Shared.Rm_GetString("ConsultReport", "PT");
            // One audit text per language: each ConsultReport format string gets the report name
            // in that language, the drop-down text and both date texts as its arguments 0 to 3.
            String strNameEN = Shared.Rm_GetString("ConsultReport", "EN");
            String strNameFR = Shared.Rm_GetString("ConsultReport", "FR");
            String strNameES = Shared.Rm_GetString("ConsultReport", "ES");

            String strReport = string.Format(Shared.Rm_GetString("ReportEmployeesByDevice", "PT"));
            String strReportPT = string.Format(strNamePT, strReport, ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            strReport = string.Format(Shared.Rm_GetString("ReportEmployeesByDevice", "EN"));
            String strReportEN = string.Format(strNameEN, strReport, ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            strReport = string.Format(Shared.Rm_GetString("ReportEmployeesByDevice", "FR"));
            String strReportFR = string.Format(strNameFR, strReport, ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            strReport = string.Format(Shared.Rm_GetString("ReportEmployeesByDevice", "ES"));
            String strReportES = string.Format(strNameES, strReport, ASPxDropDownEdit1.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            // The audit is written before the date and device checks and outside the try block, so
            // it is recorded even for requests rejected below, and an exception here is not caught
            // by the handler's catch.
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, strReportPT, strReportEN, strReportFR, strReportES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            //Validar se a data Inicial é menor que a final
            if (ASPxDateEdit1.Date > ASPxDateEdit2.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // Guarda filtros
            try 
            {

                // Filters are saved before the device check, so the dates carry over to the next
                // page load even when the request stops for lack of a device.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                // Devices
                ASPxListBox listBoxDevices = (ASPxListBox)ASPxDropDownEdit1.FindControl("listBox");

                // At least one device is required; with none the handler returns before any query
                // and leaves the result fields untouched.
                if (listBoxDevices.SelectedItems.Count == 0)
                {
                    ShowAlertBox(Resources.Localization.Resx.YouMustSelectADevice, "Error", "");
                    return;
                }

                result = new DataTable();
                selectedDevices = new DataTable();

                DateTime startDate = ASPxDateEdit1.Date;
                DateTime endDate = ASPxDateEdit2.Date;
                // Widens the range to whole days: the start moves to 00:00:00 and the end to
                // 23:59:59 of its day, so a start picked at 14:30 still covers that morning.
                startDate = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
                endDate = new DateTime(endDate.Year, endDate.Month, endDate.Day, 23, 59, 59);

                string selectedDevice = "";
                Dictionary<String, String> listOfDevices = new Dictionary<String, String>();
                // Builds two forms of the selection: a dictionary from device value to text, where
                // a repeated value would make Add throw, and a comma-separated list of quoted
                // values, so values 3 and 7 become '3', '7'.
                foreach (ListEditItem listEditItem in listBoxDevices.SelectedItems)
                {
                    listOfDevices.Add(listEditItem.Value.ToString(), listEditItem.Text);
                    selectedDevice += selectedDevice == "" ? string.Format("'{0}'", listEditItem.Value) : string.Format(", '{0}'", listEditItem.Value);
                }

                string selectedEmployee = "";
                // Distinct department ids of the chosen employees, passed to ConsultData beside
                // the employee list.
                ArrayList listOfDepartments =  new ArrayList();

                if (TimeTrackLogic.Logic.EmployeeDetails.Role.OnlyIsDataBool == true)
                {
                    // Own-data users report only on themselves: one quoted id and their own
                    // department.
                    selectedEmployee = string.Format("'{0}'", TimeTrackLogic.Logic.EmployeeDetails.Employee.IdEmployees);
                    listOfDepartments.Add(TimeTrackLogic.Logic.EmployeeDetails.Employee.IdDepartment);
                }
                else
                {
                    // With no employees picked in the tree, selectedEmployee stays empty and no
                    // department is added; no check stops the query in that case.
                    List<global::track.application.Dtos.Aggregates.EmployeeReportDto> selectedEmployees = SelectionTree.GetSelectedNodesReport();
                      
                    foreach (global::track.application.Dtos.Aggregates.EmployeeReportDto item in selectedEmployees)
                    {
                        selectedEmployee += selectedEmployee == "" ? string.Format("'{0}'", item.IdEmployees) : string.Format(", '{0}'", item.IdEmployees);

                        // Department ids are compared as strings, so several employees of one
                        // department add it only once.
                        if (!listOfDepartments.Contains(item.IdDepartment.ToString()))
                        {
                            listOfDepartments.Add(item.IdDepartment.ToString());
                        }

                    }
                }

                if (listOfDevices.Count > 0)
                {

                    DataTable dataTableReport = new DataTable();
                    DataTable dtEmployees = new DataTable();

                    // ConsultData returns the report rows, the employees table and a total through
                    // out parameters, and these replace the empty tables created just above.
                    logicReportEmployeesByDevice.ConsultData(
                                                            TimeTrackLogic.Logic,
                                                            listOfDevices,
                                                            listOfDepartments,
                                                            selectedEmployee,
                                                            selectedDevice,
                                                            startDate,
                                                            endDate,
                                                            out dataTableReport,
                                                            out dtEmployees,
                                                            out int totalOut);

                    // The three fields are set together right before GenerateReport, which reads
                    // all of them.
                    totalFinal = totalOut;
                    result = dataTableReport;
                    selectedDevices = dtEmployees;

                    GenerateReport();

                }
            }
            catch (Exception ex)
            {
                // Errors are logged with an empty message; GenerateReport is not reached, so the
                // user sees no alert.
                AppLog.Log.Error("", ex);
            }

        }

        #endregion

    }
}
