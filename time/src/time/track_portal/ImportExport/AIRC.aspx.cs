/*
 * Builds an export of extra hours and absences for the employees and date range chosen on the
 * page, and writes it to a fixed-width text file for download. On first load the two result tables
 * are created and the date editors take the stored filter dates. The consult button clears both
 * tables, fills them employee by employee and binds the display copy to the grid. Each source
 * record adds one row to _finalresult12 and a matching row to _finalresultForm9, which differs
 * only in how some columns are shown. The create-file button reads _finalresult12 alone and writes
 * one line per row, so a consult must run before a file can be made.
 */
namespace time.track_portal.ImportExport
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using global::track.application.Models;
    using global::track.domain;
    using global::track.domain.Constants;
    using global::track.domain.Entities;
    using global::track.infrastructure.logging;


    public class AIRC : BasePageExtended
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected DevExpress.Web.ASPxImage PageHeaderImage;
        protected DevExpress.Web.ASPxLabel PageHeaderLabel;
        protected DevExpress.Web.ASPxButton ButtonImport;
        protected DevExpress.Web.ASPxLabel ASPxLabel2;
        protected SelectionTree SelectionTree;
        protected DevExpress.Web.ASPxLabel ASPxLabel5;
        /// <summary>
        /// Start of the range, with ASPxDateEdit2 holding the end; both are seeded from the
        /// EmployeeDetails filter dates on first load and written back to them on each consult.
        /// </summary>
        protected DevExpress.Web.ASPxDateEdit ASPxDateEdit1;
        protected DevExpress.Web.ASPxLabel ASPxLabel1;
        protected DevExpress.Web.ASPxDateEdit ASPxDateEdit2;
        protected DevExpress.Web.ASPxLabel ASPxLabel3;
        /// <summary>
        /// Its selected Value picks the sections in LoadEmployeeData: "2" leaves out extra hours,
        /// "1" leaves out absences, and any other value keeps both; its first three items are
        /// relabelled All, extra hours and absences.
        /// </summary>
        protected DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList1;
        protected DevExpress.Web.ASPxGridView ASPxGridView1;
        protected DevExpress.Web.ASPxButton ButtonCreate;

        /// <summary>
        /// Processing stops when ValidateUserAccess returns false; access is passed as granted for
        /// a cloud deployment or when the licence includes the exportation module.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
                return;

            this.loadLanguageResources();

            // The dates are seeded only on the first request, so a postback keeps what the user
            // typed instead of resetting it to the stored filters.
            if (!this.IsCallback && !this.IsPostBack)
            {
                this.AddViewPageAudit("AIRC");
                this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                this.LoadInitialData();
                return;
            }

            // On a postback or callback the grid is rebound to _finalresult12 when it exists,
            // while ButtonImport_Click binds _finalresultForm9 after it runs.
            if (_finalresult12 != null)
            { this.ASPxGridView1.DataSource = _finalresult12; this.ASPxGridView1.DataBind(); }
        }

        /// <summary>
        /// Sets every visible caption from the localized resources and registers the breadcrumb and
        /// active menu entries; it runs on every request, not only the first. The radio list must
        /// already hold at least three items, or the Items indexing throws.
        /// </summary>
        private void loadLanguageResources()
        {
            this.UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, "AIRC");
            this.SetActiveMenuItems("ParentImportExport", "AIRC");
            this.ConfigureGridResources(this.ASPxGridView1);
            this.PageHeaderLabel.Text = "AIRC";
            this.ASPxLabel3.Text = global::track.resources.Resources.Localization.Resx.ExportType + ":";
            this.ASPxRadioButtonList1.Items[0].Text = global::track.resources.Resources.Localization.Resx.AllM;
            this.ASPxRadioButtonList1.Items[1].Text = global::track.resources.Resources.Localization.Resx.ExtraHours;
            this.ASPxRadioButtonList1.Items[2].Text = global::track.resources.Resources.Localization.Resx.Absences;
            this.ASPxLabel1.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            this.ASPxLabel5.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            this.ASPxLabel2.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";

            this.ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            this.ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;
        }

        private void LoadInitialData()
        {
            this.BuildFinalTable();
        }

        /// <summary>
        /// Creates the two result tables with the same seven string columns in the same order,
        /// which LoadEmployeeData needs because it copies each file row into the display table
        /// through ItemArray.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult12 = new System.Data.DataTable();
            _finalresult12.Columns.Add("HorasFaltas", typeof(string));
            _finalresult12.Columns.Add("Funcionario", typeof(string));
            _finalresult12.Columns.Add("Data", typeof(string));
            _finalresult12.Columns.Add("DataEnd", typeof(string));
            _finalresult12.Columns.Add("Codigo", typeof(string));
            _finalresult12.Columns.Add("Duracao", typeof(string));
            _finalresult12.Columns.Add("Horas", typeof(string));

            this._finalresultForm9 = new System.Data.DataTable();
            _finalresultForm9.Columns.Add("HorasFaltas", typeof(string));
            _finalresultForm9.Columns.Add("Funcionario", typeof(string));
            _finalresultForm9.Columns.Add("Data", typeof(string));
            _finalresultForm9.Columns.Add("DataEnd", typeof(string));
            _finalresultForm9.Columns.Add("Codigo", typeof(string));
            _finalresultForm9.Columns.Add("Duracao", typeof(string));
            _finalresultForm9.Columns.Add("Horas", typeof(string));
        }

        /// <summary>
        /// Rejects an end date earlier than the start date, stores the range in the employee
        /// filters, empties both tables, records an audit entry and then refills the tables for
        /// every selected employee. The audit text is formatted in Portuguese, English, French and
        /// Spanish from one resource key with the same five arguments: the page name, the selected
        /// export type, the selection tree text and both date texts.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            if (this.ASPxDateEdit2.Date < this.ASPxDateEdit1.Date)
            {
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = this.ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = this.ASPxDateEdit2.Date;

            // Clearing removes rows from an earlier consult but keeps the column schema, so
            // BuildFinalTable does not run again; both tables must already exist.
            _finalresult12.Clear();
            _finalresultForm9.Clear();

            string desc1 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultEticadata", "PT"), "AIRC", this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string desc2 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultEticadata", "EN"), "AIRC", this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string desc3 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultEticadata", "FR"), "AIRC", this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string desc4 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultEticadata", "ES"), "AIRC", this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, desc1, desc2, desc3, desc4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            this.loadData();
            // The grid shows the display copy, in which the Horas column holds a word in place of
            // the raw flag.
            this.ASPxGridView1.DataSource = _finalresultForm9; this.ASPxGridView1.DataBind();
        }



        /// <summary>
        /// Rows accumulate across employees in the same two tables, in the order the selection tree
        /// returns them; each id is turned into a string here and parsed back into a Guid by
        /// LoadEmployeeData.
        /// </summary>
        private void loadData()
        {
            var data = this.SelectionTree.GetSelectedNodesReport();
            foreach (var employee in data)
            {
                this.LoadEmployeeData(employee.IdEmployees.ToString());
            }
        }
        /// <summary>
        /// Appends one row pair per extra-hour record and per absence of one employee in the chosen
        /// range; an id not found in AuxiliarTables.Employees adds nothing. Each section has its
        /// own try/catch, so a failure in extra hours is logged and absences are still read, while
        /// rows added before the failure stay in the tables.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            // Guid.Parse throws on a malformed id, and this step sits outside both try blocks, so
            // that exception leaves the method.
            Guid empId = Guid.Parse(idEmployee);

            List<Guid> empIds = new List<Guid> { empId };

            var employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == empId);
            if (employee == null)
                return;

            // The start is cut to its date part and the end is passed through
            // AppConstants.GetEndDay; both bound the extra-hour query and the absence query alike.
            DateTime StartDate = this.ASPxDateEdit1.Date.Date;
            DateTime EndDate = AppConstants.GetEndDay(this.ASPxDateEdit2.Date);

            #region Horas
            try
            {
                // Extra hours are read for any selection other than "2"; an exception here,
                // including one from a null Value, is logged by the catch below and leaves no
                // extra-hour rows.
                if (this.ASPxRadioButtonList1.Value.ToString().CompareTo("2") != 0)
                {
                    var lstExtraHours = this.CrudService.GetByFilters<ExtraHourDto>(new[] {
                            CrudFilter.In("IdEmployees", empIds),
                            CrudFilter.Between("Date", StartDate, EndDate) })
                        .OrderBy(x => x.Date)
                        .ToList();

                    if (lstExtraHours != null && lstExtraHours.Count > 0)
                    {
                        // Extra hours up to this threshold are not exported. With a threshold of 2
                        // and a quantity of 3.5 the record is exported as 1.50, and a quantity of
                        // 2 or less is skipped. A threshold of zero or less exports every quantity
                        // unchanged, in the default decimal text form instead of two decimals.
                        int minhoraextra = Core.GetMinExtraHoursToExport(employee);
                        foreach (var extraHour in lstExtraHours)
                        {
                            // The trimmed HR number is used, and the internal employee number is
                            // the fallback when it is empty; the absence section makes the same
                            // choice.
                            var employeenumber = employee.RhEmployeeNumber.Trim();

                            if (employeenumber == string.Empty)
                            {
                                employeenumber = employee.Number.ToString();
                            }

                            string quantidade = extraHour.Quantity.ToString();
                            if (minhoraextra > 0)
                            {
                                try
                                {
                                    if (extraHour.Quantity < minhoraextra)
                                    {
                                        continue;
                                    }
                                    decimal xHoras = extraHour.Quantity - minhoraextra;
                                    if (xHoras > 0)
                                    {
                                        // The format follows the current culture, so the decimal
                                        // separator may be a point or a comma, unlike the absence
                                        // duration, which forces a comma.
                                        quantidade = string.Format("{0:0.00}", xHoras);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    AppLog.Log.Error("", ex);
                                }
                            }

                            // Data and DataEnd both take the record's single date and are stored
                            // as text, which DateBuilder later parses back. An extra-hour type not
                            // found in AuxiliarTables.TypeExtraHours leaves Codigo empty, which
                            // AbsencesHoursCode writes as 000.
                            _finalresult12.Rows.Add();
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["HorasFaltas"] = "H";
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Funcionario"] = employeenumber;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Data"] = extraHour.Date;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["DataEnd"] = extraHour.Date;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Codigo"] = AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours)?.Code ?? string.Empty;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Duracao"] = quantidade;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Horas"] = "1";

                            // The display row is copied through ItemArray and its Horas flag is
                            // then replaced by a word: "0" becomes Dias and any other value
                            // becomes Horas.
                            this._finalresultForm9.Rows.Add(_finalresult12.Rows[_finalresult12.Rows.Count - 1].ItemArray);
                            if (_finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", ex);
            }
            #endregion

            #region Faltas
            try
            {
                // Absences are read for any selection other than "1".
                if (this.ASPxRadioButtonList1.Value.ToString().CompareTo("1") != 0)
                {
                    var lstAbsences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(empIds, StartDate, EndDate, null, 0, 1, true);
                    if (lstAbsences != null)
                    {
                        foreach (var absences in lstAbsences)
                        {
                            var employeenumber = employee.RhEmployeeNumber.Trim();
                            if (employeenumber == string.Empty)
                            {
                                employeenumber = employee.Number.ToString();
                            }

                            _finalresult12.Rows.Add();
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Funcionario"] = employeenumber;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Data"] = absences.StartDate;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["DataEnd"] = absences.EndDate;
                            // The file row takes the code from the Reason object while the display
                            // row below takes ReasonCode; a null Reason throws and ends the
                            // absence section through its catch.
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Codigo"] = absences.Reason.Code;
                            // The duration is the hours plus minutes as decimal hours with a comma
                            // separator: 7 hours 30 minutes gives 7.5, written as 7,5. Replace
                            // changes only a point, so a culture that already writes a comma gives
                            // the same text.
                            TimeSpan timeSpan = new TimeSpan(absences.Hours, absences.Minutes, 0);
                            double totalHoursAsDouble = timeSpan.TotalHours;
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Duracao"] = totalHoursAsDouble.ToString().Replace('.', ',');
                            _finalresult12.Rows[_finalresult12.Rows.Count - 1]["Horas"] = "1";

                            // After the ItemArray copy the display row reassigns the same values
                            // to every column except Codigo and Horas, so only those two can
                            // differ from the file row.
                            this._finalresultForm9.Rows.Add(_finalresult12.Rows[_finalresult12.Rows.Count - 1].ItemArray);
                            _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Codigo"] = absences.ReasonCode;
                            _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Duracao"] = totalHoursAsDouble.ToString().Replace('.', ',');
                            _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Funcionario"] = employeenumber;
                            _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Data"] = absences.StartDate;
                            _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["DataEnd"] = absences.EndDate;

                            if (_finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm9.Rows[_finalresultForm9.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }
            #endregion
        }

        /// <summary>
        /// Requires at least one row in _finalresult12, so a consult that found nothing, or a first
        /// load with no consult yet, shows an error in place of an empty file.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_finalresult12.Rows.Count == 0)
            {
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }
            this.BuildConfFile();
        }

        /// <summary>
        /// Records an export audit entry, creates a text file in the downloads folder, writes one
        /// fixed-width line per qualifying row of _finalresult12 and opens the file's URL in a new
        /// browser window. Errors while writing lines reach the inner handler and errors in the
        /// audit or file creation reach the outer one; both log and show the same error box.
        /// </summary>
        private void BuildConfFile()
        {
            try
            {
                string desc1 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "PT"), "AIRC");
                string desc2 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "EN"), "AIRC");
                string desc3 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "FR"), "AIRC");
                string desc4 = string.Format(global::track.application.Logic.Shared.Rm_GetString("ExportFilesIntegration", "ES"), "AIRC");
                TimeTrackLogic.Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, desc1, desc2, desc3, desc4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                StreamWriter sw;
                // The name has minute resolution plus a unique suffix, and is prefixed with the
                // localized word for absences. The suffix keeps two exports in the same minute
                // in separate files.
                string fileName = "AIRC" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                fileName = global::track.resources.Resources.Localization.Resx.Absences + fileName;
                string fileName2 = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
                // File.CreateText opens the path for UTF-8 text and replaces any file already at
                // that path.
                sw = File.CreateText(fileName2);

                string dados = string.Empty;
                try
                {
                    DataTable lstFaltasHoras = (DataTable)this.ASPxGridView1.DataSource;
                    for (int i = 0; i < _finalresult12.Rows.Count; i++)
                    {
                        // A row is written when it is an absence, has an employee number or has a
                        // code.
                        if ((_finalresult12.Rows[i]["HorasFaltas"].ToString().CompareTo("F") == 0) || (_finalresult12.Rows[i]["Funcionario"].ToString().CompareTo("") != 0) || _finalresult12.Rows[i]["Codigo"].ToString().CompareTo("") != 0)
                        {
                            // Each line is 25 characters when the inputs fit: a six-character
                            // employee number, a three-character code, then the start and end
                            // dates as eight-digit yyyyMMdd values. For employee 123 and code 7
                            // the line begins 000123007, followed by the two dates.
                            dados = string.Empty;

                            string temp = _finalresult12.Rows[i]["Funcionario"].ToString();
                            dados += this.EmployeeNumber(temp);

                            temp = _finalresult12.Rows[i]["Codigo"].ToString();
                            dados += this.AbsencesHoursCode(temp);

                            temp = _finalresult12.Rows[i]["Data"].ToString();
                            dados += this.DateBuilder(temp);

                            temp = _finalresult12.Rows[i]["DataEnd"].ToString();
                            dados += this.DateBuilder(temp);

                            sw.WriteLine(dados);
                            dados = string.Empty;
                        }
                    }

                    FileInfo reportfileinfo = new FileInfo(fileName2);
                    if (reportfileinfo.Exists)
                    {
                        string reportpath = TimeTrackLogic.DownloadsUrl + reportfileinfo.Name;

                        // The URL is the downloads base URL plus the bare file name; the script
                        // runs in the browser after the response, by which time sw.Close below has
                        // run.
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + reportpath + "','_blank');", true);
                    }
                    this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
                    lstFaltasHoras?.Dispose();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("BuildConfFile", ex);
                    this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
                }

                // Closing flushes the buffered lines to the file.
                if (sw != null)
                    sw.Close();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                this.ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        /// <summary>
        /// Parses the text stored in a Data or DataEnd cell with the current culture and returns it
        /// as year, month and day. Day and month are left-padded to two digits, so day 5 of month
        /// 11 gives 1105 after the year. Text that culture cannot read throws to the caller.
        /// </summary>
        private string DateBuilder(string Date)
        {
            DateTime MyDate;

            // Convert.ToDateTime throws on a string it cannot parse. That exception reaches the
            // catch in BuildConfFile, which logs it and shows the error box.
            MyDate = Convert.ToDateTime(Date.ToString());

            string DataDia = MyDate.Day.ToString();
            if (DataDia == string.Empty)
                DataDia = "01";
            if (DataDia.Length == 1)
            {
                DataDia = "0" + MyDate.Day.ToString();
            }

            string DataMes = MyDate.Month.ToString();
            if (DataMes == string.Empty)
                DataMes = "01";
            if (DataMes.Length == 1)
            {
                DataMes = "0" + MyDate.Month.ToString();
            }

            string DataAno = MyDate.Year.ToString();
            if (DataAno == string.Empty)
                DataAno = "0000";

            string Dados = DataAno + DataMes + DataDia;

            return Dados;
        }

        /// <summary>
        /// Left-pads a code with zeros to three characters, so 7 becomes 007 and 42 becomes 042. An
        /// empty code, or one longer than three characters, is written as 000, not truncated.
        /// </summary>
        private string AbsencesHoursCode(string Code)
        {
            switch (Code.Length)
            {
                case 1:
                    return ("00" + Code);
                case 2:
                    return ("0" + Code);
                case 3:
                    return (Code);
            }
            return "000";
        }

        /// <summary>
        /// Left-pads an employee number with zeros to six characters, so 123 becomes 000123. An
        /// empty number, or one longer than six characters, is written as 000000, so such employees
        /// share the same value in the file.
        /// </summary>
        private string EmployeeNumber(string Number)
        {
            switch (Number.Length)
            {
                case 1:
                    return ("00000" + Number);
                case 2:
                    return ("0000" + Number);
                case 3:
                    return ("000" + Number);
                case 4:
                    return ("00" + Number);
                case 5:
                    return ("0" + Number);
                case 6:
                    return (Number);
            }
            return "000000";
        }
    }
}
