/*
 * Builds a fixed-width text export of extra hours, absences and vacation days for the employees
 * chosen in a selection tree over a date range, and shows the same records in a grid first.
 * ButtonImport_Click checks the range and the selection, clears two parallel tables and fills them
 * per employee through LoadEmployeeData and calcVacationsDaysToExport. ButtonCreate_Click then
 * writes one file line per row through BuildConfFile. The file table holds raw values with 0/1
 * flags. The display table holds a positional copy of each row with the flags turned into words.
 * Both tables must stay row-for-row aligned, because the file writer reads the duration from the
 * grid's table at the same index. Consulting must happen before creating, since creation refuses
 * an empty display table.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace time.track_portal.ImportExport
{
    public partial class SAGE : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is granted when the logic reports a cloud setup or the licence enables the
            // export module. A null TimeTrackLogic or licence makes the condition false. When the
            // check fails, the page returns before any setup.
            if (!ValidateUserAccess(null, (TimeTrackLogic?.IsCloud() ?? false)
                                          || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false)))
                return;

            // Runs on every request, before the first-load branch, so labels, menu state and grid
            // texts are in the current language on postbacks too.
            loadLanguageResources();

            // On first load the pickers are seeded with the user's stored filter dates and empty
            // tables are built. Postbacks and callbacks instead rebind the grid to the display
            // table when it exists, so the consulted rows keep showing.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SAGE", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                if (_finalresultForm11 != null)
                {
                    this.ASPxGridView1.DataSource = _finalresultForm11;
                    this.ASPxGridView1.DataBind();
                }
            }
        }

        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(global::track.resources.Resources.Localization.Resx.ImportExport, global::track.resources.Resources.Localization.Resx.SAGE);
            SetActiveMenuItems("ParentImportExport", "SAGE");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = global::track.resources.Resources.Localization.Resx.SAGE;
            ASPxLabel3.Text = global::track.resources.Resources.Localization.Resx.ExportType + ":";
            // The radio items are addressed by index 0 to 3, so the list must keep at least four
            // items in this order.
            ASPxRadioButtonList1.Items[0].Text = global::track.resources.Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = global::track.resources.Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = global::track.resources.Resources.Localization.Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = global::track.resources.Resources.Localization.Resx.Vacations;
            ASPxCheckBoxCreate.Text = global::track.resources.Resources.Localization.Resx.ExportDateEqualEnd;
            ASPxCheckBoxExportHolidays.Text = global::track.resources.Resources.Localization.Resx.GroupAbsences;
            ASPxLabel1.Text = global::track.resources.Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = global::track.resources.Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = global::track.resources.Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = global::track.resources.Resources.Localization.Resx.Consult;
            ButtonCreate.Text = global::track.resources.Resources.Localization.Resx.CreateFile;
        }


        #region LoadInitialData
        /// <summary>
        /// First-load setup only builds the two empty tables.
        /// </summary>
        private void LoadInitialData()
        {
            BuildFinalTable();
            return;
        }

        /// <summary>
        /// Build Final Resalt Table
        /// </summary>
        private void BuildFinalTable()
        {
            #region Build Final DataTable
            // Both tables get ten string columns in the same order. Rows are copied from the file
            // table to the display table through ItemArray, which matches by position. The column
            // order must therefore stay in step, even though the two subsidy columns are named
            // "Subs." here and "Sub." in the display table.
            _finalresult14 = new DataTable();
            _finalresultForm11 = new DataTable();

            _finalresult14.Columns.Add(new DataColumn("HorasFaltas", typeof(string)));
            _finalresult14.Columns.Add(new DataColumn("Funcionario", typeof(string)));            
            _finalresult14.Columns.Add(new DataColumn("Data", typeof(string)));            
            _finalresult14.Columns.Add(new DataColumn("Codigo", typeof(string)));
            _finalresult14.Columns.Add(new DataColumn("Duracao", typeof(string)));
            _finalresult14.Columns.Add(new DataColumn("Horas", typeof(string)));
            _finalresult14.Columns.Add(new DataColumn("Subs.Alimentacao", typeof(string)));
            _finalresult14.Columns.Add(new DataColumn("Subs.Turno", typeof(string)));
            _finalresult14.Columns.Add(new DataColumn("ExcluiEstatisticas", typeof(string)));
            _finalresult14.Columns.Add(new DataColumn("ExcluiProcessamento", typeof(string)));

            _finalresultForm11.Columns.Add(new DataColumn("HorasFaltas", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("Funcionario", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("Data", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("Codigo", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("Duracao", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("Horas", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("Sub.Alimentacao", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("Sub.Turno", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("ExcluiEstatisticas", typeof(string)));
            _finalresultForm11.Columns.Add(new DataColumn("ExcluiProcessamento", typeof(string)));

            #endregion
        }
        #endregion


        #region ImportData
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal start and end dates pass; only an end date earlier than the start is rejected.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate);
                return;
            }

            if (this.SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }

            // The chosen dates are written back to the user's filter state, which the first-load
            // branch of Page_Load reads to prefill the pickers.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clearing removes earlier rows but keeps the columns, so repeated consults replace
            // results instead of piling them up.
            _finalresult14.Clear();
            _finalresultForm11.Clear();

            loadData();

            this.ASPxGridView1.DataSource = _finalresultForm11;
            this.ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Each selected employee is processed in turn, so rows appear grouped per employee in
            // selection order.
            foreach (global::track.application.Dtos.Aggregates.EmployeeReportDto node in SelectionTree.GetSelectedNodesReport())
            {
                string solution = node.IdEmployees.ToString();
                LoadEmployeeData(solution);
            }
        }

        /// <summary>
        /// Appends rows for one employee to both tables, in up to three sections chosen by the
        /// radio value. Each section has its own try/catch, so a failure in one is logged and the
        /// others still run. Guid.Parse sits outside those blocks and throws on an id that is not a
        /// valid Guid.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            Guid idEmp = Guid.Parse(idEmployee);
            var ids = new List<Guid>() { idEmp };

            // An employee that is not in the cached list is skipped without any message.
            EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp);
            if (employee == null) return;

            DateTime StartDateAll = ASPxDateEdit1.Date.Date;
            // StartDateAll drops the time of day. EndDateAll comes from GetEndDay applied to the
            // chosen end date, and it bounds the extra-hour and absence queries.
            DateTime EndDateAll = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            ///Sage Software
            var freeMinutes = false;
            try
            {
                // Value "0" sets freeMinutes, which switches on all three sections below; values
                // "1", "2" and "3" each run just their own section.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    freeMinutes = true;
                }
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || freeMinutes)
                {
                    //Get ExtraHours
                    var resB = CrudService.GetByFilters<ExtraHourDto>(new[]
                        {
                            CrudFilter.In(nameof(ExtraHourDto.IdEmployees), ids),
                            CrudFilter.Between(nameof(ExtraHourDto.Date), StartDateAll, EndDateAll)
                        }
                    ).OrderBy(x => x.Date).ToList();

                    if (resB != null && resB.Count > 0)
                    {
                        // When the threshold is positive, records below it are skipped and the
                        // rest are exported minus the threshold. With a threshold of 1, a record
                        // of 3.5 exports "3.50", and a record of exactly 1 gives 0 and is skipped.
                        // With a threshold of zero or less, the raw quantity text is used.
                        var MinExtraHoursToExport = Core.GetMinExtraHoursToExport(employee);
                        foreach (var plexo in resB)
                        {
                            var quantity = string.Empty;
                            quantity = plexo.Quantity.ToString();

                            if (employee.RhEmployeeNumber.Trim() == string.Empty)
                            {
                                employee.Number.ToString();
                            }

                            if (MinExtraHoursToExport > 0)
                            {
                                try
                                {
                                    if (MinExtraHoursToExport > plexo.Quantity)
                                    {
                                        continue;
                                    }

                                    var value = plexo.Quantity - MinExtraHoursToExport;
                                    if (value > 0)
                                    {
                                        quantity = string.Format("{0:0.00}", value);
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    // If the threshold step throws, the error is logged and the
                                    // row is still added with the unreduced quantity.
                                    AppLog.Log.Error("", ex);
                                }
                            }

                            _finalresult14.Rows.Add();
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["HorasFaltas"] = "H";
                            // The HR number is used when it is not blank after trimming; otherwise
                            // the internal employee number is used.
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Funcionario"] = employee.RhEmployeeNumber.Trim() == string.Empty ? employee.Number.ToString() : employee.RhEmployeeNumber.Trim();
                            // With the checkbox ticked, every row is dated with the chosen end
                            // date in "yyyy-MM-dd HH:mm:ss". Otherwise the record's own date is
                            // stored in the string column's text form.
                            if (ASPxCheckBoxCreate.Checked == true)
                            {
                                _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Data"] = plexo.Date;
                            }
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(plexo.IdTypeExtraHours);
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Duracao"] = quantity;
                            // "1" marks the duration as hours; the display copy turns 1 into
                            // "Horas" and 0 into "Dias".
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Horas"] = "1";
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["ExcluiProcessamento"] = "0";


                            // Copies the row just added by position, then rewrites each flag in
                            // the copy as Sim or Não text for the grid. The file table keeps its
                            // numeric flags.
                            _finalresultForm11.Rows.Add(_finalresult14.Rows[_finalresult14.Rows.Count - 1].ItemArray);
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex2)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Sage Soft", ex2);
            }
            ///
            /// Absences
            ///
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || freeMinutes)
                {
                    // Only absences flagged as justifications with a reason are fetched, for this
                    // employee and within the same bounds as the extra hours.
                    var absenceWithReason = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, StartDateAll, EndDateAll, isJustification: true);

                    if (absenceWithReason != null)
                    {
                        foreach (var employeeAbsence in absenceWithReason)
                        {
                            var rhEmployeeNumber = employee.RhEmployeeNumber.Trim();

                            if (rhEmployeeNumber == string.Empty)
                            {
                                rhEmployeeNumber = employee.Number.ToString();
                            }

                            // The absence's own end date is the row date unless the checkbox
                            // forces the chosen end date. This date also decides which day a
                            // grouped absence is merged into.
                            DateTime endDate = employeeAbsence.EndDate;
                            if (ASPxCheckBoxCreate.Checked == true)
                            {
                                endDate = ASPxDateEdit2.Date;
                            }

                            // Hours and minutes become decimal hours: 7 hours 30 minutes gives
                            // 7.5.
                            var diffHour = new TimeSpan(employeeAbsence.Hours, employeeAbsence.Minutes, 0);
                            var totalHourConvert = diffHour.TotalHours;

                            // With grouping on, an absence is merged into an existing row for the
                            // same employee, reason code and calendar day instead of adding a new
                            // row. The Data filter compares strings, which sort by time because
                            // rows written here use the "yyyy-MM-dd HH:mm:ss" format. The day
                            // window runs from midnight to one second before the next midnight.
                            if (ASPxCheckBoxExportHolidays.Checked == true)
                            {
                                DataRow[] rows = _finalresult14.Select($"Funcionario = '{rhEmployeeNumber}' " +
                                                                      $"AND Codigo = '{employeeAbsence.ReasonCode}' AND Data >= '{endDate.Date.ToString("yyyy-MM-dd HH:mm:ss")}' " +
                                                                      $"AND Data <= '{endDate.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss")}'");

                                if (rows.Length > 0)
                                {
                                    // The first matching row's duration is increased: an existing
                                    // 2 plus 1.5 gives "3,5", written with a decimal comma.
                                    var duration = Conversions.GetDouble(rows[0]["Duracao"]);
                                    rows[0]["Duracao"] = (duration + totalHourConvert).ToString().Replace('.', ',');

                                    DataRow[] rows1 = _finalresultForm11.Select($"Funcionario = '{rhEmployeeNumber}' " +
                                                                      $"AND Codigo = '{employeeAbsence.ReasonCode}' AND Data >= '{endDate.Date.ToString("yyyy-MM-dd HH:mm:ss")}' " +
                                                                      $"AND Data <= '{endDate.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss")}'");

                                    if (rows1.Length == 0)
                                    {
                                        continue;
                                    }

                                    rows1[0]["Duracao"] = (duration + totalHourConvert).ToString().Replace('.', ',');

                                    // A merged absence never adds a row to either table, so the
                                    // following absence goes straight to the next iteration.
                                    continue;
                                }
                            }

                            // A new absence row is marked "F" and dated with endDate in the
                            // sortable format, so later grouping filters can find it.
                            _finalresult14.Rows.Add();
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Data"] = endDate.ToString("yyyy-MM-dd HH:mm:ss");
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Codigo"] = employeeAbsence.ReasonCode;
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Duracao"] = totalHourConvert.ToString().Replace('.', ',');
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Horas"] = "1";
                            // The meal subsidy flag is 1 when the absence covers at least 8 whole
                            // hours: 8 hours 0 minutes gives 1, and 7 hours 59 minutes gives 0.
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Subs.Alimentacao"] = (employeeAbsence.Hours >= 8) ? 1.ToString() : 0.ToString();
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult14.Rows[_finalresult14.Rows.Count - 1]["ExcluiProcessamento"] = "0";


                            _finalresultForm11.Rows.Add(_finalresult14.Rows[_finalresult14.Rows.Count - 1].ItemArray);
                            // These fields are set again on the copy with the values the file row
                            // already holds; only the flag columns below differ between the two
                            // tables.
                            _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Codigo"] = employeeAbsence.ReasonCode;
                            _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Duracao"] = totalHourConvert.ToString().Replace('.', ',');
                            _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                            _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Data"] = endDate.ToString("yyyy-MM-dd HH:mm:ss");
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }
                            if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex2)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", ex2);
            }
            ///
            /// Export Vacations / Ferias
            /// 
            ///
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || freeMinutes)
                {
                    // The vacation query takes the employee id as a string and runs from the start
                    // of the first day to one second before midnight after the last day. Its rows
                    // are read through the startDate, endDate, numberDays and rhEmployeeNumber
                    // columns.
                    DataTable resF = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee,
                                                            ASPxDateEdit1.Date.Date,
                                                            ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

                    if (resF != null)
                        if (resF.Rows.Count > 0)
                        {
                            for (int i = 0; i < resF.Rows.Count; i++)
                            {
                                if (employee.RhEmployeeNumber.Trim() == string.Empty)
                                {
                                    employee.Number.ToString();
                                }

                                var startVacationsDate = Convert.ToDateTime(resF.Rows[i]["startDate"]);
                                var endVacationsDate = Convert.ToDateTime(resF.Rows[i]["endDate"]);
                                var numberDays = Convert.ToInt32(resF.Rows[i]["numberDays"]);
                                // Three overlap cases lead to export: a vacation that starts
                                // inside the range, one that only ends inside it, and one that
                                // starts before the range and ends after it. With a range covering
                                // days 10 to 20, a vacation from day 5 to day 12 takes the second
                                // case and one from day 5 to day 25 takes the third. A vacation
                                // wholly outside the range is ignored.
                                if (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                                {
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);

                                }
                                else if (endVacationsDate.Date >= ASPxDateEdit1.Date.Date && endVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                                {
                                    // Moves the start forward one day at a time to the first day
                                    // of the range, keeping its time of day, so the per-day loop
                                    // begins inside the range.
                                    while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                    {                                        
                                        startVacationsDate = startVacationsDate.AddDays(1);
                                    }

                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                                else if (ASPxDateEdit1.Date.Date > startVacationsDate.Date && ASPxDateEdit1.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date > startVacationsDate.Date)
                                {
                                    while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                    {
                                        startVacationsDate = startVacationsDate.AddDays(1);
                                    }
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                            }
                        }
                    resF = null;
                }
            }
            catch (System.Exception ex2)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", ex2);
            }
        }

        /// <summary>
        /// Walks the vacation one day at a time while the day lies inside both the chosen range and
        /// the vacation, adding one row per working day to both tables. Schedules are fetched from
        /// the day before the start through the day after the end. Every branch moves to the next
        /// day, so the loop always ends.
        /// </summary>
        private void calcVacationsDaysToExport(string idEmployee, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {
            var schedules = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), startVacationsDate.Date.AddDays(-1), AppConstants.GetEndDay(endVacationsDate.AddDays(1)));

            while (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date && startVacationsDate.Date <= endVacationsDate.Date)
            {
                // Unless vacations may fall on unscheduled days, a day is skipped when it has no
                // schedule entry or its entry says the employee has no schedule.
                if (!ParametersDto.VacationsWithoutSchedule) //Ferias Em Dias de Horario
                {
                    if (!schedules.ContainsKey(startVacationsDate.Date) || !schedules[startVacationsDate.Date].EmployeeHasSchedule)
                    {
                        startVacationsDate = startVacationsDate.AddDays(1);
                        continue;
                    }
                }

                // Holidays reported by VerifyHolidays are skipped first, then Saturdays and
                // Sundays. DayOfWeek enum names are fixed English names, so the text test does not
                // depend on culture.
                if (TimeTrackLogic.Logic.Core.VerifyHolidays(startVacationsDate, idEmployee))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                else if (startVacationsDate.DayOfWeek.ToString().Equals("Saturday") || startVacationsDate.DayOfWeek.ToString().Equals("Sunday"))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                }
                else
                {
                    _finalresult14.Rows.Add();
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["HorasFaltas"] = "F";
                    // The employee number comes from the vacation query row, not from the employee
                    // record that the other sections use.
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                    if (ASPxCheckBoxCreate.Checked == true)
                    {
                        _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        // Without the checkbox, the date is stored with DateTime.ToString() in the
                        // current culture's default format, not the sortable format used for
                        // absence rows.
                        _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                    }
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;

                    // The duration is the time of day of the schedule's MinWorkHours, so 08:00
                    // gives 8 hours. A day with no schedule entry uses midnight and gives 0.
                    DateTime positionB = schedules.ContainsKey(startVacationsDate.Date) ? schedules[startVacationsDate.Date].MinWorkHours : DateTime.Now.Date;
                    var diffHour = new TimeSpan(positionB.Hour, positionB.Minute, positionB.Second);
                    var totalHourConvert = diffHour.TotalHours;

                    // A vacation of less than one day halves the scheduled hours, so 8 becomes 4.
                    if (Conversions.GetDouble(resF.Rows[i]["numberDays"], 0) < 1) //  ==.5 Meio dia
                    {
                        totalHourConvert = totalHourConvert / 2;
                    }
                    // For a vacation that starts and ends on the same day with a start hour after
                    // 0, the span between the start and end times replaces the value above: 09:00
                    // to 13:30 gives 4.5.
                    if (startVacationsDate.Date == endVacationsDate.Date && startVacationsDate.Hour > 0)
                    {
                        var startDateTime = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute, startVacationsDate.Second);
                        var endDateTime = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second);

                        diffHour = (endDateTime) - startDateTime;
                        totalHourConvert = diffHour.TotalHours;
                    }

                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Duracao"] = totalHourConvert.ToString().Replace('.', ',');
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Horas"] = "1";
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Subs.Alimentacao"] = 0.ToString();
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["Subs.Turno"] = "0";
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                    _finalresult14.Rows[_finalresult14.Rows.Count - 1]["ExcluiProcessamento"] = "0";


                    // As in the other sections, the copy turns flags into text; Horas is always
                    // "1" here, so the grid shows "Horas".
                    _finalresultForm11.Rows.Add(_finalresult14.Rows[_finalresult14.Rows.Count - 1].ItemArray);
                    _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["HorasFaltas"] = "F";
                    _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                    _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Duracao"] = totalHourConvert.ToString().Replace('.', ',');
                    _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                    if (ASPxCheckBoxCreate.Checked == true)
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                    }
                    else
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                    }
                    if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                    }
                    if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                    }
                    if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Turno"] = "Não";
                    }
                    if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                    }
                    else
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                    }
                    if (_finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"] = "Dias";
                    }
                    else
                    {
                        _finalresultForm11.Rows[_finalresultForm11.Rows.Count - 1]["Horas"] = "Horas";
                    }

                    // Only days that produced a row advance here; the skip branches above advance
                    // on their own.
                    startVacationsDate = startVacationsDate.AddDays(1);
                }
            }
        }
        #endregion

        #region CreateFile
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The check reads the display table, which the file writer walks alongside the file
            // table.
            if (_finalresultForm11.Rows.Count == 0)
            {
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.TheTableHasNoData);
                return;
            }
            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                StreamWriter myWriter;
                // One resource key, formatted with the export name, gives the audit title in four
                // languages, and the audit entry is recorded before the file is written.
                string Title = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "SAGE");
                string TitleEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "SAGE");
                string TitleFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "SAGE");
                string TitleES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "SAGE");

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, Title, TitleEN, TitleFR, TitleES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The file name has minute resolution and a unique suffix, so a second export within the
                // same minute does not overwrite the earlier file.
                string filename = "Sage" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";

                // Export type 1 prefixes the file name with the extra-hours label stripped of
                // spaces, and type 2 with the absences label; types 0 and 3 keep the plain name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 0:
                        break;
                    case 1:
                        filename = global::track.resources.Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + filename;
                        break;
                    case 2:
                        filename = global::track.resources.Resources.Localization.Resx.Absences + filename;
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }

                // The file goes into the downloads folder, whose directory is created if needed.
                // File.CreateText replaces an existing file of the same name.
                string pathName = System.IO.Path.Combine(TimeTrackLogic.DownloadsPath, filename);

                global::track.application.Helpers.FileHelper.EnsureDirectoryExists(pathName);

                myWriter = File.CreateText(pathName);

                try
                {
                    string idEmployees, employeeNumber, A, dates, result;
                    // The grid's data source is the display table bound on consult or on the
                    // postback in Page_Load. Its row y matches file-table row y because every row
                    // is added to both tables together.
                    var contentSage = (DataTable)ASPxGridView1.DataSource;

                    for (int y = 0; y < _finalresult14.Rows.Count; y++)
                    {
                        // A row is written when any of the kind, employee or code fields is
                        // non-empty.
                        if (_finalresult14.Rows[y]["HorasFaltas"].ToString().CompareTo("") != 0
                                  || _finalresult14.Rows[y]["Funcionario"].ToString().CompareTo("") != 0
                                  || _finalresult14.Rows[y]["Codigo"].ToString().CompareTo("") != 0)
                        {
                            // Each line is fixed width: the employee number right-aligned in 10
                            // characters, the date as dd.MM.yyyy, the code right-aligned in 10,
                            // the literal "    1.00", then the quantity right-aligned in 14. For
                            // employee "123" and code "FE", the line starts with seven spaces and
                            // "123", then the date, eight spaces and "FE".
                            idEmployees = _finalresult14.Rows[y]["Funcionario"].ToString();
                            employeeNumber = EmployeeNumber(idEmployees);
                            string DATA = _finalresult14.Rows[y]["Data"].ToString();
                            employeeNumber += DateBuilder(DATA);
                            // Codes longer than 10 characters are written in full, which widens
                            // the line.
                            A = _finalresult14.Rows[y]["Codigo"].ToString();
                            while (A.Length < 10) A = " " + A;
                            employeeNumber += A;
                            dates = "    1.00";
                            employeeNumber += dates;
                            // The quantity is read from the display row at the same index and
                            // formatted with two decimals. It is given a decimal comma, passed
                            // through FormatQuantity, then padded by QuantityBuilder, which turns
                            // commas back into dots.
                            var Quantity = Conversions.GetDouble(contentSage.Rows[y]["Duracao"]);
                            result = string.Format("{0:0.00}", Quantity);

                            result = result.Replace('.', ',');

                            result = global::track.application.Helpers.StringHelper.FormatQuantity(result);

                            employeeNumber += QuantityBuilder(result);

                            myWriter.WriteLine(employeeNumber);
                            employeeNumber = string.Empty;
                        }
                    }

                    FileInfo file = new FileInfo(pathName);

                    if (file.Exists)
                    {
                        string fullFilePath = TimeTrackLogic.DownloadsUrl + file.Name;
                        // After the partial postback, a startup script opens the file's download
                        // URL in a new window.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + fullFilePath + "','_blank');", true);
                    }

                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.FileCreatedSuccess, "Success");

                    contentSage?.Dispose();
                }
                catch (System.Exception ex)
                {
                    AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile);
                }

                // The writer is closed after the inner block whether writing succeeded or failed
                // and was logged, which flushes the buffered lines to disk.
                if (myWriter != null)
                {
                    myWriter.Close(); // Close the writer and underlying file.
                }
            }
            catch (System.Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(global::track.resources.Resources.Localization.Resx.ErrorCreatingFile);
            }
        }

        /// <summary>
        /// Turns commas into dots and left-pads with spaces to 14 characters, so "3,50" becomes ten
        /// spaces followed by "3.50". Strings already 14 or longer are returned as they are.
        /// </summary>
        private string QuantityBuilder(string Quantity)
        {
            Quantity = Quantity.Replace(",", ".");
            while (Quantity.Length < 14) Quantity = " " + Quantity;
            return Quantity;
        }

        /// <summary>
        /// Parses the stored text with Convert.ToDateTime under the current culture. It returns the
        /// day and month padded to two digits plus the year, separated by dots: day 5 of month 3
        /// gives "05.03." followed by the year.
        /// </summary>
        private string DateBuilder(string Date)
        {
            DateTime dateToConvert = Convert.ToDateTime(Date.ToString());
            string day = dateToConvert.Day.ToString();
            if (day == string.Empty)
                day = "  ";
            if (day.Length == 1)
                day = "0" + dateToConvert.Day.ToString();
            string month = dateToConvert.Month.ToString();
            if (month == string.Empty)
                month = "  ";
            if (month.Length == 1)
                month = "0" + dateToConvert.Month.ToString();
            string year = dateToConvert.Year.ToString();
            if (year == string.Empty)
                year = "  ";
            return day + "." + month + "." + year;
        }

        /// <summary>
        /// Right-aligns the number in a 10-character field, so "123" gets seven leading spaces. An
        /// empty string or one longer than 10 characters yields ten spaces, and the number is then
        /// left out of the line.
        /// </summary>
        private string EmployeeNumber(string Number)
        {
            switch (Number.Length)
            {
                case 1:
                    return "         " + Number;
                case 2:
                    return "        " + Number;
                case 3:
                    return "       " + Number;
                case 4:
                    return "      " + Number;
                case 5:
                    return "     " + Number;
                case 6:
                    return "    " + Number;
                case 7:
                    return "   " + Number;
                case 8:
                    return "  " + Number;
                case 9:
                    return " " + Number;
                case 10:
                    return Number;
            }
            return "          ";
        }
        #endregion
    }
}
