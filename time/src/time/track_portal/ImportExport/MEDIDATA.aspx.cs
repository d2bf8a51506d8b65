/*
 * Web page that gathers overtime and absence records for the employees picked in a selection tree
 * over a date range, and exports them as a pipe-separated text file. Consult (ButtonImport_Click)
 * checks the dates, saves them as the user's filters, clears two parallel DataTables and fills
 * them per employee through LoadEmployeeData, then binds the Form7 table to the grid. The two
 * tables get the same rows; they differ in the data column, which holds the raw date in one and a
 * yyyy/MM/dd string in the other. Create File (ButtonCreate_Click) refuses when the raw table is
 * empty, then BuildConfFile writes the grid's table to a file in a new downloads subfolder and
 * opens it in a new browser window. Consult and export each record a system audit entry in four
 * languages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public class MEDIDATA : BasePageExtended
    {
        protected UpdatePanel UpdatePanel1;
        protected ASPxImage PageHeaderImage;
        protected ASPxLabel PageHeaderLabel;
        protected ASPxButton ButtonImport;
        protected ASPxLabel ASPxLabel2;
        protected SelectionTree SelectionTree;
        protected ASPxLabel ASPxLabel5;
        protected ASPxDateEdit ASPxDateEdit1;
        protected ASPxLabel ASPxLabel1;
        protected ASPxDateEdit ASPxDateEdit2;
        /// <summary>
        /// Changes absence hours into whole days in both tables, and selects which audit message
        /// template the consult records.
        /// </summary>
        protected ASPxCheckBox ASPxCheckBoxSubsAlim;
        /// <summary>
        /// Its DataSource is the table BuildConfFile writes to the file, so whatever is bound here
        /// is what gets exported.
        /// </summary>
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page opens for cloud installs or for licences that include the export module;
            // otherwise ValidateUserAccess decides and the rest of the load is skipped.
            if (!ValidateUserAccess(null,
            TimeTrackLogic?.IsCloud() == true
            || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            loadLanguageResources();

            // Only the first GET records a view audit, restores the saved date filters and builds
            // the empty tables; postbacks keep the user's edits to the date boxes.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("MEDIDATA", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else if (_finalresultForm7 != null)
            {
                // On a postback the grid is rebound to the Form7 table when it exists, so the grid
                // keeps the last consult's rows.
                ASPxGridView1.DataSource = _finalresultForm7;
                ASPxGridView1.DataBind();
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.MEDIDATA);
            SetActiveMenuItems("ParentImportExport", "MEDIDATA");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.MEDIDATA;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";

            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;

            ASPxCheckBoxSubsAlim.Text = Resources.Localization.Resx.ShowOnlyFaultsWholeDays;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Creates both tables with the same six columns; ButtonImport_Click clears them, so they
        /// must exist before a consult runs.
        /// </summary>
        private void BuildFinalTable()
        {
            //idColumn
            //regType
            //ref
            //numfunc
            //data
            //nHoras

            _finalresult10 = new DataTable();

            _finalresult10.Columns.Add("idColumn", typeof(int));
            _finalresult10.Columns.Add("regType", typeof(string));
            _finalresult10.Columns.Add("ref", typeof(string));
            _finalresult10.Columns.Add("numFunc", typeof(string));
            _finalresult10.Columns.Add("data", typeof(string));
            _finalresult10.Columns.Add("nHoras", typeof(string));

            _finalresultForm7 = new DataTable();

            _finalresultForm7.Columns.Add("idColumn", typeof(int));
            _finalresultForm7.Columns.Add("regType", typeof(string));
            _finalresultForm7.Columns.Add("ref", typeof(string));
            _finalresultForm7.Columns.Add("numFunc", typeof(string));
            _finalresultForm7.Columns.Add("data", typeof(string));
            _finalresultForm7.Columns.Add("nHoras", typeof(string));
        }

        /// <summary>
        /// Runs a consult: the dates must be in order before any data is touched, and the tables
        /// are cleared so a repeated consult does not append to the earlier rows.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {            // validar datas

            if (this.ASPxDateEdit2.Date < this.ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate);
                return;
            }

            // Writing the dates back to the employee details is what lets Page_Load show the same
            // range on the next first load of the page.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

            this._finalresult10.Clear();
            this._finalresultForm7.Clear();

            loadData();

            // With the whole-days option the audit uses the ConsultFilter template with the
            // option's label as an extra argument; otherwise the ConsultMoviments template without
            // it.
            if (ASPxCheckBoxSubsAlim.Checked)
            {
                // guardar acções
                string mensagemPT = string.Format(Shared.Rm_GetString("ConsultFilter", "PT"), Shared.Rm_GetString("MEDIDATA", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ShowOnlyFaultsWholeDays", "PT"));
                string mensagemEN = string.Format(Shared.Rm_GetString("ConsultFilter", "EN"), Shared.Rm_GetString("MEDIDATA", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ShowOnlyFaultsWholeDays", "EN"));
                string mensagemFR = string.Format(Shared.Rm_GetString("ConsultFilter", "FR"), Shared.Rm_GetString("MEDIDATA", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ShowOnlyFaultsWholeDays", "FR"));
                string mensagemES = string.Format(Shared.Rm_GetString("ConsultFilter", "ES"), Shared.Rm_GetString("MEDIDATA", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text, Shared.Rm_GetString("ShowOnlyFaultsWholeDays", "ES"));
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, mensagemPT, mensagemEN, mensagemFR, mensagemES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }
            else
            {
                // guardar acções  
                string mensagemPT = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"), Shared.Rm_GetString("MEDIDATA", "PT"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string mensagemEN = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"), Shared.Rm_GetString("MEDIDATA", "EN"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string mensagemFR = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"), Shared.Rm_GetString("MEDIDATA", "FR"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                string mensagemES = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"), Shared.Rm_GetString("MEDIDATA", "ES"), SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, mensagemPT, mensagemEN, mensagemFR, mensagemES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
            }

            // The alert is informational only; the empty table is still bound so the grid shows no
            // rows.
            if (_finalresultForm7.Rows.Count == 0)
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");

            // The grid shows the Form7 table, and BuildConfFile writes the file from the grid's
            // data source. That makes the formatted string date the one that reaches the file.
            this.ASPxGridView1.DataSource = this._finalresultForm7;
            this.ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Loads rows for each employee ticked in the selection tree, in the tree's order.
        /// </summary>
        private void loadData()
        {
            List<EmployeeReportDto> employees = this.SelectionTree.GetSelectedNodesReport();

            foreach (EmployeeReportDto e in employees)
                LoadEmployeeData(e.IdEmployees.ToString());
        }

        /// <summary>
        /// Adds one overtime row per work resume and then one absence row per absence for a single
        /// employee to both tables, giving each pair of rows the same idColumn.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            // The idColumn counter starts at zero for every employee and runs on across overtime
            // and absences, so for example two overtime rows and one absence get 0, 1 and 2.
            int i = 0;

            Guid idEmp = Guid.Parse(idEmployee);

            List<Guid> list = new List<Guid>
            {
                idEmp
            };

            // Employees not found in the auxiliary list add no rows at all.
            EmployeeDto emp = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp);
            if (emp == null)
                return;

            // The start is cut to midnight, and the end goes through AppConstants.GetEndDay.
            DateTime startDate = this.ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(this.ASPxDateEdit2.Date);

            // buscar horas extraordinárias
            List<WorkResumeAggregateDto> resumes = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(list, startDate, endDate, false, false, true, true, false, false, false);
            if (resumes != null && resumes.Count > 0)
            {
                foreach (WorkResumeAggregateDto e in resumes)
                {
                    // Each row is added empty and then filled by indexing the last row, so both
                    // tables get one new row per resume.
                    _finalresult10.Rows.Add();
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["idColumn"] = i;
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["regType"] = "H";
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["ref"] = "00";
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["numFunc"] = e.Employee.Number;

                    // Data
                    DateTime dt = e.WorkResume.Date;
                    // Builds a zero-padded yyyy/MM/dd string by hand, for example month 3 and day
                    // 5 give yyyy/03/05; only the Form7 table stores this string.
                    string dat = dt.Year + "/";
                    if (dt.Month < 10)
                        dat = dat + "0";
                    dat = dat + dt.Month + "/";
                    if (dt.Day < 10)
                        dat = dat + "0";
                    dat = dat + dt.Day.ToString();

                    // The raw table gets the DateTime itself, which the string column turns into
                    // text; the column lookup "Data" matches "data" because DataTable column names
                    // are not case-sensitive.
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["Data"] = e.WorkResume.Date;

                    // nHoras
                    DateTime dtExtraHours = e.WorkResume.ExtraHours;
                    // ExtraHours is a DateTime whose time of day is the amount, so 01:30:00
                    // becomes 1.5 hours and is stored as "1.5"; the format keeps one decimal and
                    // at least one leading digit.
                    TimeSpan extraHours = new TimeSpan(dtExtraHours.Hour, dtExtraHours.Minute, dtExtraHours.Second);
                    double tmp = extraHours.TotalHours;

                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["nHoras"] = tmp.ToString("#0.0");

                    _finalresultForm7.Rows.Add();
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["idColumn"] = i;
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["regType"] = "H";
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["ref"] = "00";
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["numFunc"] = e.Employee.Number;
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["Data"] = dat;
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["nHoras"] = tmp.ToString("#0.0");

                    i++;
                }
            }



            // buscar faltas
            List<AbsenceWithReasonDto> absences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(list, startDate, endDate, null, 0, 1, true);
            if (absences != null)
            {
                foreach (AbsenceWithReasonDto e in absences)
                {

                    // Absence rows are marked "F", while overtime rows are marked "H" with the
                    // fixed ref "00".
                    _finalresult10.Rows.Add();
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["idColumn"] = i;
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["regType"] = "F";

                    // Codes of one character are padded to two, so "7" becomes "07"; longer codes
                    // are kept as they are.
                    string val = e.ReasonCode;
                    if (val.Length < 2)
                        val = "0" + val;

                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["ref"] = val;

                    // Absence rows take the employee number from the auxiliary list, whereas
                    // overtime rows take it from each resume's employee.
                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["numFunc"] = emp.Number;

                    // Data
                    DateTime dt = e.StartDate;
                    string dat = dt.Year + "/";
                    if (dt.Month < 10)
                        dat = dat + "0";
                    dat = dat + dt.Month + "/";
                    if (dt.Day < 10)
                        dat = dat + "0";
                    dat = dat + dt.Day.ToString();

                    _finalresult10.Rows[_finalresult10.Rows.Count - 1]["Data"] = e.StartDate;

                    // nHoras
                    double numHours;

                    // An absence of one day or less is measured by its hours and minutes, for
                    // example 3 h 30 m gives 3.5; longer absences count 7 hours per day, so 3 days
                    // gives 21.
                    if (e.Absence.NumberDays <= 1)
                    {
                        TimeSpan absenceHours = new TimeSpan(e.Hours, e.Minutes, 0);
                        numHours = absenceHours.TotalHours;
                    }
                    else
                        numHours = e.Absence.NumberDays * 7;


                    if (ASPxCheckBoxSubsAlim.Checked)
                    {
                        // Dividing by 7 turns hours into days, and Convert.ToInt32 rounds to a
                        // whole number, so 21 hours gives "3.0" and 14 hours gives "2.0".
                        numHours = numHours / 7.0;
                        _finalresult10.Rows[_finalresult10.Rows.Count - 1]["nHoras"] = Convert.ToInt32(numHours).ToString("#0.0");
                    }
                    else
                        _finalresult10.Rows[_finalresult10.Rows.Count - 1]["nHoras"] = numHours.ToString("#0.0");


                    _finalresultForm7.Rows.Add();
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["idColumn"] = i;
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["regType"] = "F";

                    // The reason code is padded again for the Form7 row, using the same rule as
                    // the raw row.
                    val = e.ReasonCode;
                    if (val.Length < 2)
                        val = "0" + val;

                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["ref"] = val;
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["numFunc"] = emp.Number;
                    _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["Data"] = dat;

                    // The same hours or days value goes into the Form7 row, so both tables agree
                    // on nHoras.
                    if (ASPxCheckBoxSubsAlim.Checked)
                        _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["nHoras"] = Convert.ToInt32(numHours).ToString("#0.0");
                    else
                        _finalresultForm7.Rows[_finalresultForm7.Rows.Count - 1]["nHoras"] = numHours.ToString("#0.0");

                    i++;
                }
            }
        }

        /// <summary>
        /// The guard checks the raw table, which gets the same number of rows as the Form7 table
        /// that is bound to the grid.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (this._finalresult10.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData);
                return;
            }

            BuildConfFile();
        }

        /// <summary>
        /// Records the export audit, creates the file and writes one line per grid row; the outer
        /// catch covers the audit and the file creation, and the inner catch covers the writing and
        /// the download step.
        /// </summary>
        private void BuildConfFile()
        {
            try
            {
                string mensagemPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "MEDIDATA");
                string mensagemEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "MEDIDATA");
                string mensagemFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "MEDIDATA");
                string mensagemES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "MEDIDATA");

                // guardar ações
                TimeTrackLogic.Logic.Core.addSystemAudit(
                    AppIdentifiers.idSystemAuditTypeAction,
                    mensagemPT, mensagemEN, mensagemFR, mensagemES,
                    TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),
                    "Portal");

                StreamWriter stream = null;

                // Year and month are not zero-padded, so month 3 gives "_3". Each export is written
                // to its own subfolder, so a second export in the same month does not replace the
                // first.
                string filename = "MEDIDATA_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + ".txt";

                // A fresh 32-hex-digit folder name makes every export's path distinct, and the
                // same name is reused to build the download URL.
                string folder = Guid.NewGuid().ToString("N");
                string fullPath = Path.Combine(TimeTrackLogic.DownloadsPath, folder, filename);
                // The directory is created before File.CreateText, which needs the folder to
                // exist.
                FileHelper.EnsureDirectoryExists(fullPath);
                stream = File.CreateText(fullPath);
                // compor ficheiro

                try
                {
                    string line;
                    DataTable dataTable = (DataTable)ASPxGridView1.DataSource;

                    // Each line is numFunc|data|ref|nHoras|regType, for example
                    // E1|yyyy/03/05|07|1.5|F.
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        line = dataTable.Rows[i]["numFunc"].ToString();
                        line += "|";
                        line += dataTable.Rows[i]["Data"].ToString();
                        line += "|";
                        line += dataTable.Rows[i]["ref"].ToString();
                        line += "|";
                        // A comma decimal separator, which "#0.0" produces under some cultures, is
                        // changed to a dot so the file has the same number format under any
                        // culture.
                        line += dataTable.Rows[i]["nHoras"].ToString().Replace(',', '.');
                        line += "|";
                        line += dataTable.Rows[i]["regType"].ToString();
                        stream.WriteLine(line);
                        line = string.Empty;
                    }

                    FileInfo file = new FileInfo(fullPath);
                    if (file.Exists)
                    {
                        // The file is offered for download by a startup script that opens its URL
                        // in a new window once the postback response loads.
                        string url = TimeTrackLogic.DownloadsUrl + folder + "/" + file.Name;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }

                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");

                    dataTable?.Dispose();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
                }

                // Reached whether writing succeeded or the inner catch handled an error, so the
                // writer is closed and its buffered lines are written out in both cases.
                stream?.Close();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

    }
}
