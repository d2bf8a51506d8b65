/*
 * Collects extra hours, absences and vacations for the employees picked in a selection tree over a
 * date range, shows them in a DevExpress grid and writes them to a comma-separated text file for
 * download. The consult button checks the filters, empties two parallel DataTables and fills them
 * one employee at a time through LoadEmployeeData and calcVacationsDaysToExport. The first table
 * keeps raw "0"/"1" flags. The second holds the same rows with those flags turned into Sim/Não and
 * Dias/Horas text, and it is bound to the grid. The create button writes one line per row of the
 * first table but reads each duration from the grid's table at the same index, so the two tables
 * must stay aligned row for row.
 */
using DevExpress.Web;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Models;
using track.application.Logic;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class SAGEPastel : BasePageExtended
    {         
        /// <summary>
        /// Runs on every request: it checks access, localizes the controls and then either prepares
        /// the page on first load or rebinds the grid on postbacks and callbacks.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // In the cloud the export module always counts as granted; otherwise the licence flag
            // decides, and a missing logic object or licence counts as not granted. Returning here
            // skips localization and grid binding for the whole request.
            if (!ValidateUserAccess(module: TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
            {
                return;
            }

            loadLanguageResources();

            // Only the first request seeds the date editors from the filters that
            // ButtonImport_Click saves, so dates the user edits are not reset on later postbacks.
            if (IsCallback == false && IsPostBack == false)
            {
                AddViewPageAudit("SAGEPastel", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                // Carregar dados iniciais
                LoadInitialData();
            }
            else
            {
                // Rebind the grid if data exists
                if (_finalresultForm13 != null)
                {
                    // Binding again on each postback keeps the grid showing the current rows. It
                    // also sets the DataSource that BuildConfFile later casts back to a DataTable
                    // to read durations.
                    ASPxGridView1.DataSource = _finalresultForm13;
                    ASPxGridView1.DataBind();
                }
            }
        
        }
    
        /// <summary>
        /// Sets every caption from the localized resources on each request. The radio items are
        /// labelled by position, so the order of the items in the markup decides which text each
        /// choice shows.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(
                Resources.Localization.Resx.ImportExport,
                Resources.Localization.Resx.SAGEPastel);

            SetActiveMenuItems("ParentImportExport", "SAGEPastel");
            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.SAGEPastel;
            ASPxLabel3.Text = Resources.Localization.Resx.ExportType + ":";
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Resources.Localization.Resx.Vacations;
            // When this box is checked, every exported row is dated with the end of the filter
            // range instead of its own date.
            ASPxCheckBoxCreate.Text = Resources.Localization.Resx.ExportDateEqualEnd;
            // When this box is checked, absences for the same employee, reason code and day are
            // merged into one row in LoadEmployeeData.
            ASPxCheckBoxExportHolidays.Text = Resources.Localization.Resx.GroupAbsences;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        /// <summary>
        /// Only delegates to BuildFinalTable, which replaces both result tables with empty ones.
        /// </summary>
        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Creates both result tables with string columns only, so every value, including dates and
        /// durations, is stored and compared as text.
        /// </summary>
        private void BuildFinalTable()
        {
            // Resultado da importação
            _finalresult21 = new DataTable();
            // This second table is the one bound to the grid. Its rows are copies of rows from the
            // first table with the flag columns rewritten as words.
            _finalresultForm13 = new DataTable();
            

            // add columns
            _finalresult21.Columns.Add("HorasFaltas", typeof(string));
            // Rows are copied between the tables by ItemArray, so the column order must stay the
            // same in both tables. The names differ, though: "Subs.Alimentacao" and "Subs.Turno"
            // here, "Sub." in the second table.
            _finalresult21.Columns.Add("Funcionario", typeof(string));
            _finalresult21.Columns.Add("Data", typeof(string));
            _finalresult21.Columns.Add("Codigo", typeof(string));
            _finalresult21.Columns.Add("Duracao", typeof(string));
            _finalresult21.Columns.Add("Horas", typeof(string));
            _finalresult21.Columns.Add("Subs.Alimentacao", typeof(string));
            _finalresult21.Columns.Add("Subs.Turno", typeof(string));
            _finalresult21.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult21.Columns.Add("ExcluiProcessamento", typeof(string));

            //Add Columns
            _finalresultForm13.Columns.Add("HorasFaltas", typeof(string));
            _finalresultForm13.Columns.Add("Funcionario", typeof(string));
            _finalresultForm13.Columns.Add("Data", typeof(string));
            _finalresultForm13.Columns.Add("Codigo", typeof(string));
            _finalresultForm13.Columns.Add("Duracao", typeof(string));
            _finalresultForm13.Columns.Add("Horas", typeof(string));
            // Code that writes to the second table must use the "Sub." names. The "Subs." names
            // exist only in the first table.
            _finalresultForm13.Columns.Add("Sub.Alimentacao", typeof(string));
            _finalresultForm13.Columns.Add("Sub.Turno", typeof(string));
            _finalresultForm13.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm13.Columns.Add("ExcluiProcessamento", typeof(string));
        }

        /// <summary>
        /// Validates the filters, saves them as the user's default dates, rebuilds both tables from
        /// scratch and rebinds the grid. Nothing is queried when validation fails.
        /// </summary>
        protected void ButtonImport_Click(object sender, System.EventArgs e)
        {
            // Compares the full DateTime values. An equal start and end date passes and gives a
            // one-day range.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            // Saving the filters here lets the next first load of the page restore the same range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
         

            // Clear tables
            _finalresult21.Clear();
            // DataTable.Clear removes rows but keeps the columns. Without it, a second consult
            // would add its rows to those of the previous one.
            _finalresultForm13.Clear();

            // Load data
            loadData();
            
                // The grid always shows the second table, with the Sim/Não text, never the raw
                // first table.
                ASPxGridView1.DataSource = _finalresultForm13;
                ASPxGridView1.DataBind(); 
        }

        /// <summary>
        /// Loads the data of each selected employee in the order the selection tree returns them.
        /// Rows for all employees go into the same two tables.
        /// </summary>
        private void loadData()
        {
            foreach (EmployeeReportDto node in SelectionTree.GetSelectedNodesReport())
            {
                LoadEmployeeData(node.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Adds rows for one employee in up to three sections: extra hours, absences and vacations.
        /// Each section has its own try, so a failure in one is logged and the next section still
        /// runs. A radio value of "0" turns all three on; "1", "2" and "3" each select one section.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            Guid idemp = Guid.Parse(idEmployee);
            // Single-item list, because the extra-hours and absence queries take a collection of
            // employee ids.
            List<Guid> xx = new List<Guid> {idemp};

            EmployeeDto em = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idemp);
            // An id that is not found in the cached employee list adds no rows and shows no
            // message.
            if (em == null)
            {
                return;
            }

            // The range runs from midnight of the start date; the end date is widened with
            // GetEndDay before the extra-hours and absence queries.
            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = ASPxDateEdit2.Date.GetEndDay();

            // Set only when the "all" choice is selected. Each section then runs whatever its own
            // value check says.
            bool export = false;

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    export = true;
                }

                //Verificar se e para exportar extrahours
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || export == true)
                {
                    // Fetches this employee's extra-hour records inside the range, sorted by date,
                    // so the rows are added in date order.
                    List<ExtraHourDto> eh1 = CrudService.GetByFilters<ExtraHourDto>(
                        CrudFilter.In(nameof(ExtraHourDto.IdEmployees), xx),
                        CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endDate))
                        .OrderBy(x => x.Date)
                        .ToList();

                    if (eh1 != null && eh1.Count > 0)
                    {
                        // A per-employee threshold. When it is above zero, only the part of each
                        // record above it is exported.
                        int minExtraHours = Core.GetMinExtraHoursToExport(em);

                        foreach (var extraHour in eh1)
                        {
                            string value = extraHour.Quantity.ToString();

                            // Verificar se há valor mínimo de extras a exportar
                            if (em.RhEmployeeNumber.Trim() == String.Empty)
                            {
                                string number = em.Number.ToString();
                            }

                            // Threshold rule: a record at or below the minimum is skipped, and a
                            // larger one exports only the difference. For example, a minimum of 2
                            // with a quantity of 5.5 gives 3.5, while 1.5 or exactly 2 adds no
                            // row.
                            if (minExtraHours > 0)
                            {
                                try
                                {
                                    if (minExtraHours > extraHour.Quantity)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        decimal resultValue = extraHour.Quantity - minExtraHours;
                                        if (resultValue > 0)
                                        {
                                            // Formatted with two decimals in the current culture.
                                            // With no threshold, value keeps the raw
                                            // Quantity.ToString() text instead.
                                            value = string.Format("{0:0.00}", resultValue);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    AppLog.Log.Error("", e);
                                }
                            }

                            // Adds an empty row and fills it through index Count - 1, which is the
                            // row just added.
                            _finalresult21.Rows.Add();
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["HorasFaltas"] = "H";
                            // Falls back to the internal employee number when the HR number is
                            // blank after trimming.
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Funcionario"] = em.RhEmployeeNumber.Trim() == String.Empty ? em.Number.ToString() : em.RhEmployeeNumber.Trim();

                            if (ASPxCheckBoxCreate.Checked == true)
                            {
                                // Usado no FORM13
                                _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                // The DateTime is stored in a string column, so it keeps its
                                // default string form rather than the fixed yyyy-MM-dd HH:mm:ss
                                // format used elsewhere.
                                _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Data"] = extraHour.Date;
                            }

                            // Maps the extra-hour type to its export code.
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Duracao"] = value;
                            // "1" here becomes "Horas" in the grid table. Extra-hour rows are
                            // always exported as hours.
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Horas"] = "1";
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                            // FORM13
                            _finalresultForm13.Rows.Add(_finalresult21.Rows[_finalresult21.Rows.Count - 1].ItemArray);

                            // Translation rule for the four flag columns: "0" becomes "Sim" and
                            // anything else "Não". Extra-hour rows always carry "0", so they
                            // always show "Sim".
                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }

                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }

                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }

                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }

                            // Unit rule: "0" becomes "Dias" and anything else "Horas".
                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An error ends the extra-hour loop for this employee. Rows already added stay in
                // both tables.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Sage Soft", e);
            }

            // Verificar se e para exportar faltas e/ou ferias
            try
            {
                // Absences run for the value "2" or for "all".
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || export == true)
                {
                    // Returns the employee's absences with their reason in the range. Grouping on
                    // this page is done afterwards, against the rows already in the tables.
                    var grouped = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(xx, startDate, endDate, null, 0, 1, true);
                    if (grouped != null)
                    {
                        foreach (AbsenceWithReasonDto abs in grouped)
                        {
                            // Verificar número de funcionario de RH
                            String rhNumber = em.RhEmployeeNumber.Trim();
                            // Same HR-number fallback as for extra hours. It is computed once so
                            // the merge lookup and the new row use the same key.
                            if (rhNumber == String.Empty)
                            {
                                rhNumber = em.Number.ToString();
                            }

                            // Obter data final da falta
                            DateTime endAbsenceDate = abs.EndDate;
                            // With the end-date option checked, every absence is dated with the
                            // end of the filter range, so merging then collects all matching
                            // absences of the range into one row.
                            if (ASPxCheckBoxCreate.Checked == true)
                            {
                                endAbsenceDate = ASPxDateEdit2.Date;
                            }

                            // Converter horas do dia
                            TimeSpan t = new TimeSpan(abs.Hours, abs.Minutes, 0);
                            // Hours plus minutes in decimal hours. For example, 7 h 30 min gives
                            // 7.5.
                            double totalHours = t.TotalHours;

                            // With merging on, the code looks for an existing row with the same
                            // employee, code and calendar day. Data is text, so the day range is a
                            // string comparison, which works because yyyy-MM-dd HH:mm:ss sorts in
                            // date order. Rows written in another date format do not match.
                            if (ASPxCheckBoxExportHolidays.Checked)
                            {
                                // obter registo na tabela final (com o mesmo valor)
                                DataRow[] r1 = _finalresult21.Select(string.Format("Funcionario = '{0}' AND Codigo = '{1}' AND Data >= '{2}' AND Data <= '{3}'", rhNumber, abs.ReasonCode, endAbsenceDate.Date.ToString("yyyy-MM-dd HH:mm:ss"), endAbsenceDate.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss")));
                                // Only the first match is updated. Later duplicates, if any, keep
                                // their own values.
                                if (r1.Length > 0)
                                {
                                    // somar os valores já existentes
                                    double currentAbsenceHours = Conversions.GetDouble(r1[0]["Duracao"], 0);
                                    // Adds the new hours to the stored duration and writes it back
                                    // with a comma separator. For example, 4 plus 3.5 is stored as
                                    // "7,5".
                                    r1[0]["Duracao"] = (currentAbsenceHours + totalHours).ToString().Replace('.', ',');

                                    // obter registo na tabela do formulário 13 (com o mesmo valor)
                                    DataRow[] r2 = _finalresultForm13.Select(string.Format("Funcionario = '{0}' AND Codigo = '{1}' AND Data >= '{2}' AND Data <= '{3}'", rhNumber, abs.ReasonCode, endAbsenceDate.Date.ToString("yyyy-MM-dd HH:mm:ss"), endAbsenceDate.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss")));
                                    // The grid table gets the same total, built from the first
                                    // table's old value, so both tables hold equal durations for
                                    // the merged row.
                                    if (r2.Length > 0)
                                    {
                                        // somar os valores já existentes
                                        r2[0]["Duracao"] = (currentAbsenceHours + totalHours).ToString().Replace('.', ',');
                                    }
                                    // A merged absence adds no row of its own, which keeps the two
                                    // tables aligned.
                                    continue;
                                }
                            }
                            

                            // adicionar faltas á tabela FINAL
                            _finalresult21.Rows.Add();
                            // "F" marks absence rows, while extra hours use "H".
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Funcionario"] = rhNumber;
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Data"] = endAbsenceDate.ToString("yyyy-MM-dd HH:mm:ss");
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Codigo"] = abs.ReasonCode;
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Horas"] = "1";
                            // The meal-subsidy flag is "1" only for absences of 8 whole hours or
                            // more. For example, 8 h 00 gives "1", which shows as "Não", and 7 h
                            // 59 gives "0", which shows as "Sim".
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Subs.Alimentacao"] = (abs.Hours >= 8 ? 1 : 0).ToString();
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                            // adicionar faltas á tabela FORM13
                            _finalresultForm13.Rows.Add(_finalresult21.Rows[_finalresult21.Rows.Count - 1].ItemArray);
                            // These values are already in the copied ItemArray. They are set again
                            // here with the same values.
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Codigo"] = abs.ReasonCode;
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Funcionario"] = rhNumber;
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Data"] = endAbsenceDate.ToString("yyyy-MM-dd HH:mm:ss");

                            // Same Sim/Não and Dias/Horas translation as for extra hours, applied
                            // to the copy that was just added.
                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }

                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }

                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }

                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }

                            if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"] = "Horas";
                            }

                        }

                    }
                }
            }
            catch (Exception e)
            {
                // An error ends the absence loop for this employee. Rows already added stay in
                // both tables.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", e);
            }

            // Obter período de férias
            try
            {
                // Vacations run for the value "3" or for "all".
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || export == true)
                {                  
                    // The end bound is 23:59:59 of the filter's end day, so vacations that start
                    // on that day are included.
                    DataTable resF = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                    if (resF != null)
                    {
                        if (resF.Rows.Count > 0)
                        {
                            for (int i = 0; i < resF.Rows.Count; i++)
                            {
                                // Verificar número de funcionario de RH
                                if (em.RhEmployeeNumber.Trim() == String.Empty)
                                {
                                    String number = em.Number.ToString();
                                }

                                // Convert throws on a null or unreadable value. The block's catch
                                // then logs it and stops the remaining vacation rows.
                                DateTime startVacationsDate = Convert.ToDateTime(resF.Rows[i]["startDate"]);
                                DateTime endVacationsDate = Convert.ToDateTime(resF.Rows[i]["endDate"]);
                                int numberDays = Convert.ToInt32(resF.Rows[i]["numberDays"]);

                                // First case: the vacation starts inside the filter range and is
                                // exported from its own start.
                                if (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                                {
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                                else if (endVacationsDate.Date >= ASPxDateEdit1.Date.Date && endVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                                {
                                    // Second case: the vacation started before the range and ends
                                    // inside it. The start is moved forward one day at a time
                                    // until it reaches the filter's start day, keeping its time of
                                    // day. For example, a vacation that began three days early
                                    // moves forward three days.
                                    while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                    {
                                        startVacationsDate = startVacationsDate.AddDays(1);
                                    }
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                                else if (ASPxDateEdit1.Date.Date > startVacationsDate.Date && ASPxDateEdit1.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date > startVacationsDate.Date)
                                {
                                    // Third case: the range lies strictly inside a longer
                                    // vacation. The start is moved to the filter's start day, and
                                    // the day loop in calcVacationsDaysToExport stops at the
                                    // filter's end day.
                                    while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                    {
                                        startVacationsDate = startVacationsDate.AddDays(1);
                                    }
                                    calcVacationsDaysToExport(idEmployee, startVacationsDate, endVacationsDate, resF, i);
                                }
                            }
                        }
                    }
                    // Vacations that neither start nor end in the range and do not contain it add
                    // no rows.
                    resF = null;
                }
            }
            catch (Exception e)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", e);
            }
        }

        /// <summary>
        /// Walks the vacation day by day inside the filter range and adds one "F" row per countable
        /// day to both tables. Days off schedule (unless the parameter allows them), holidays and
        /// weekends are skipped. The employee number comes from the vacation query row i, not from
        /// the employee record.
        /// </summary>
        private void calcVacationsDaysToExport(string idEmployee, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {
            // Schedules are loaded from one day before the start to the end of the day after the
            // vacation ends, so every day the loop visits has a lookup.
            Dictionary<DateTime, ScheduleDto> employeeSchedules = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), startVacationsDate.Date.AddDays(-1), endVacationsDate.AddDays(1).GetEndDay(), false);

            // Stops at whichever comes first: the filter's end day or the vacation's last day. A
            // start before the filter start ends the loop at once, which is why the callers move
            // it forward first.
            while (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date && startVacationsDate.Date <= endVacationsDate.Date)
            {
                // Unless the parameter allows vacations without a schedule, days with no schedule
                // entry or no schedule for the employee are not counted.
                if (!ParametersDto.VacationsWithoutSchedule)
                {
                    if (!employeeSchedules.ContainsKey(startVacationsDate.Date) || employeeSchedules[startVacationsDate.Date].EmployeeHasSchedule == false)
                    {
                        startVacationsDate = startVacationsDate.AddDays(1);
                        continue;
                    }
                }

                // Holidays are skipped before the weekend test. Every branch moves the date
                // forward, so the loop always ends.
                if (TimeTrackLogic.Logic.Core.VerifyHolidays(startVacationsDate, idEmployee) == true)
                {
                    // nao contabilizar este dia se for feriado e nao exportar formato de feriados
                    startVacationsDate = startVacationsDate.AddDays(1);
                }
                else
                {
                    // Não e suposto efetuar exportação se o dia corresponder a sábado ou domingo
                    if (startVacationsDate.DayOfWeek.ToString().Equals("Saturday") ||
                        startVacationsDate.DayOfWeek.ToString().Equals("Sunday"))
                    {
                        // DayOfWeek.ToString returns the enum name, which does not depend on
                        // culture, so this weekend test works in any language.
                        startVacationsDate = startVacationsDate.AddDays(1);
                    }
                    else
                    {

                        // One row per counted vacation day, so a five-day week of vacation gives
                        // five rows.
                        _finalresult21.Rows.Add();
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["HorasFaltas"] = "F";
                        // The number is taken as the query returns it, with no fallback to the
                        // internal number.
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];

                        if (ASPxCheckBoxCreate.Checked == true)
                        {
                            // Usado no FORM13
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            // With the option unchecked, the date is stored with the default
                            // DateTime.ToString format of the current culture.
                            _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                        }

                        // Every vacation day uses the single vacations code from the parameters.
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;

                        // Only the time of day of MinWorkHours is used. With no schedule entry,
                        // midnight is used, so the day counts 0 hours.
                        DateTime minWorkHours = employeeSchedules.ContainsKey(startVacationsDate.Date) ? employeeSchedules[startVacationsDate.Date].MinWorkHours : DateTime.Now.Date;
                        TimeSpan minHours = new TimeSpan(minWorkHours.Hour, minWorkHours.Minute,
                            minWorkHours.Second);

                        // For example, a schedule minimum of 08:00 gives 8 hours.
                        var totalDayHours = minHours.TotalHours;

                        if (Conversions.GetDouble(resF.Rows[i]["numberDays"], 0) < 1)
                        {
                            // Vacations with fewer than 1 day in numberDays count half the day.
                            // For example, 8 hours becomes 4.
                            totalDayHours /= 2;
                        }

                        // When the vacation starts and ends on the same day with a non-zero
                        // start hour, the day's hours are replaced by the time between start and
                        // end. For example, 09:00 to 13:00 gives 4.
                        if (startVacationsDate.Date == endVacationsDate.Date && startVacationsDate.Hour > 0)
                        {
                            TimeSpan initDayHours = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute,
                                startVacationsDate.Second);
                            TimeSpan endDayHours = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute,
                                endVacationsDate.Second);

                            TimeSpan dayHours = endDayHours - initDayHours;
                            totalDayHours = dayHours.TotalHours;
                        }

                        // Written with a comma as the decimal separator, so 4.5 is stored as
                        // "4,5".
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Duracao"] = totalDayHours.ToString().Replace('.', ',');
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Horas"] = "1";
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Subs.Alimentacao"] = 0.ToString();
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["Subs.Turno"] = "0";
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                        _finalresult21.Rows[_finalresult21.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                        // FORM13
                        _finalresultForm13.Rows.Add(_finalresult21.Rows[_finalresult21.Rows.Count - 1].ItemArray);
                        // These values are already in the copied ItemArray. They are set again
                        // with the same values.
                        _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["HorasFaltas"] = "F";
                        _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                        _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Duracao"] = totalDayHours.ToString().Replace('.', ',');
                        _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];

                        // Same date rule as the first table, so both tables keep equal Data values
                        // for each vacation row.
                        if (ASPxCheckBoxCreate.Checked == true)
                        {
                            // Usado no FORM13
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                        }

                        // Same Sim/Não and Dias/Horas translation as for the other row types.
                        if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                        }
                        else
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                        }

                        if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                        }
                        else
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                        }

                        if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"] = "Sim";
                        }
                        else
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Turno"] = "Não";
                        }

                        if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                        }
                        else
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                        }

                        if (_finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"] = "Dias";
                        }
                        else
                        {
                            _finalresultForm13.Rows[_finalresultForm13.Rows.Count - 1]["Horas"] = "Horas";
                        }

                        // Moves to the next calendar day after a row is written.
                        startVacationsDate = startVacationsDate.AddDays(1);
                    }
                 }
            }
        }

        /// <summary>
        /// Refuses to write a file when the grid table has no rows; otherwise it builds the file.
        /// </summary>
        protected void ButtonCreate_Click(object sender, System.EventArgs e)
        {
            // The check uses the grid table, but BuildConfFile loops over the first table, which
            // holds the same number of rows.
            if (_finalresultForm13.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error", "");
                return;
            }
            BuildConfFile();
        }

        /// <summary>
        /// Records an audit entry, then writes the file under the downloads path and opens it in a
        /// new browser window. Any failure is logged and shown as an error message.
        /// </summary>
        private void BuildConfFile()
        {
            try
            {
                // Log Audit
                string tempPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "SAGE Pastel Payroll");
                string tempEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "SAGE Pastel Payroll");
                string tempFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "SAGE Pastel Payroll");
                string tempES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "SAGE Pastel Payroll");
                // The audit entry is written before the file, so it is recorded even when writing
                // fails.
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, tempPT, tempEN, tempFR, tempES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
      
                // The name joins the timestamp to the minute and a 32-character GUID with no
                // dashes.
                string txt = "Sage" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";

                // Overtime-only and absence-only exports get a localized prefix on the file name.
                // "All" and vacations keep the plain "Sage" name with a minute timestamp and a
                // unique suffix, so two exports in the same minute do not share one file name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        {
                            txt = Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + txt;
                            break;
                        }

                    case 2:
                        {
                            txt = Resources.Localization.Resx.Absences + txt;
                            break;
                        }
                }
                string fullFileName = Path.Combine(TimeTrackLogic.DownloadsPath, txt);
                FileHelper.EnsureDirectoryExists(fullFileName);
                // File.CreateText creates or overwrites the file. The writer buffers its output,
                // so the content is complete only after Close.
                StreamWriter scvFile = File.CreateText(fullFileName);

                try
                {
                    string ss;
                    string p;
                    string h;
                    string d;

                    // This is the table bound to the grid, which Page_Load binds again on this
                    // postback.
                    DataTable form13 = (DataTable)ASPxGridView1.DataSource;

                    // Iterates the first table by index. Its rows match the grid table's rows at
                    // the same index because every row is added to both tables together.
                    for (int i = 0; i < _finalresult21.Rows.Count; i++)
                    {
                        // A row is skipped only when the HorasFaltas, Funcionario and Codigo
                        // fields are all empty.
                        if (_finalresult21.Rows[i]["HorasFaltas"].ToString().CompareTo("") != 0
                            || _finalresult21.Rows[i]["Funcionario"].ToString().CompareTo("") != 0
                            || _finalresult21.Rows[i]["Codigo"].ToString().CompareTo("") != 0)
                        {
                            p = _finalresult21.Rows[i]["Funcionario"].ToString();
                            h = _finalresult21.Rows[i]["Codigo"].ToString();
                            // The duration is read from the grid table at the same index, not from
                            // the first table.
                            double xx = Conversions.GetDouble(form13.Rows[i]["Duracao"], 0);
                            d = string.Format("{0:0.00}", xx);
                            // Two decimals with any comma turned into a dot, so a duration of 7.5
                            // is always written as "7.50" whatever the culture.
                            d = d.Replace(',', '.');
                            // Line layout: employee, code, two empty fields, duration, two empty
                            // fields, then N. For example, employee 42 with code X and 7.5 hours
                            // gives "42,X,,,7.50,,,N".
                            ss = p + "," + h + ",,," + d + ",,,N";
                            scvFile.WriteLine(ss);
                            ss = string.Empty;
                        }
                    }

                    // open file
                    FileInfo file = new FileInfo(fullFileName);
                    // CreateText has already created the file, so this test holds once creation
                    // succeeded.
                    if (file.Exists == true)
                    {
                        string baseUrl = TimeTrackLogic.DownloadsUrl + file.Name;
                        // The browser opens the download URL only after this response arrives, by
                        // which time Close below has run.
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + baseUrl + "','_blank');", true);
                    }

                    // Mostrar mensagem
                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success", "");

                    // Dispose da data table
                    form13?.Dispose();
                }
                catch (Exception e)
                {
                    // Errors while writing rows are logged and reported, and the code still goes
                    // on to close the writer.
                    AppLog.Log.Error("BuildConfFile", e);

                    // Mostrar mensagem
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
                }

                // Closing flushes the buffered lines to disk. The writer stays open if the catch
                // handler itself throws.
                if (scvFile != null)
                {
                    scvFile.Close();
                }
            }
            catch (Exception e)
            {
                // Catches failures before or during file creation, such as the audit, the path or
                // the directory, where no writer exists yet.
                AppLog.Log.Error("BuildConfFile", e);

                // Mostrar mensagem
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error", "");
            }
        }

        /// <summary>
        /// Returns, as DateTime items in an ArrayList, the days of the given month for which
        /// IsHoliday returns true and that fall Monday to Friday.
        /// </summary>
        private ArrayList GetAvailableWorkDays(int month, int year)
        {
            ArrayList OutArray = new ArrayList();

            // Numero de dias do mes corrente
            int dias = DateTime.DaysInMonth(year, month);

            // Day numbers run from 1 to the month's length, so leap-year February is handled by
            // DaysInMonth.
            for (int i = 1; i <= dias; i++)
            {
                DateTime data = new DateTime(year, month, i);

                //não contar sábados e domingos como férias
                if (TimeTrackLogic.Logic.IsHoliday(i, month, year) && data.DayOfWeek != DayOfWeek.Saturday && data.DayOfWeek != DayOfWeek.Sunday)
                {
                    OutArray.Add(data);
                }
            }

            return OutArray;
        }
    }
}
