/*
 * Builds a payroll export of extra hours and absences for the employees picked in a selection tree
 * over a date range. Consulting fills the shared DataTable _finalresult3 with one row per
 * extra-hour record, one row per absence, or both, and binds it to the grid. Creating a file
 * writes those rows as semicolon-separated lines to a text file. The Excel button groups the same
 * rows by employee number and code and sums their durations into a workbook. Both downloads are
 * then opened in a new browser window. _finalresult3 must be created by BuildFinalTable on first
 * load before the consult or export handlers run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using ClosedXML.Excel;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace time.track_portal.ImportExport
{
    public class Eticadata : BasePageExtended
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
        protected ASPxLabel ASPxLabel3;
        protected ASPxRadioButtonList ASPxRadioButtonList1;
        protected ASPxCheckBox ASPxCheckBoxRound;
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ButtonCreate;
        protected ASPxButton ASPxButtonCreateExcel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // On cloud installs access is granted whatever the licence says; elsewhere the licence
            // must enable ModuleExportation. A null TimeTrackLogic or licence makes that value
            // false, so access is refused.
            if (!ValidateUserAccess(null, !(TimeTrackLogic?.IsCloud() ?? false) ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Eticadata", "");

                //Load inicial data
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                // The dates come from the employee filter state that ButtonImport_Click writes
                // back, so the last consulted range is restored on the next visit.
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                // Creates the empty column layout that every later handler relies on, so the grid
                // and buttons have a table to use.
                LoadInitialData();
            }
            else
            {
                //tabel inicial para o grid nao ficar vazio
                if (_finalresult3 != null)
                {
                    // On postbacks and callbacks the grid is bound again to the current rows so it
                    // keeps showing them, but only when the table is set.
                    ASPxGridView1.DataSource = _finalresult3;
                    ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            // Localizes the breadcrumb, menu, grid and labels on every request, because the
            // controls are not restored from view state here.
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, "Eticadata");
            SetActiveMenuItems("ParentImportExport", "Eticadata");
            ConfigureGridResources(ASPxGridView1);

            //Labels     
            ASPxLabel3.Text = global::track.resources.Resources.Localization.Resx.ExportType + ":";
            // The three radio items are relabelled by position. Item order must match the values
            // "0", "1" and "2" that LoadEmployeeData and BuildConfFile test.
            ASPxRadioButtonList1.Items[0].Text = global::track.resources.Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = global::track.resources.Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = global::track.resources.Resources.Localization.Resx.Absences;
            ASPxLabel1.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;
            //Page Header
            PageHeaderLabel.Text = "Eticadata";
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        private void BuildFinalTable()
        {
            // The first five columns are shown in the grid and written to the text file. "reason"
            // and "total" only feed the Excel grouping, and "total" stays a TimeSpan so it can be
            // summed.
            _finalresult3 = new DataTable();
            //Colunas para consulta
            _finalresult3.Columns.Add("Numero", typeof(System.String));
            _finalresult3.Columns.Add("Funcionario", typeof(System.String));
            _finalresult3.Columns.Add("Data", typeof(System.String));
            _finalresult3.Columns.Add("Codigo", typeof(System.String));
            _finalresult3.Columns.Add("Duracao", typeof(System.String));
            //Colunas para excel
            _finalresult3.Columns.Add("reason", typeof(System.String));
            _finalresult3.Columns.Add("total", typeof(TimeSpan));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // caso a data inicial seja maior que a data final
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Storing the range here is what Page_Load reads back on the next first load.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clearing is required because loadData only appends rows, and a second consult would
            // otherwise repeat every row.
            _finalresult3.Clear();
            loadData();

            // An empty result is reported but still bound, so the grid is emptied.
            if (_finalresult3.Rows.Count == 0) ShowAlertBox(global::track.resources.Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");

            ASPxGridView1.DataSource = _finalresult3;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Load the data to put in a table
        /// </summary>
        private void loadData()
        {
            // Each selected node adds its own rows in selection order. The same employee selected
            // twice would add duplicate rows.
            var selectedEmployeesReport = SelectionTree.GetSelectedNodesReport();

            foreach (var emp in selectedEmployeesReport)
            {
                LoadEmployeeData(emp.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            // The id must parse as a Guid, or a FormatException leaves this method before its try
            // blocks.
            var id = Guid.Parse(idEmployee);
            var idEmployees = new List<Guid> { id };
            // Employees missing from the cached auxiliary table are skipped silently and produce
            // no rows.
            var employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employee == null) return;

            var startDate = ASPxDateEdit1.Date.Date;
            var endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);
            // Set for the "0" option so both the extra-hours section and the absences section run.
            bool _doIt = false;
            try
            {
                // Value is read as a string. A null Value throws here, is caught by the outer
                // catch, and the absences block then fails the same way.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    _doIt = true;
                }

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || _doIt)
                {
                    // Fetches this employee's extra-hour records in the range, oldest first, which
                    // keeps the grid and file in date order.
                    var extraHours = CrudService.GetByFilters<ExtraHourDto>([
                            CrudFilter.In("IdEmployees", idEmployees),
                            CrudFilter.Between("Date", startDate, endDate)], [
                            CrudOrderBy.Ascending("Date")
                        ]
                    );

                    if (extraHours != null && extraHours.Count > 0)
                    {
                        // The work-resume records are used only to test whether a day has one. The
                        // flag arguments are passed as they stand.
                        var workResume = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(
                                idEmployees,
                                startDate,
                                endDate,
                                false,
                                false,
                                true,
                                true,
                                false,
                                false,
                                false
                            );

                        // Minutes threshold per employee. When it is positive, only the part of
                        // each quantity above it is exported.
                        int minToExport = Core.GetMinExtraHoursToExport(employee);

                        foreach (var extraHour in extraHours)
                        {
                            var date = extraHour.Date;

                            // Matches a work-resume record on the same calendar day, from midnight
                            // up to GetEndDay of that date. Extra hours on days without one are
                            // dropped.
                            var wrAgg = workResume.FirstOrDefault(wr =>
                              wr.WorkResume.Date.Date >= date.Date &&
                              wr.WorkResume.Date <= AppConstants.GetEndDay(date)
                          );

                            if (wrAgg is null)
                            {
                                continue;
                            }

                            string _quantity = extraHour.Quantity.ToString();
                            if (minToExport > 0)
                            {
                                try
                                {
                                    // Quantities below the threshold are dropped. For example, a
                                    // quantity of 3.5 with a threshold of 1 becomes "2.50"; a
                                    // quantity equal to the threshold gives 0 and is dropped by
                                    // the else branch.
                                    if (((decimal)minToExport) > extraHour.Quantity) continue;

                                    decimal _valueToshow = extraHour.Quantity - ((decimal)minToExport);

                                    if (_valueToshow > 0)
                                    {
                                        _quantity = String.Format("{0:0.00}", _valueToshow);
                                    }
                                    else continue;
                                }
                                catch (Exception ex_)
                                {
                                    // On failure the unreduced quantity string is kept and
                                    // processing continues.
                                    AppLog.Log.Error("", ex_);
                                }
                            }

                            // Prefers the HR number and falls back to the internal number when the
                            // HR value is blank after trimming.
                            string _employeeNumber = employee.RhEmployeeNumber.Trim();
                            if (_employeeNumber == string.Empty) _employeeNumber = employee.Number.ToString();

                            double _durationDec = 0;
                            try
                            {
                                // Rounded to one decimal, so "2.50" becomes 2.5 and is written as
                                // "2.5". Anything that rounds to 0 or less is skipped below.
                                _durationDec = Math.Round((double)Conversions.GetDouble(_quantity, 0d), 1);
                            }
                            catch (Exception ex_)
                            {
                                AppLog.Log.Error("", ex_);
                            }

                            if (_durationDec <= 0) continue;

                            // A missing type leaves Codigo and reason empty instead of failing the
                            // row.
                            var typeExtraHour = AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);

                            _finalresult3.Rows.Add();
                            _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = _employeeNumber;
                            _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = employee.Name;
                            _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = extraHour.Date;
                            _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = typeExtraHour?.Code ?? string.Empty;
                            _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = _durationDec.ToString("0.0");

                            _finalresult3.Rows[_finalresult3.Rows.Count - 1]["reason"] = typeExtraHour?.Description ?? string.Empty;
                            // "total" takes the rounded value, so the Excel sums match the
                            // displayed durations.
                            _finalresult3.Rows[_finalresult3.Rows.Count - 1]["total"] = TimeSpan.FromHours(_durationDec);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here stops the remaining extra hours, but rows already added stay. The
                // absences section still runs.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Eticadata Soft", ex);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || _doIt)
                {
                    startDate = ASPxDateEdit1.Date;
                    startDate = startDate.Date;
                    var sStart = startDate.AddDays(-1);
                    // The schedule range is widened by one day on each side. It is consulted only
                    // for the absence's start day in the ExportedInDays branch.
                    var schedulesDictionary = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), sStart, AppConstants.GetEndDay(ASPxDateEdit2.Date.AddDays(1)), false);
                    var absences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployees, startDate, endDate, null, 0, 1, true);
                    if (absences != null)
                    {
                        foreach (var absence in absences)
                        {
                            // Only the hours and minutes of the absence are used. Any day count is
                            // not part of this span.
                            var _absenceHours = new TimeSpan(absence.Hours, absence.Minutes, 0);

                            // Absences with a negative duration are skipped. Zero-length ones are
                            // kept.
                            if (_absenceHours.TotalMinutes >= 0)
                            {
                                string _employeeNumber = employee.RhEmployeeNumber.Trim();
                                if (_employeeNumber == string.Empty) _employeeNumber = employee.Number.ToString();

                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = _employeeNumber;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = employee.Name;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = absence.StartDate;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = absence.ReasonCode;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["reason"] = absence.ReasonName;
                                var finalHours = "";

                                // Reasons exported in days write a day fraction in Duracao, while
                                // "total" keeps the raw hours.
                                if (absence.Reason.ExportedInDays)
                                {
                                    // This is the default when the start day has no schedule entry
                                    // or the employee has no schedule that day.
                                    finalHours = "1.0";
                                    var currentDay = absence.StartDate;
                                    if (schedulesDictionary.ContainsKey(currentDay.Date) && schedulesDictionary[currentDay.Date].EmployeeHasSchedule)
                                    {
                                        var minWorkHours = schedulesDictionary[currentDay.Date].MinWorkHours;

                                        // An absence equal to the day's minimum work hours counts
                                        // as one full day.
                                        if (minWorkHours.Hour == _absenceHours.Hours && minWorkHours.Minute == _absenceHours.Minutes)
                                        {
                                            finalHours = "1.0";


                                        }
                                        else
                                        {

                                            var minWorkTimeSpan = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute, 0); ;
                                            // For example, 4 h against an 8 h minimum gives 0.5,
                                            // which the "{0:.0}" format writes as ".5". Commas are
                                            // replaced so the decimal separator is always a dot.
                                            var absenceHoursResult = _absenceHours.TotalHours / minWorkTimeSpan.TotalHours;
                                            absenceHoursResult = Math.Round(absenceHoursResult, 1);
                                            finalHours = String.Format("{0:.0}", absenceHoursResult).Replace(",", ".");
                                        }
                                    }
                                }
                                else
                                {
                                    // Rounding goes up to the next half hour. For example, 2:15
                                    // becomes "2.5" and 2:30, 2:40 becomes "3.0", and 2:00 stays
                                    // "2.0". "total" is set to the same rounded span.
                                    if (ASPxCheckBoxRound.Checked)
                                    {
                                        if (_absenceHours.Minutes != 0)
                                        {
                                            if (_absenceHours.Minutes > 30)
                                            {
                                                finalHours = (_absenceHours.Hours + 1) + ".0";
                                                _absenceHours = new TimeSpan(_absenceHours.Hours + 1, 0, 0);
                                            }
                                            else
                                            {
                                                finalHours = _absenceHours.Hours + ".5";
                                                _absenceHours = new TimeSpan(_absenceHours.Hours, 30, 0);
                                            }
                                        }
                                        else
                                        {
                                            finalHours = _absenceHours.Hours + ".0";
                                            _absenceHours = new TimeSpan(_absenceHours.Hours, 0, 0);
                                        }
                                    }
                                    else
                                    {
                                        // Unrounded hours with two decimals. For example, 1:45
                                        // gives "1.75".
                                        finalHours = String.Format("{0:0.00}", _absenceHours.TotalHours).Replace(",", ".");
                                    }
                                }

                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = finalHours;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["total"] = _absenceHours;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // As with extra hours, a failure leaves the rows added so far in place.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Eticadata Soft", ex);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The check uses the rows from the last consult, so the file always reflects the
            // consulted data and not the current form values.
            if (_finalresult3.Rows.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                StreamWriter sw;
                // The minute-level timestamp and a unique suffix keep names apart between exports. The type prefix is
                // added only for the single-type options 1 and 2, and "all" keeps the bare name.
                string _fileName = "Eticadata_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";

                // Convert.ToInt32 needs the radio value to be numeric. A failure is caught by the
                // outer catch and shown as a file error.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1: _fileName = global::track.resources.Resources.Localization.Resx.ExtraHrs.Replace(" ", string.Empty) + _fileName; break;
                    case 2: _fileName = global::track.resources.Resources.Localization.Resx.Absences + _fileName; break;
                }
                string _caminho = Path.Combine(this.TimeTrackLogic.DownloadsPath, _fileName);
                // File.CreateText overwrites an existing file of the same name.
                sw = File.CreateText(_caminho);

                try
                {
                    string _str;
                    // The duration is read from the grid's bound table, which Page_Load and
                    // ButtonImport_Click set to _finalresult3. Both tables are indexed by the same
                    // row number i.
                    var dt = (DataTable)ASPxGridView1.DataSource;
                    for (int i = 0; i < _finalresult3.Rows.Count; i++)
                    {
                        string _field = _finalresult3.Rows[i]["Numero"].ToString();
                        // Left-pads the number with zeros to five characters, so "123" becomes
                        // "00123". Longer values are written unchanged.
                        while (_field.Length < 5)
                        {
                            _field = "0" + _field;
                        }
                        _str = _field;

                        _str += ";";

                        // Data holds the record's date. It must convert back to a DateTime for the
                        // ddMMyyyy form, so 1 March 2024 becomes "01032024".
                        _str += Convert.ToDateTime(_finalresult3.Rows[i]["Data"]).ToString("ddMMyyyy");

                        _str += ";";

                        _str += _finalresult3.Rows[i]["Codigo"].ToString();

                        _str += ";";

                        //Duration
                        string _dur = dt.Rows[i]["Duracao"].ToString();
                        // Left-pads the duration to six characters, so "2.5" becomes "0002.5" and
                        // ".5" becomes "0000.5". Each line reads Numero;date;Codigo;Duracao.
                        while (_dur.Length < 6)
                        {
                            _dur = "0" + _dur;
                        }
                        _str += _dur.Replace(",", ".");

                        sw.WriteLine(_str);
                        _str = string.Empty;

                    }

                    var confFile = new FileInfo(_caminho);
                    if (confFile.Exists)
                    {
                        // The download URL is the configured downloads base URL plus the file
                        // name, opened in a new tab through a startup script.
                        var _url = TimeTrackLogic.DownloadsUrl + confFile.Name;
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + _url + "','_blank');", true);
                    }

                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");
                    dt?.Dispose();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error(nameof(BuildConfFile), ex);
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
                }
                // Reached after both success and a caught write error, so the writer is closed in
                // either case.
                sw?.Close();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error(nameof(BuildConfFile), ex);
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }

        protected void ASPxButtonCreateExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written or opened when there are no consulted rows.
                if (_finalresult3 != null && _finalresult3.Rows.Count > 0)
                {
                    var filePath = TimeTrackLogic.ExcelPath + "\\Eticadata_" + (DateTime.Now).ToString("yyyy-MM-dd_HHmmss") + ".xlsx";
                    AppLog.Log.Debug("FileName: " + filePath);

                    var wb = new XLWorkbook();
                    var tb = new DataTable();

                    tb.Columns.Add("Número", typeof(string));
                    tb.Columns.Add("Nome funcionario", typeof(string));
                    tb.Columns.Add("Codigo", typeof(string));
                    tb.Columns.Add("Descrição", typeof(string));
                    tb.Columns.Add("Quantidade (H)", typeof(TimeSpan));

                    foreach (DataRow row in _finalresult3.Rows)
                    {
                        // Looks for an existing row with the same number and code. Single quotes
                        // are doubled so values containing them don't break the filter expression.
                        var _regsExistent = tb.Select(string.Format("Número = '{0}' AND Codigo = '{1}'", row["Numero"].ToString().Replace("'", "''"), row["Codigo"].ToString().Replace("'", "''")));
                        if (_regsExistent.Length == 0)
                        {
                            // The first row for a key supplies the employee name and description.
                            // Rows with other dates for the same key are then added to its total.
                            tb.Rows.Add(row["Numero"].ToString(), row["Funcionario"].ToString(), row["Codigo"].ToString(), row["reason"].ToString(), row["total"]);
                        }
                        else
                        {
                            TimeSpan totalRowSpan = (TimeSpan)row["total"];
                            // For example, rows of 2:00 and 1:30 under the same number and code
                            // give a single 3:30 quantity.
                            _regsExistent[0]["Quantidade (H)"] = totalRowSpan.Add((TimeSpan)_regsExistent[0]["Quantidade (H)"]);
                        }
                    }

                    var file1 = wb.Worksheets.Add(tb, "Eticadata");
                    // Inserting two rows pushes the table down so row 1 can hold the period label
                    // and the two dates, with row 2 left blank.
                    file1.Row(1).InsertRowsAbove(2);
                    file1.Row(1).Cell(1).Value = "Periodo";
                    file1.Row(1).Cell(2).Value = ASPxDateEdit1.Date;
                    file1.Row(1).Cell(3).Value = ASPxDateEdit2.Date;
                    wb.Worksheet(1).Columns().AdjustToContents();

                    wb.SaveAs(filePath);

                    var excelFile = new FileInfo(filePath);
                    if (excelFile.Exists)
                    {
                        var _url = TimeTrackLogic.ExcelUrl + excelFile.Name;
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + _url + "','_blank');", true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged here, so the user sees no message when the workbook is
                // not created.
                AppLog.Log.Error("", ex);
            }
        }
    }
}
