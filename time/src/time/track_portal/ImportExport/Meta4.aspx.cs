/*
 * Lets a user pick employees and a date range, fetches each employee's vacation days, merges
 * consecutive days into periods, shows them in a grid and writes them to a tab-separated download
 * file. ButtonImport_Click clears the two shared tables and calls loadData. loadData calls
 * LoadEmployeeData once per selected employee; that method passes the fetched rows through
 * JoinVacationsPeriodes, appends them to _finalresult9 and copies that table into
 * _finalresultForm6 for the grid. ButtonCreate_Click then calls BuildConfFile, which reads the
 * grid's DataSource, so a Consult has to come before Create for the file to hold any rows.
 */
using DevExpress.Web;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.infrastructure.logging;
using track.infrastructure.reporting;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class Meta4 : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // In the cloud the module check always passes; otherwise it uses the licence's
            // exportation flag, and a missing logic object or licence counts as no access. If
            // validation fails, the handler returns before any label or data is set.
            if (!ValidateUserAccess(null, (bool?)(TimeTrackLogic?.IsCloud() == true ? true : TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // The view is audited only on the first load, so postbacks from the two buttons
                // are not logged as page views.
                AddViewPageAudit("META4", "");

                // The dates come back from the filters that ButtonImport_Click stores, so the
                // range used last is shown again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On postbacks the grid gets _finalresult9 back as its data source.
                // ButtonCreate_Click and BuildConfFile read rows from this table and from the
                // grid's DataSource, so the export needs this rebinding.
                if (_finalresult9 != null)
                {
                    ASPxGridView1.DataSource = _finalresult9;
                    ASPxGridView1.DataBind();
                }
            }
        }


        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.META4);
            SetActiveMenuItems("ParentImportExport", "META4");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.META4;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
        }


        private void LoadInitialData()
        {
            // Only empty tables are built here; no rows exist until Consult is pressed.
            BuildFinalTable();
        }



        /// <summary>
        /// Creates two tables with the same seven columns. _finalresult9 collects every exported
        /// row, and _finalresultForm6 is bound to the grid after a lookup. The LoadEmployeeData and
        /// export code look columns up by these names, so renaming one means changing those lookups
        /// too.
        /// </summary>
        private void BuildFinalTable()
        {
            //Table to save all register
            _finalresult9 = new DataTable();
            // idColumn is filled from a counter that restarts at 0 for each employee in
            // LoadEmployeeData, so its values repeat across employees.
            _finalresult9.Columns.Add("idColumn", typeof(int));
            _finalresult9.Columns.Add("regType", typeof(string));
            _finalresult9.Columns.Add("numFunc", typeof(string));
            _finalresult9.Columns.Add("dateInit", typeof(string));
            _finalresult9.Columns.Add("dateEnd", typeof(string));
            _finalresult9.Columns.Add("typeF", typeof(string));
            _finalresult9.Columns.Add("name", typeof(string));

            //Table to pass to grid
            _finalresultForm6 = new DataTable();
            _finalresultForm6.Columns.Add("idColumn", typeof(int));
            _finalresultForm6.Columns.Add("regType", typeof(string));
            _finalresultForm6.Columns.Add("numFunc", typeof(string));
            _finalresultForm6.Columns.Add("dateInit", typeof(string));
            _finalresultForm6.Columns.Add("dateEnd", typeof(string));
            _finalresultForm6.Columns.Add("typeF", typeof(string));
            _finalresultForm6.Columns.Add("name", typeof(string));
        }



        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal dates pass this check, so a one-day range is allowed.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
            }
            else
            {
                // The accepted range is saved as the filter that Page_Load restores on the next
                // first load.
                TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
                TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

                // Both tables are cleared first so that a second Consult does not append to the
                // rows of the first.
                _finalresult9.Clear();
                _finalresultForm6.Clear();

                //Fill _finalresult9 with all data from service
                loadData();


                // Each language's message takes the module name, the selected nodes' text and the
                // two date texts, in that order.
                string auditMessagePT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("META4", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string auditMessageEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("META4", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string auditMessageFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("META4", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string auditMessageES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("META4", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditMessagePT, auditMessageEN, auditMessageFR, auditMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The count comes from the last copy made in LoadEmployeeData; with no selected
                // employee, or no vacation rows, it stays 0 after the clear above.
                if (_finalresultForm6.Rows.Count == 0)
                {
                    ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
                }

                // After a Consult the grid shows the copy, while Page_Load rebinds it to
                // _finalresult9 on later postbacks; both hold the same rows at this point.
                ASPxGridView1.DataSource = _finalresultForm6;
                ASPxGridView1.DataBind();

            }

        }


        private void loadData()
        {

            // Employees are loaded in list order, so rows in the tables are grouped by employee in
            // that order.
            List<EmployeeReportDto> NodeDtoList = SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto NodeDto in NodeDtoList)
            {
                string TheIdEmployee = NodeDto.IdEmployees.ToString();

                LoadEmployeeData(TheIdEmployee);


            }



        }


        /// <summary>
        /// Fetches one employee's vacation days in the selected range, merges them into periods and
        /// appends one export row per period to _finalresult9.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            // The counter is local, so each employee's rows are numbered again from 0.
            int i = 0;
            DataTable resV = TimeTrackLogic.DbMethods.GetEmployeeDatePeriodVacations(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date);

            // After merging, each row stands for a run of consecutive days rather than a single
            // day.
            resV = JoinVacationsPeriodes(resV);

            if (resV != null && resV.Rows.Count > 0)
            {
                if (resV != null && resV.Rows.Count > 0)
                {
                    for (int j = 0; j < resV.Rows.Count; j++)
                    {
                        // An empty row is added first and then filled through the last-row index.
                        _finalresult9.Rows.Add();
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["idColumn"] = i;
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["regType"] = "44";
                        // endDate holds the fourth value that JoinVacationsPeriodes writes, which
                        // is the last day of the merged run.
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["dateInit"] = resV.Rows[j]["startDate"];
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["dateEnd"] = resV.Rows[j]["endDate"];
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["numFunc"] = resV.Rows[j]["number"];
                        _finalresult9.Rows[_finalresult9.Rows.Count - 1]["name"] = resV.Rows[j]["emplName"];
                        // typeF is "FE" when the row's old flag is true and "FA" otherwise.
                        if (Convert.ToBoolean(resV.Rows[j]["old"]) == true)
                        {
                            _finalresult9.Rows[_finalresult9.Rows.Count - 1]["typeF"] = "FE";
                        }
                        else
                        {
                            _finalresult9.Rows[_finalresult9.Rows.Count - 1]["typeF"] = "FA";
                        }
                        i++;
                    }
                }

            }

            // The copy replaces _finalresultForm6 with a full snapshot after each employee, so
            // after the loop it holds every employee's rows, not only this one's.
            _finalresultForm6 = _finalresult9.Copy();

        }

        /// <summary>
        /// Merges day rows into runs of consecutive days for the same employee and the same old
        /// flag. For example, rows for days 3, 4 and 5 and then day 7, all with old false, give one
        /// row from 3 to 5 with count 2 and one row from 7 to 7 with count 0. Rows are only
        /// compared with the row before them, so runs are found only when the input is ordered by
        /// employee and date.
        /// </summary>
        private DataTable JoinVacationsPeriodes(DataTable resV)
        {
            // Clone copies only the schema, so the positional Rows.Add calls below must follow the
            // column order of the table returned by GetEmployeeDatePeriodVacations.
            DataTable newFinalTable = resV.Clone();

            if (resV != null)
            {
                if (resV.Rows.Count > 0)
                {
                    // Row 0 seeds the first run; every field except the end date and count is kept
                    // from the first row of a run.
                    string idEmployees = resV.Rows[0]["idEmployees"].ToString();
                    string idVacations = resV.Rows[0]["idVacations"].ToString();
                    DateTime startDate = Convert.ToDateTime(resV.Rows[0]["startDate"]);
                    string observations = resV.Rows[0]["observations"].ToString();
                    int number = Convert.ToInt32(resV.Rows[0]["number"]);
                    string emplName = resV.Rows[0]["emplName"].ToString();
                    string depName = resV.Rows[0]["depName"].ToString();
                    bool old = Convert.ToBoolean(resV.Rows[0]["old"]);
                    DateTime lastStartDate = startDate;
                    int newNumber = 0;
                    // The loop starts at 1 because row 0 already opened the current run.
                    for (int c = 1; c < resV.Rows.Count; c++)
                    {

                        DateTime currentStartDate = Convert.ToDateTime(resV.Rows[c]["startDate"]);
                        bool currentOld = Convert.ToBoolean(resV.Rows[c]["old"]);
                        string currentIdEmployees = resV.Rows[c]["idEmployees"].ToString();
                        // A row extends the run only when it falls exactly one day after the last
                        // day. A duplicate date, a gap, a change of old flag or a change of
                        // employee closes the run.
                        if (lastStartDate.Date.AddDays(1) == currentStartDate.Date && old == currentOld && idEmployees == currentIdEmployees)
                        {
                            // newNumber counts the days added after the first one, so a three-day
                            // run ends with 2.
                            newNumber = newNumber + 1;
                            lastStartDate = currentStartDate;
                        }
                        else
                        {
                            // The run is written with its first start date and its last day as the
                            // end date, and the current row then opens a new run.
                            newFinalTable.Rows.Add(idEmployees, idVacations, startDate, lastStartDate, observations, number, emplName, depName, newNumber, old);

                            idEmployees = resV.Rows[c]["idEmployees"].ToString();
                            idVacations = resV.Rows[c]["idVacations"].ToString();
                            startDate = Convert.ToDateTime(resV.Rows[c]["startDate"]);
                            observations = resV.Rows[c]["observations"].ToString();
                            number = Convert.ToInt32(resV.Rows[c]["number"]);
                            emplName = resV.Rows[c]["emplName"].ToString();
                            depName = resV.Rows[c]["depName"].ToString();
                            old = Convert.ToBoolean(resV.Rows[c]["old"]);

                            lastStartDate = startDate;
                            newNumber = 0;
                        }
                    }
                    // The final open run is written after the loop, so a single input row comes
                    // back as one row with equal start and end and a count of 0.
                    newFinalTable.Rows.Add(idEmployees, idVacations, startDate, lastStartDate, observations, number, emplName, depName, newNumber, old);
                }
            }

            return newFinalTable;
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // _finalresult9 is empty before the first Consult, and after a Consult that found
            // nothing.
            if (_finalresult9.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
            }
            else
            {
                BuildConfFile();
            }

        }


        private void BuildConfFile()
        {

            try
            {

                // The file name is precise to the minute with a unique suffix, so two exports in the
                // same minute write to separate files. The text is encoded in
                // Windows-1252.
                string l_file = "META4" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".xls";

                string newFile = Path.Combine(TimeTrackLogic.DownloadsPath, l_file);
                FileHelper.EnsureDirectoryExists(newFile);
                // Passing false overwrites any existing file of the same name rather than
                // appending to it.
                StreamWriter l_write = new StreamWriter(newFile, false, System.Text.Encoding.GetEncoding(1252));
                string l_line;

                try
                {

                    string auditMessagePT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "META4");
                    string auditMessageEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "META4");
                    string auditMessageFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "META4");
                    string auditMessageES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "META4");
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, auditMessagePT, auditMessageEN, auditMessageFR, auditMessageES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                    // The rows are read from the grid's current DataSource, which Page_Load sets
                    // to _finalresult9 on postbacks.
                    DataTable myDT = (DataTable)ASPxGridView1.DataSource;


                    // The header has six titles; the two date titles are followed by double tabs,
                    // which match the empty columns left after the dates in each data row.
                    l_line = Resx.Society;
                    l_line += "\t";
                    l_line += Resx.NoEmployee.Replace("º", "");
                    l_line += "\t";
                    l_line += Resx.Name;
                    l_line += "\t";
                    l_line += Resx.StartDate;
                    l_line += "\t\t";
                    l_line += Resx.EndDate;
                    l_line += "\t\t";
                    l_line += Resx.AbsenceType;


                    l_write.WriteLine(l_line);
                    l_line = string.Empty;
                    // An empty line separates the header from the data rows.
                    l_write.WriteLine(l_line);

                    for (int i = 0; i < myDT.Rows.Count; i++)
                    {
                        // The first column, headed by the Society title, carries the regType value
                        // ("44" for every row LoadEmployeeData adds).
                        l_line = myDT.Rows[i]["regType"].ToString();
                        l_line += "\t";
                        l_line += myDT.Rows[i]["numFunc"].ToString();
                        l_line += "\t";
                        l_line += myDT.Rows[i]["name"].ToString();
                        l_line += "\t";
                        l_line += myDT.Rows[i]["dateInit"].ToString();
                        l_line += "\t\t";
                        l_line += myDT.Rows[i]["dateEnd"].ToString();
                        l_line += "\t\t";
                        l_line += myDT.Rows[i]["typeF"].ToString();


                        l_write.WriteLine(l_line);
                        l_line = string.Empty;
                    }

                    FileInfo fileInfo = new FileInfo(newFile);
                    if (fileInfo.Exists)
                    {
                        // The download URL is DownloadsUrl followed directly by the file name,
                        // with no separator added, and the script opens it in a new window when
                        // the page returns.
                        string newPath = (TimeTrackLogic.DownloadsUrl + fileInfo.Name);
                        string script = "window.open('" + newPath + "','_blank');";
                        // Register the script to be executed  
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", script, true);
                    }
                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");
                    myDT?.Dispose();
                }
                catch (Exception ex1)
                {

                    // The inner catch logs and alerts but does not rethrow, so execution continues
                    // to the Close call below.
                    AppLog.Log.Error("BuildConfFile", ex1);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                }

                if (l_write != null)
                {
                    l_write.Close();
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers failures before the writer exists, such as building the
                // path, creating the directory or opening the file.
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }

    }
}
