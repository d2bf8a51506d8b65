/*
 * Builds a CASO absence export for the employees picked in a selection tree over a chosen date
 * range. Consult loads each selected employee's absences with reasons into two tables with the
 * same columns, and the grid shows the first one. Create File writes the grid's rows as
 * pipe-separated lines to a text file in a new folder under the downloads path, then opens its URL
 * in a new browser window. Both tables start empty on first load and only Consult fills them, so
 * Create File refuses to run until a Consult has returned rows. The chosen dates are saved into
 * the user's filter settings, so the next first load starts from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using DevExpress.Web;
using track.application.Logic;
using track.domain.Constants;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    /// <summary>
    /// Page class that relies on the base page for the access check, page audit, alert box and grid
    /// localisation.
    /// </summary>
    public class CASO : BasePageExtended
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
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;

        protected void Page_Load(object sender, EventArgs e)
        {
            // On cloud installs the module check always passes; otherwise the licence's export
            // module flag decides, and a missing logic or licence counts as not licensed.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
                return;
            loadLanguageResources();


            // First request only: restore the saved date filters and create the empty tables;
            // later requests skip this so the user's dates are not overwritten.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("CASO");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
                return;
            }

            // On postbacks and callbacks the grid is bound to the table again, so it has rows to
            // render on that request.
            if (_finalresult5 != null)
            {
                ASPxGridView1.DataSource = _finalresult5;
                ASPxGridView1.DataBind();
            }

        }

        private void loadLanguageResources()
        {
            base.UpdateBreadcrumbText(Resx.ImportExport, "CASO");
            SetActiveMenuItems("ParentImportExport", "Caso");
            this.ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = "CASO";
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
        /// The two tables share one schema. The first keeps the absence start date as the text of a
        /// DateTime and feeds the grid and the file; the second keeps the date already formatted as
        /// yyyy/MM/dd.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult5 = new System.Data.DataTable();
            _finalresult5.Columns.Add("idColumn", typeof(int));
            _finalresult5.Columns.Add("regType", typeof(string));
            _finalresult5.Columns.Add("ref", typeof(string));
            _finalresult5.Columns.Add("numFunc", typeof(int));
            _finalresult5.Columns.Add("data", typeof(string));
            _finalresult5.Columns.Add("nHoras", typeof(string));


            _finalresultForm3 = new System.Data.DataTable();
            _finalresultForm3.Columns.Add("idColumn", typeof(int));
            _finalresultForm3.Columns.Add("regType", typeof(string));
            _finalresultForm3.Columns.Add("ref", typeof(string));
            _finalresultForm3.Columns.Add("numFunc", typeof(int));
            _finalresultForm3.Columns.Add("data", typeof(string));
            _finalresultForm3.Columns.Add("nHoras", typeof(string));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal dates are allowed; only an end date before the start date is rejected.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            // The range is saved before loading so that a later first load of the page restores
            // it.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clearing keeps repeated Consult clicks from piling up rows from earlier queries.
            _finalresult5.Clear();
            _finalresultForm3.Clear();

            loadData();


            // Each audit text is filled with the export name, the selection tree's display text
            // and the two dates as shown in the editors.
            string Message_PT = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "PT"), "CASO", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string Message_EN = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "EN"), "CASO", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string Message_FR = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "FR"), "CASO", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string Message_ES = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMoviments", "ES"), "CASO", SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, Message_PT, Message_EN, Message_FR, Message_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // The grid is still bound when nothing was found, so rows from an earlier query
            // disappear.
            if (_finalresult5.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info", "");
            }


            ASPxGridView1.DataSource = _finalresult5;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Employees are processed in the order the tree returns them, and rows are appended in
            // that order.
            List<global::track.application.Dtos.Aggregates.EmployeeReportDto> list = SelectionTree.GetSelectedNodesReport();
            foreach (var emp in list)
            {
                LoadEmployeeData(emp.IdEmployees.ToString());
            }

            var tableL = _finalresultForm3.Clone();
            foreach (System.Data.DataRow dr in tableL.Select("", "numFunc ASC"))
            {
                _finalresultForm3.Rows.Add(dr.ItemArray);
            }


        }

        /// <summary>
        /// Appends one row per absence of a single employee to both tables, using the page's date
        /// range.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            // The counter restarts for each employee, so idColumn values repeat across employees
            // and are only unique within one employee's rows.
            int counter = 0; //counter for idColumn  table


            Guid idUENT = Guid.Parse(idEmployee);
            List<Guid> idEmployees = new List<Guid>() { idUENT };
            // Employees not found in the auxiliary employee list add no rows.
            var emp = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idUENT);
            if (emp == null)
                return;

            // The start is cut to midnight so absences beginning later on the first day still fall
            // in range.
            DateTime nowDateStart = ASPxDateEdit1.Date.Date;
            DateTime nowDateEnd = ASPxDateEdit2.Date.GetEndDay();

            var list = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployees, nowDateStart, nowDateEnd, null, 0, 1, true);
            if (list != null)
            {
                foreach (var absenceWithReasonDto in list)
                {
                    _finalresult5.Rows.Add();
                    _finalresult5.Rows[_finalresult5.Rows.Count - 1]["idColumn"] = counter;
                    string y = absenceWithReasonDto.ReasonCode;
                    // One-character reason codes get a leading zero, e.g. "7" becomes "07"; longer
                    // codes are kept as they are.
                    if (y.Length < 2)
                        y = "0" + y;

                    // RhEmployeeNumber em vez de Number
                    string number = emp.RhEmployeeNumber.Trim();
                    // The HR employee number is used when it is a valid number; otherwise the internal
                    // number is used instead, since numFunc is an int column.
                    int parsedNumber;
                    if (!int.TryParse(number, out parsedNumber))
                        number = emp.Number.ToString();


                    _finalresult5.Rows[_finalresult5.Rows.Count - 1]["ref"] = y;
                    _finalresult5.Rows[_finalresult5.Rows.Count - 1]["numFunc"] = number;

                    DateTime localD = absenceWithReasonDto.StartDate;
                    // Builds a zero-padded yyyy/MM/dd string, e.g. 5 March 2024 gives
                    // "2024/03/05"; only the second table uses it.
                    string D = localD.Year.ToString() + "/";
                    if (localD.Month < 10)
                        D += "0";
                    D += localD.Month.ToString() + "/";
                    if (localD.Day < 10)
                        D += "0";
                    D += localD.Day.ToString();

                    // Column names are matched without regard to case, so "Data" finds the "data"
                    // column, and the DateTime is stored there as text.
                    _finalresult5.Rows[_finalresult5.Rows.Count - 1]["Data"] = absenceWithReasonDto.StartDate;

                    double horasDiarias;
                    // Absences of up to one day use their hours and minutes, e.g. 7 h 30 min gives
                    // 7.5. Longer ones count 7 hours per day, e.g. 3 days gives 21.
                    if (absenceWithReasonDto.Absence.NumberDays <= 1)
                    {
                        TimeSpan horas = new TimeSpan(absenceWithReasonDto.Hours, absenceWithReasonDto.Minutes, 0);
                        horasDiarias = horas.TotalHours;
                    }
                    else
                    {
                        horasDiarias = absenceWithReasonDto.Absence.NumberDays * 7;
                    }
                    // Four decimals in the current culture, e.g. "7.5000" or "7,5000"; the file
                    // writer later turns commas into dots.
                    _finalresult5.Rows[_finalresult5.Rows.Count - 1]["nHoras"] = horasDiarias.ToString("#0.0000");

                    // Same row for the second table, differing only in the preformatted date.
                    _finalresultForm3.Rows.Add();
                    _finalresultForm3.Rows[_finalresultForm3.Rows.Count - 1]["idColumn"] = counter;
                    y = absenceWithReasonDto.ReasonCode;
                    if (y.Length < 2)
                        y = "0" + y;
                    _finalresultForm3.Rows[_finalresultForm3.Rows.Count - 1]["ref"] = y;
                    _finalresultForm3.Rows[_finalresultForm3.Rows.Count - 1]["numFunc"] = number;
                    _finalresultForm3.Rows[_finalresultForm3.Rows.Count - 1]["Data"] = D;
                    _finalresultForm3.Rows[_finalresultForm3.Rows.Count - 1]["nHoras"] = horasDiarias.ToString("#0.0000");
                    counter++;
                }
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Guard against writing an empty file when Consult has not produced rows.
            if (_finalresult5.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error", "");
                return;
            }
            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                System.IO.StreamWriter sw = null;

                string Message_PT = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "CASO");
                string Message_EN = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "CASO");
                string Message_FR = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "CASO");
                string Message_ES = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "CASO");
                TimeTrackLogic.Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, Message_PT, Message_EN, Message_FR, Message_ES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The name holds only the year and month without padding, e.g. "CASO_2024_3.txt";
                // each export is written to its own subfolder, so exports do not share a file.
                string filename = "CASO_" + DateTime.Now.Year.ToString() + "_" + DateTime.Now.Month.ToString() + ".txt";
                // A fresh folder name per export keeps files created in the same month by
                // different users apart.
                string folder = Guid.NewGuid().ToString("N");
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, folder));
                string fullname = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, folder, filename);
                sw = System.IO.File.CreateText(fullname);//da nome a devolver
                try
                {
                    // The grid's data source is the first table, bound by Consult or by the
                    // postback rebind in Page_Load.
                    var dados = (System.Data.DataTable)ASPxGridView1.DataSource;
                    for (int i = 0; i < dados.Rows.Count; i++)
                    {
                        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
                        //RhEmployeeNumber
                        strBuilder.Append(dados.Rows[i]["numFunc"].ToString());
                        strBuilder.Append("|");
                        // The stored date text is parsed back and written without padding as
                        // d/M/yyyy, so a row gives a line such as "123|5/3/2024|07|7.5000".
                        DateTime Data = Convert.ToDateTime(dados.Rows[i]["Data"].ToString());
                        strBuilder.Append(Data.Day.ToString() + "/" + Data.Month.ToString() + "/" + Data.Year.ToString());
                        strBuilder.Append("|");
                        strBuilder.Append(dados.Rows[i]["ref"].ToString());
                        strBuilder.Append("|");
                        // A dot is always used as the decimal separator in the file, whatever the
                        // server culture.
                        strBuilder.Append(dados.Rows[i]["nHoras"].ToString().Replace(',', '.'));
                        sw.WriteLine(strBuilder.ToString());
                    }
                    System.IO.FileInfo fi = new System.IO.FileInfo(fullname);
                    if (fi.Exists)
                    {
                        string url = TimeTrackLogic.DownloadsUrl + folder + "/" + fi.Name;
                        // A startup script opens the download URL in a new window once the partial
                        // postback completes.
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }
                    ShowAlertBox(Resx.FileCreatedSuccess, "Success", "");
                    dados.Dispose();
                }
                catch (Exception ex)
                {
                    global::track.infrastructure.logging.AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error", "");
                }

                // The writer is closed after the inner try whether writing succeeded or failed,
                // which flushes the lines to disk.
                if (sw != null)
                    sw.Close();
            }
            catch (Exception ex)
            {
                // This outer handler covers failures before writing starts, such as auditing or
                // creating the folder or the file.
                global::track.infrastructure.logging.AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error", "");
            }
        }

    }
}
