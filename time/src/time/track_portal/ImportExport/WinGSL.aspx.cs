/*
 * Builds the WinGSL text export from extra hours and absences. ButtonImport_Click stores the
 * chosen date range and empties the two result tables. loadData then runs LoadEmployeeData for
 * each employee picked in SelectionTree, which appends one 'H' row with the summed extra hours and
 * one 'F' row per absence reason code, and _finalresult4 is bound to the grid. ButtonCreate_Click
 * needs that table to have rows, so a consult must come first. BuildConfFile then writes each grid
 * row as one fixed-layout line of a text file in a fresh downloads subfolder and opens it, and
 * both actions also write a system audit entry in four languages.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using time.track.framework;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class WinGSL : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud installations always get export access; otherwise the licence's export-module
            // flag decides, and a missing logic object or licence counts as false.
            bool? hasExportModule = (TimeTrackLogic?.IsCloud() ?? false) ? true : (TimeTrackLogic?.fLicence?.ModuleExportation ?? false);
            if (!ValidateUserAccess(null, hasExportModule))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("WinGSL");

                // The editors start from the filters kept in EmployeeDetails, which
                // ButtonImport_Click updates, so the last consulted range is shown again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // When the result table is set, it is rebound on every postback or callback. This
                // runs before the click handlers, so BuildConfFile, which reads the grid's
                // DataSource, finds the rows of the last consult.
                if (_finalresult4 != null)
                {
                    ASPxGridView1.DataSource = _finalresult4;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "WinGSL");
            SetActiveMenuItems("ParentImportExport", "WinGSL");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "WinGSL";
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Both tables get the same seven columns; _finalresult4 feeds the grid and the file, while
        /// _finalresultForm2 receives identical rows.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult4 = new DataTable();
            _finalresult4.Columns.Add("idColumn", typeof(int));
            _finalresult4.Columns.Add("regType", typeof(string));
            _finalresult4.Columns.Add("ref", typeof(string));
            _finalresult4.Columns.Add("numFunc", typeof(string));
            _finalresult4.Columns.Add("year", typeof(string));
            _finalresult4.Columns.Add("month", typeof(string));
            _finalresult4.Columns.Add("nHoras", typeof(string));

            _finalresultForm2 = new DataTable();
            _finalresultForm2.Columns.Add("idColumn", typeof(int));
            _finalresultForm2.Columns.Add("regType", typeof(string));
            _finalresultForm2.Columns.Add("ref", typeof(string));
            _finalresultForm2.Columns.Add("numFunc", typeof(string));
            _finalresultForm2.Columns.Add("year", typeof(string));
            _finalresultForm2.Columns.Add("month", typeof(string));
            _finalresultForm2.Columns.Add("nHoras", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal dates are allowed; only an end before the start is rejected.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clearing first means each consult replaces the earlier rows instead of adding to
            // them.
            _finalresult4.Clear();
            _finalresultForm2.Clear();

            loadData();

            // The same audit text is built in four languages, filled with the page name, the
            // selected tree text and both dates as displayed.
            var auditLog1 = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), "WinGSL", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var auditLog2 = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), "WinGSL", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var auditLog3 = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), "WinGSL", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var auditLog4 = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), "WinGSL", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditLog1, auditLog2, auditLog3, auditLog4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // An empty result still gets bound after the informational alert, which clears the
            // grid.
            if (_finalresult4.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            ASPxGridView1.DataSource = _finalresult4;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Each selected node leads to one LoadEmployeeData call, so rows come grouped per
            // employee in the order returned.
            var employeeIds = SelectionTree.GetSelectedNodesReport();

            foreach (var employeeId in employeeIds)
            {
                LoadEmployeeData(employeeId.IdEmployees.ToString());
            }

            // ordenar por ordem de  numFunc
            foreach (DataRow row in _finalresultForm2.Clone().Select("", "numFunc ASC"))
            {
                _finalresultForm2.Rows.Add(row.ItemArray);
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // Guid.Parse throws on a malformed id; an id with no employee in
            // AuxiliarTables.Employees adds no rows.
            Guid empId = Guid.Parse(idEmployee);
            var myid = new List<Guid> { empId };
            var empObj = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == empId);

            if (empObj == null)
                return;

            var startDate = ASPxDateEdit1.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);
            // The counter restarts at 0 for every employee, so idColumn numbers rows only within
            // one employee's block.
            int id = 0;

            var result1 = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(myid, startDate, endDate, false, false, true, true, false, false, false);
           
            if (result1 != null && result1.Count > 0)
            {
                // A single H row sums all work-resume entries, but its year and month come from
                // the first entry only, even when the range spans several months.
                var first = result1.First();
                _finalresult4.Rows.Add();
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["idColumn"] = id;
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["regType"] = "H";
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["ref"] = "HE ";
                // The '#0000' format pads the employee number to at least four digits: 42 becomes
                // 0042, while 12345 stays five digits.
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["numFunc"] = first.Employee.Number.ToString("#0000");
                var date1 = first.WorkResume.Date;
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["year"] = date1.Year.ToString();
                string mon = "";
                // The month is left-padded to two digits: 3 becomes 03, and 11 stays 11.
                if (date1.Month < 10)
                    mon += "0";
                mon += date1.Month.ToString();
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["month"] = mon;
                double total = 0;
                foreach (var res1 in result1)
                {
                    var extraHours = res1.WorkResume.ExtraHours;
                    // Only the hour, minute and second parts are used; 01:30:00 and 02:15:00 add
                    // up to 3.75, which is formatted as 003.75 with the current culture's decimal
                    // separator.
                    var ts6 = new TimeSpan(extraHours.Hour, extraHours.Minute, extraHours.Second);
                    total += ts6.TotalHours;
                }
                _finalresult4.Rows[_finalresult4.Rows.Count - 1]["nHoras"] = total.ToString("#000.00");

                _finalresultForm2.Rows.Add();
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["idColumn"] = id;
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["regType"] = "H";
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["ref"] = "HE ";
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["numFunc"] = first.Employee.Number.ToString("#0000");
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["year"] = date1.Year.ToString();
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["month"] = mon;
                _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["nHoras"] = total.ToString("#000.00");

                id++;
            }

            // Hours are summed per padded reason code, so each code yields exactly one F row.
            var reasonHours = new Dictionary<string, double>();
            var result2 = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(myid, startDate, endDate, null, 0, 1, true);
            if (result2 != null && result2.Count > 0)
            {
                foreach (var a in result2)
                {
                    var r = a.ReasonCode;
                    // Codes are right-padded with spaces to three characters to fill the 'ref'
                    // field, so 'F' becomes 'F  '; longer codes are left unchanged.
                    while (r.Length < 3)
                        r += " ";

                    double hR = 0;
                    if (reasonHours.ContainsKey(r))
                    {
                        hR = reasonHours[r];
                    }
                    else
                    {
                        reasonHours.Add(r, 0);
                    }
                    // An absence of one day or less counts its hours and minutes, and a longer one
                    // counts 8 hours per day, so 2:30 adds 2.5 and a 3-day absence adds 24.
                    if(a.Absence.NumberDays <= 1)
                    {
                        var ts6 = new TimeSpan(a.Hours, a.Minutes, 0);
                        hR += ts6.TotalHours;
                    }
                    else
                    {
                        var days = a.Absence.NumberDays;
                        hR += days * 8;
                    }
                    reasonHours[r] = hR;
                }

                // Every F row takes its year and month from the first absence's start date.
                var first = result2.FirstOrDefault();
                foreach (string reasonItem in reasonHours.Keys)
                {
                    var value = reasonHours[reasonItem];
                    _finalresult4.Rows.Add();
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["idColumn"] = id;
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["regType"] = "F";
                    var date1 = first.StartDate;
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["year"] = date1.Year.ToString();
                    string mon = "";
                    if (date1.Month < 10)
                        mon += "0";
                    mon += date1.Month.ToString();
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["month"] = mon;
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["ref"] = reasonItem;
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["numFunc"] = empObj.Number.ToString("#0000");
                    _finalresult4.Rows[_finalresult4.Rows.Count - 1]["nHoras"] = value.ToString("#000.00");

                    _finalresultForm2.Rows.Add();
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["idColumn"] = id;
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["regType"] = "F";
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["ref"] = reasonItem;
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["numFunc"] = empObj.Number.ToString("#0000");
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["year"] = date1.Year.ToString();
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["month"] = mon;
                    _finalresultForm2.Rows[_finalresultForm2.Rows.Count - 1]["nHoras"] = value.ToString("#000.00");

                    id++;
                }
            }

        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // A consult that produced rows must run first; otherwise the user sees an error and no
            // file is written.
            if (_finalresult4.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                var auditLog1 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "WinGSL");
                var auditLog2 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "WinGSL");
                var auditLog3 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "WinGSL");
                var auditLog4 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "WinGSL");
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditLog1, auditLog2, auditLog3, auditLog4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The file name holds only the current year and month without padding; each export
                // is written to its own subfolder, so a second one does not overwrite the first.
                string fileName = "WinGSL_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + ".txt";

                string companyName = "";
                // Any failure while reading or padding the name is swallowed, so the export goes
                // on with whatever prefix value was reached.
                try
                {
                    companyName = TimeTrackLogic.Logic.Parameters.ParametersDto.CompanyName;
                    // The company name becomes a four-character prefix: 'AB' is padded to 'AB  ',
                    // and a longer name is cut to its first four characters.
                    while (companyName.Length < 4)
                        companyName += " ";
                    if (companyName.Length > 4)
                        companyName = companyName.Substring(0, 4);
                }
                catch
                {
                    //ignore
                }

                // A new GUID folder per export keeps files with the same month name apart, and the
                // folder name also forms part of the download URL.
                string folder = Guid.NewGuid().ToString("N");
                string file = Path.Combine(TimeTrackLogic.DownloadsPath, folder, fileName);
                FileHelper.EnsureDirectoryExists(file);

                var writer = File.CreateText(file);
                try
                {
                    var textToDb = new System.Text.StringBuilder();
                    // Rows are read from the grid's bound table, which Page_Load rebound from
                    // _finalresult4 during this postback.
                    var table1 = (DataTable)ASPxGridView1.DataSource;
                    for (int i = 0; i < table1.Rows.Count; i++)
                    {
                        // Each line joins the company prefix, employee number, year, month, record
                        // type, 3-character reference, hours and eight zeros with no separators;
                        // for example 'AB  ', 0042, the year, 03, H, 'HE ' and 003.75 in that
                        // order.
                        textToDb.Append(companyName);
                        textToDb.Append(table1.Rows[i]["numFunc"].ToString());
                        textToDb.Append(table1.Rows[i]["year"].ToString());
                        textToDb.Append(table1.Rows[i]["month"].ToString());
                        textToDb.Append(table1.Rows[i]["regType"].ToString());
                        textToDb.Append(table1.Rows[i]["ref"].ToString());
                        // A comma decimal separator from the culture-formatted hours is turned
                        // into a dot, so the field looks the same under any culture.
                        textToDb.Append(table1.Rows[i]["nHoras"].ToString().Replace(',', '.'));
                        textToDb.Append("00000000");
                        writer.WriteLine(textToDb);
                        textToDb = new System.Text.StringBuilder();
                    }

                    //B1. performs a download of the file.
                    FileInfo t = new FileInfo(file);
                    // The file is opened in a new browser window by a startup script whose URL
                    // combines the downloads URL, the GUID folder and the file name.
                    if (t.Exists)
                    {
                        var path = TimeTrackLogic.DownloadsUrl + folder + "/" + t.Name;                        
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + path + "','_blank');", true);
                    }

                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");

                    table1?.Dispose();
                }
                catch (Exception j)
                {
                    AppLog.Log.Error("BuildConfFile", j);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                }

                // The writer is closed after both the success path and the error path of the inner
                // block, which also flushes the written lines.
                writer?.Close();
            }
            catch (Exception e)
            {
                // Failures outside the inner block, such as the audit call or creating the file,
                // end up here and show the same alert.
                AppLog.Log.Error("BuildConfFile", e);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}
