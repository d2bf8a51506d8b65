/*
 * Exports the absences of the employees picked in SelectionTree over a date range as a
 * comma-separated text file. A consult loads each employee's absences into two tables, one row per
 * absence in each: _finalresult13 keeps raw codes for the file, and _finalresultForm10 holds the
 * same values as readable words (Sim/Não, Horas/Dias) and is what the consult binds to the grid.
 * Page_Load must build both tables on the first request, because consult only clears them and file
 * creation reads them. Creating the file writes one line per filled row of _finalresult13, taking
 * the duration from the grid's data source at the same index. Both consult and export add a system
 * audit entry in four languages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;
using static track.domain.AppIdentifiers;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class SendysExport : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cloud installations and licences with the export module are admitted; any null along
            // these chains counts as false, and a refused check ends this load early.
            if (!ValidateUserAccess(
                module: (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
            {
                return;
            }

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // The first load records a page-view audit, copies the stored filter dates into
                // the editors and creates the empty tables that every later request relies on.
                AddViewPageAudit("SendysExportMoviments");

                // Altera os valores das datas, pois o filtro assim o pede e somente na 1ª vez que a página carrega.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                
                LoadInitialData();
            }
            else
            {
                // Postbacks rebind _finalresult13, the raw table, not the readable table a consult
                // binds; a button handler running later in the same request therefore finds
                // _finalresult13 as the grid's data source.
                if (_finalresult13 != null)
                {
                    // Re-atribui a dataTable
                    ASPxGridView1.DataSource = _finalresult13;
                    ASPxGridView1.DataBind();
                }
            }
        }


        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.SendysExportMoviments);
            SetActiveMenuItems("ParentImportExport", "SendysExportMoviments");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.SendysExportMoviments;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Both tables get twelve columns in the same order; two names differ (Subs. against Sub.),
        /// which does not affect the copy in LoadEmployeeData because ItemArray values are placed
        /// by position.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult13 = new DataTable();
            _finalresult13.Columns.Add("HorasFaltas", typeof(string));
            _finalresult13.Columns.Add("Funcionario", typeof(string));
            _finalresult13.Columns.Add("Data", typeof(string));
            _finalresult13.Columns.Add("Codigo", typeof(string));
            _finalresult13.Columns.Add("Duracao", typeof(string));
            _finalresult13.Columns.Add("Horas", typeof(string));
            _finalresult13.Columns.Add("Subs.Alimentacao", typeof(string));
            _finalresult13.Columns.Add("Subs.Turno", typeof(string));
            _finalresult13.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult13.Columns.Add("ExcluiProcessamento", typeof(string));
            _finalresult13.Columns.Add("Departamento", typeof(string));
            _finalresult13.Columns.Add("SubDepartamento", typeof(string));


            // Display table with the same layout, whose flag and unit values are rewritten into
            // words after each row is copied into it.
            _finalresultForm10 = new DataTable();
            _finalresultForm10.Columns.Add("HorasFaltas", typeof(string));
            _finalresultForm10.Columns.Add("Funcionario", typeof(string));
            _finalresultForm10.Columns.Add("Data", typeof(string));
            _finalresultForm10.Columns.Add("Codigo", typeof(string));
            _finalresultForm10.Columns.Add("Duracao", typeof(string));
            _finalresultForm10.Columns.Add("Horas", typeof(string));
            _finalresultForm10.Columns.Add("Sub.Alimentacao", typeof(string));
            _finalresultForm10.Columns.Add("Sub.Turno", typeof(string));
            _finalresultForm10.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm10.Columns.Add("ExcluiProcessamento", typeof(string));
            _finalresultForm10.Columns.Add("Departamento", typeof(string));
            _finalresultForm10.Columns.Add("SubDepartamento", typeof(string));

        }


        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An end date earlier than the start date is rejected before the filters are saved or
            // the tables cleared, so the previous result survives.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saved so that a later first load, which reads these properties into the editors,
            // starts from the same range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clear removes the rows but keeps the columns, so the tables must already exist from
            // the first load; a null table here throws.
            _finalresult13.Clear();
            _finalresultForm10.Clear();

            // The same audit text is formatted for PT, EN, FR and ES, each template receiving the
            // page title, the tree's displayed selection and the two date texts as arguments in
            // that order.
            string message1 = string.Format(Shared.Rm_GetString("ConsultMoviments", "PT"),
                                Shared.Rm_GetString("SendysExportMoviments", "PT"),
                                this.SelectionTree.DdNodes.Text,
                                ASPxDateEdit1.Text,
                                ASPxDateEdit2.Text);

            string message2 = string.Format(Shared.Rm_GetString("ConsultMoviments", "EN"),
                                Shared.Rm_GetString("SendysExportMoviments", "EN"),
                                this.SelectionTree.DdNodes.Text,
                                ASPxDateEdit1.Text,
                                ASPxDateEdit2.Text);

            string message3 = string.Format(Shared.Rm_GetString("ConsultMoviments", "FR"),
                                Shared.Rm_GetString("SendysExportMoviments", "FR"),
                                this.SelectionTree.DdNodes.Text,
                                ASPxDateEdit1.Text,
                                ASPxDateEdit2.Text);

            string message4 = string.Format(Shared.Rm_GetString("ConsultMoviments", "ES"),
                                Shared.Rm_GetString("SendysExportMoviments", "ES"),
                                this.SelectionTree.DdNodes.Text,
                                ASPxDateEdit1.Text,
                                ASPxDateEdit2.Text);

            // The audit is written before any data is read, so it records the consult even when no
            // rows come back.
            TimeTrackLogic.Logic.Core.addSystemAudit(idSystemAuditTypeAction, message1, message2, message3, message4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            loadData();

            // After a consult the grid shows the readable table.
            ASPxGridView1.DataSource = _finalresultForm10;
            ASPxGridView1.DataBind();


        }

        private void loadData()
        {
            // One call per selected employee; failures inside LoadEmployeeData's try block are
            // logged there, so the loop continues with the next employee.
            var seleccionados = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto item in seleccionados)
            {
                LoadEmployeeData(item.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // Converter string para Guid para o acesso ao TimeTrack

            Guid idEmpl = Guid.Parse(idEmployee);
            List<Guid> idEmployees = new List<Guid>() { idEmpl };
            // The employee must be found in AuxiliarTables.Employees; otherwise nothing is added
            // for them.
            EmployeeDto emp = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmpl);
            if (emp == null) { return; }
            // The start is cut to midnight of the chosen day, and the end goes through
            // AppConstants.GetEndDay.
            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            try
            {
                //get absences
                List<AbsenceWithReasonDto> Absences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployees, startDate, endDate, null, 0, 1, true);
                if (Absences != null)
                {
                    foreach (var item in Absences)
                    {
                       
                        // The trimmed HR number is used when present, and an empty one falls back
                        // to the numeric Number; a null RhEmployeeNumber makes Trim throw, which
                        // the outer catch logs, skipping the rest of this employee's absences.
                        string EmployeeNum = emp.RhEmployeeNumber.Trim();

                        if (EmployeeNum == string.Empty)
                            EmployeeNum = emp.Number.ToString();

                        // Rows.Add() appends an empty row that the following lines fill by column
                        // name through the last index.
                        _finalresult13.Rows.Add();
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["HorasFaltas"] = "F";
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Funcionario"] = EmployeeNum;
                        // EndDate goes into a string column, so it is held as text and DateBuilder
                        // parses it back when the file is written.
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Data"] = item.EndDate;
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Codigo"] = item.ReasonCode;

                        // The duration is expressed in decimal hours: 7 hours 30 minutes gives
                        // 7.5, formatted as "7.5000" and stored as "7,5000"; F4 follows the
                        // current culture, so under a comma-decimal culture the Replace finds no
                        // dot and the text is already "7,5000".
                        TimeSpan d1 = new TimeSpan((int)item.Hours, (int)item.Minutes, 0);
                        double duration = d1.TotalHours;
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Duracao"] = duration.ToString("F4").Replace('.', ',');
                        // Horas is always "1" and the last three flags are always "0"; the meal
                        // flag is 1 only when the absence has 8 or more whole hours, so 7 hours 59
                        // minutes gives 0.
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Horas"] = "1";
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Subs.Alimentacao"] = (item.Hours >= 8 ? 1 : 0).ToString();
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Subs.Turno"] = "0";
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                        _finalresult13.Rows[_finalresult13.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                        // An unknown department, or missing auxiliary tables, gives an empty
                        // description.
                        string department = AuxiliarTables?.Departments?.FirstOrDefault(x => x.IdDepartment == emp.IdDepartment)?.Description ?? string.Empty;

                        try
                        {
                            // The description is read as "department;sub-department": "A;B" gives
                            // "A" and "B"; without a semicolon words[1] throws after Departamento
                            // is already set, and the catch resets both fields, so "A" alone ends
                            // up as two empty values.
                            string[] words = department.Split(';');
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Departamento"] = words[0].Trim();
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["SubDepartamento"] = words[1].Trim();
                        }
                        catch
                        {
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["Departamento"] = "";
                            _finalresult13.Rows[_finalresult13.Rows.Count - 1]["SubDepartamento"] = "";
                        }

                        //FORM10
                        _finalresultForm10.Rows.Add(_finalresult13.Rows[_finalresult13.Rows.Count - 1].ItemArray);
                        // The copy above placed the raw values by position, including the Subs.
                        // values into the Sub. columns; the lines below turn the codes into words.
                        _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["HorasFaltas"] = "F";
                        _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Codigo"] = item.ReasonCode;
                        _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Duracao"] = duration.ToString("F4").Replace('.', ',');
                        _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Funcionario"] = EmployeeNum;
                        _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Data"] = item.EndDate;

                        // Each flag becomes "Sim" when it was "0" and "Não" otherwise; with the
                        // fixed raw values, ExcluiProcessamento, ExcluiEstatisticas and Sub.Turno
                        // always become "Sim", and Sub.Alimentacao becomes "Sim" when the absence
                        // had fewer than 8 hours.
                        if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                        else
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                        if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                        else
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";


                        if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Turno"] = "Sim";
                        else
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Turno"] = "Não";

                        if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                        else
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                        // A raw "0" would read "Dias"; since the raw value is always "1", this
                        // column always shows "Horas".
                        if (_finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Horas"] = "Dias";
                        else
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Horas"] = "Horas";

                        // Same split as for the raw row, so both tables get the same department
                        // values.
                        try
                        {
                            string[] words = department.Split(';');
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Departamento"] = words[0].Trim();
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["SubDepartamento"] = words[1].Trim();
                        }
                        catch
                        {
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["Departamento"] = "";
                            _finalresultForm10.Rows[_finalresultForm10.Rows.Count - 1]["SubDepartamento"] = "";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Rows already added for this employee stay in the tables, and only the rest of
                // this employee's absences is skipped.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", exc);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            //Verifica se há dados
            if (_finalresult13.Rows.Count == 0)
            {
                // Rows exist only after a consult that found absences; the table itself was
                // created on the first load.
                ShowAlertBox(
                    Resources.Localization.Resx.TheTableHasNoData,
                    "Error");
                return;
            }
            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                // The export audit is written before the file is created, so it is recorded even
                // when writing fails.
                string message1 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Sendys");
                string message2 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Sendys");
                string message3 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Sendys");
                string message4 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Sendys");

                TimeTrackLogic.Logic.Core.addSystemAudit(idSystemAuditTypeAction, message1, message2, message3, message4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The name joins "Sendys", the localized word for absences, the time to the minute
                // and a 32-digit hex Guid, so two exports in the same minute get different names.
                string fileConfName = "Sendys" + Resources.Localization.Resx.Absences + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                string fileAndPath = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath,fileConfName);
                // The folder is ensured before CreateText, which throws DirectoryNotFoundException
                // when the directory is missing.
                FileHelper.EnsureDirectoryExists(fileAndPath);

                // CreateText creates or overwrites the file as UTF-8 text; the lines reach the
                // disk when the writer is closed after the inner try/catch.
                System.IO.StreamWriter printWriter = System.IO.File.CreateText(fileAndPath);

                try
                {
                    string resultToWrite;
                    string strQuantity;
                    string strCodereason;
                    string strDate;

                    // This is the table Page_Load bound on this postback, which is _finalresult13;
                    // it is read with the same index i, so both must hold the same rows in the
                    // same order.
                    var finalTable = (DataTable)this.ASPxGridView1.DataSource;

                    for (int i = 0; i < _finalresult13.Rows.Count; i++)
                    {
                        // A row is written when any of the three key fields has text; HorasFaltas
                        // is always "F" in rows built by LoadEmployeeData, so every such row is
                        // written.
                        if ((_finalresult13.Rows[i]["HorasFaltas"].ToString().CompareTo("") != 0) ||
                        (_finalresult13.Rows[i]["Funcionario"].ToString().CompareTo("") != 0) || (_finalresult13.Rows[i]["Codigo"].ToString().CompareTo("") != 0))
                        {
                            // Each line has 26 unquoted comma-separated fields: department,
                            // sub-department, employee, reason code, 0.00, 0.0000, the negated
                            // quantity, 0.0, 0.00, department and sub-department again, eight
                            // empty fields, the date as field 20, then six empty trailing fields.
                            resultToWrite = _finalresult13.Rows[i]["Departamento"].ToString();
                            resultToWrite += ",";
                            resultToWrite += _finalresult13.Rows[i]["SubDepartamento"].ToString();
                            resultToWrite += ",";
                            resultToWrite += _finalresult13.Rows[i]["Funcionario"].ToString();
                            resultToWrite += ",";
                            resultToWrite += _finalresult13.Rows[i]["Codigo"].ToString();
                            resultToWrite += ",";
                            resultToWrite += "0.00";
                            resultToWrite += ",";
                            resultToWrite += "0.0000";
                            resultToWrite += ",";

                            // After StringHelper.FormatQuantity, QuantityBuilder turns any
                            // remaining comma into a dot, and a minus sign is prefixed to the
                            // result.
                            strQuantity = finalTable.Rows[i]["Duracao"].ToString();
                            strQuantity = StringHelper.FormatQuantity(strQuantity);
                            strQuantity = QuantityBuilder(strQuantity);
                            resultToWrite += ("-" + strQuantity);

                            resultToWrite += ",";
                            resultToWrite += "0.0";
                            resultToWrite += ",";
                            resultToWrite += "0.00";
                            resultToWrite += ",";
                            resultToWrite += _finalresult13.Rows[i]["Departamento"].ToString();
                            resultToWrite += ",";
                            resultToWrite += _finalresult13.Rows[i]["SubDepartamento"].ToString();
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";

                            // The stored date text is written in YYYYMMDD form by DateBuilder.
                            strDate = _finalresult13.Rows[i]["Data"].ToString();
                            resultToWrite += DateBuilder(strDate);

                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";
                            resultToWrite += ",";

                            printWriter.WriteLine(resultToWrite);
                            resultToWrite = string.Empty;
                        }
                    }

                    // CreateText already made the file, so this check passes once the loop
                    // finishes; the browser opens the link only after the response, by which time
                    // the writer below has been closed and the lines flushed.
                    var confFile = new System.IO.FileInfo(fileAndPath);
                    if (confFile.Exists)
                    {
                        // Instead of directly trying to open the file, we can now give the client the URL to it.
                        // The client's browser can then determine what to do with the file. Just like when you 
                        // Click a link to a PDF in your web browser.
                        string downloadUrl = TimeTrackLogic.DownloadsUrl + confFile.Name;
                        // DownloadsUrl must end with a separator because the file name is appended
                        // directly; window.open runs in the browser when the response arrives.
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + downloadUrl + "','_blank');", true);
                    }

                    ShowAlertBox(
                         Resources.Localization.Resx.FileCreatedSuccess,
                         "Success");

                    finalTable?.Dispose();
                }
                catch (Exception exc)
                {
                    // Failures while writing lines are logged and reported here, and the writer is
                    // still closed below, leaving a file that holds the lines written so far.
                    AppLog.Log.Error("BuildConfFile", exc);
                    ShowAlertBox(
                         Resources.Localization.Resx.ErrorCreatingFile,
                         "Error");
                }

                if (printWriter != null)
                    printWriter.Close();

            }
            catch (Exception exc)
            {
                // This outer catch covers the audit, the file name, the folder and CreateText; a
                // failure at these steps leaves no file to link.
                AppLog.Log.Error("BuildConfFile", exc);
                ShowAlertBox(
                     Resources.Localization.Resx.ErrorCreatingFile,
                     "Error");
            }
        }

        /// <summary>
        /// Only commas change: "7,5000" becomes "7.5000", and text without commas comes back
        /// unchanged.
        /// </summary>
        private string QuantityBuilder(string Quantity)
        {
            Quantity = Quantity.Replace(",", ".");
            return Quantity;
        }

        private string DateBuilder(string Date)
        {
            // Convert.ToDateTime throws on text it cannot parse, and that exception reaches the
            // inner catch of BuildConfFile.
            DateTime dataAux = Convert.ToDateTime(Date.ToString());

            // Day and month are zero-padded to two digits, so day 5 of month 3 gives "05" and
            // "03"; the year is used unpadded, so a four-digit year yields eight characters in
            // YYYYMMDD order.
            string Day = dataAux.Day.ToString();
            if (Day == string.Empty) { Day = "  "; }
            if (Day.Length == 1) { Day = "0" + dataAux.Day.ToString(); }

            string Month = dataAux.Month.ToString();
            if (Month == string.Empty) { Month = "  "; }
            if (Month.Length == 1) { Month = "0" + dataAux.Month.ToString(); }

            string Year = dataAux.Year.ToString();
            if (Year == string.Empty) { Year = "  "; }

            return Year + Month + Day;

        }
    }
}
