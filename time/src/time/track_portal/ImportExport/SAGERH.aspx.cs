/*
 * Builds a fixed-width text export of extra hours, absences and vacations for the employees chosen
 * in a selection tree, over a chosen date range. A query click fills two parallel DataTables one
 * row at a time. _finalresult20 holds the raw values that go into the file. _finalresultForm12
 * holds the same rows with flag columns turned into display words, and it is the table bound to
 * the grid. The file button walks _finalresult20 by index, reads each Duracao from the grid's data
 * source at the same index, and writes one padded line per row to the downloads folder before
 * opening it. The first page load creates both tables, and a query must fill them before the file
 * button finds any rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Linq;
using DevExpress.Web;
using track.resources.Resources.Localization;
using track.domain.Helpers;
using track.application.Dtos.Helpers;
using track.domain.Entities;
using track.application.Models;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.domain;

namespace time.track_portal.ImportExport
{
    public partial class SAGERH : BasePageExtended
    {
        /// <summary>
        /// Runs on every request, first checking access and then setting texts. On the first GET it
        /// seeds the date editors and creates empty tables. On a postback or callback it rebinds
        /// the grid to _finalresultForm12 when that table is set, so grid paging or sorting still
        /// shows the last query's rows.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page opens when the logic reports a cloud install or the licence has
            // ModuleExportation. Both checks guard against a null TimeTrackLogic or licence, and a
            // false result from ValidateUserAccess skips the rest of the load.
            if (!ValidateUserAccess(null, ((TimeTrackLogic != null && TimeTrackLogic.IsCloud()) || (TimeTrackLogic != null && TimeTrackLogic.fLicence != null && TimeTrackLogic.fLicence.ModuleExportation))))
                return;

            // Texts are set on every request, not only the first.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SAGERH", "");

                // The range comes from the filter dates kept on EmployeeDetails, and
                // ButtonImport_Click writes them back, so the last range queried is shown again.
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else
            {
                // Page_Load runs before control events, so on a button postback the grid is first
                // rebound to the old rows and ButtonImport_Click then rebinds it to the new ones.
                if (_finalresultForm12 != null)
                {                    
                    ASPxGridView1.DataSource = _finalresultForm12;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// The radio items are set by index 0 to 3, so the list must have at least four items,
        /// labelled all, extra hours, absences and vacations.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.SAGERH);
            SetActiveMenuItems("ParentImportExport", "SAGERH");

            base.ConfigureGridResources(this.ASPxGridView1);

            PageHeaderLabel.Text = Resx.SAGERH;
            ASPxLabel3.Text = Resx.ExportType + ":";
            ASPxRadioButtonList1.Items[0].Text = Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Resx.Vacations;
            ASPxCheckBoxCreate.Text = Resx.ExportDateEqualEnd;
            ASPxCheckBoxExportHolidays.Text = Resx.GroupAbsences;
            ASPxLabel1.Text = Resx.EndDate + ":";
            ASPxLabel5.Text = Resx.StartDate + ":";
            ASPxLabel2.Text = Resx.Employees + ":";
            ButtonImport.Text = Resx.Consult;
            ButtonCreate.Text = Resx.CreateFile;
            
        }

        void LoadInitialData() 
        {
            BuildFinalTable();
        }

        /// <summary>
        /// Creates both tables with ten columns each, in the same order. The order matters because
        /// rows go from _finalresult20 into _finalresultForm12 through ItemArray, which matches by
        /// position. The subsidy columns are named "Subs." in one table and "Sub." in the other, so
        /// only position ties them, and a column added to one table must go in the same place in
        /// the other.
        /// </summary>
        void BuildFinalTable()
        {
            _finalresult20 = new DataTable();
            _finalresultForm12 = new DataTable();

            _finalresult20.Columns.Add("HorasFaltas");
            _finalresult20.Columns.Add("Funcionario");
            _finalresult20.Columns.Add("Data");
            _finalresult20.Columns.Add("Codigo");
            _finalresult20.Columns.Add("Duracao", typeof(string));
            _finalresult20.Columns.Add("Horas");
            _finalresult20.Columns.Add("Subs.Alimentacao");
            _finalresult20.Columns.Add("Subs.Turno");
            _finalresult20.Columns.Add("ExcluiEstatisticas");
            _finalresult20.Columns.Add("ExcluiProcessamento");

            _finalresultForm12.Columns.Add("HorasFaltas");
            _finalresultForm12.Columns.Add("Funcionario");
            _finalresultForm12.Columns.Add("Data");
            _finalresultForm12.Columns.Add("Codigo");            
            _finalresultForm12.Columns.Add("Duracao", typeof(string));
            _finalresultForm12.Columns.Add("Horas");
            _finalresultForm12.Columns.Add("Sub.Alimentacao");
            _finalresultForm12.Columns.Add("Sub.Turno");
            _finalresultForm12.Columns.Add("ExcluiEstatisticas");
            _finalresultForm12.Columns.Add("ExcluiProcessamento");
        }        
        
        /// <summary>
        /// Checks the range, then the employee selection, and only then stores the range, empties
        /// both tables, loads the rows and binds the grid.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An end date before the start date stops the query; equal dates are allowed.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error", "");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning", "");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Both tables are emptied so each query replaces the previous rows instead of
            // appending to them.
            _finalresult20.Clear();
            _finalresultForm12.Clear();

            loadData();

            ASPxGridView1.DataSource = _finalresultForm12;
            ASPxGridView1.DataBind();

        }

        /// <summary>
        /// Calls LoadEmployeeData once for each node in the tree's report list; all employees' rows
        /// go into the same two tables in that order.
        /// </summary>
        void loadData()
        {
            foreach (EmployeeReportDto aux in SelectionTree.GetSelectedNodesReport())
            {
                LoadEmployeeData(aux.IdEmployees.ToString());
            }
        }
        /// <summary>
        /// Adds rows for one employee according to the radio value: "0" selects all three sections,
        /// and "1", "2" and "3" select extra hours, absences and vacations. Each section has its
        /// own try/catch, so a failure in one is logged and the later ones still run. An id that is
        /// not a Guid throws at the parse, outside any catch.
        /// </summary>
        void LoadEmployeeData(string idEmployee)
        {
            Guid idEmp = Guid.Parse(idEmployee);
            List<Guid> employees = new List<Guid> { idEmp };
            var emp = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp);
            // An employee not found in AuxiliarTables gets no rows at all.
            if (emp == null)
                return;
            // The start is the start date's midnight and the end goes through GetEndDay; together
            // they bound the extra-hours and absence queries.
            DateTime datein = ASPxDateEdit1.Date.Date;
            DateTime dateout = global::track.domain.Constants.AppConstants.GetEndDay(ASPxDateEdit2.Date);
            bool allMarked = false;
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    allMarked = true;
                }
                // The single | evaluates both sides; neither side has side effects, so it acts
                // like ||.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 | allMarked) //EXTRAS
                {
                    var resE = CrudService.GetByFilters<ExtraHourDto>(CrudFilter.In("IdEmployees", employees), CrudFilter.Between("Date", datein, dateout)).OrderBy(x => x.Date).ToList();
                    if (resE != null && resE.Count > 0)
                    {
                        int minExtraHours = Core.GetMinExtraHoursToExport(emp);

                        foreach (var a in resE)
                        {
                            // When no threshold applies, the quantity's own ToString text is
                            // exported.
                            string valueToExport = a.Quantity.ToString();

                            // An employee with a blank RH number falls back to the internal
                            // Number; absences use the same rule.
                            string rhEmployeeNumber = emp.RhEmployeeNumber.Trim();
                            if (rhEmployeeNumber.Trim() == string.Empty)
                            {
                                rhEmployeeNumber = emp.Number.ToString();
                            }

                            // With a positive threshold only the part above it is exported. A
                            // quantity of 3.5 with a threshold of 2 exports 1.50, using the
                            // current culture's decimal separator. A quantity equal to or below
                            // the threshold hits one of the two continue statements and is
                            // dropped.
                            if (minExtraHours > 0)
                            {
                                try
                                {
                                    if (minExtraHours < a.Quantity)
                                    {
                                        decimal subtraction = a.Quantity - minExtraHours;
                                        if (subtraction > 0)
                                        {
                                            valueToExport = string.Format("{0:0.00}", subtraction);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (System.Exception exception)
                                {
                                    // If an exception is caught here, the row is still added with
                                    // the unreduced quantity.
                                    global::track.infrastructure.logging.AppLog.Log.Error("", exception);
                                }
                            }

                            // Each new row is filled by indexing the last row, so the lines below
                            // always write to the row just added.
                            _finalresult20.Rows.Add();
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["HorasFaltas"] = "H";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                            // With ASPxCheckBoxCreate checked, every row carries the range end
                            // date as formatted text instead of the record's own date.
                            if (ASPxCheckBoxCreate.Checked)
                            {
                                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                            }
                            else
                            {
                                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Data"] = a.Date;
                            }
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(a.IdTypeExtraHours);
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Duracao"] = valueToExport;
                            // "1" marks the quantity as hours; the display copy shows it as
                            // "Horas", and "0" would show as "Dias".
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Horas"] = "1";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                            // Copies the raw row by position into the display table. The block
                            // below then turns each flag into a word: "0" becomes "Sim" and any
                            // other value becomes "Não". Here all four flags are fixed at "0", so
                            // all show "Sim".
                            _finalresultForm12.Rows.Add(_finalresult20.Rows[_finalresult20.Rows.Count - 1].ItemArray);

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"] = "Dias";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"] = "Horas";

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Sage Soft", ex);
            }

            try
            {
                // Fetches absences with reasons for this employee and period; the trailing
                // arguments are passed as they stand.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 | allMarked)//ABSENCES
                {
                    var res = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(employees, datein, dateout, null, 0, 1, true);

                    if (res != null)
                    {
                        foreach (AbsenceWithReasonDto a in res)
                        {
                            string rhEmployeeNumber = emp.RhEmployeeNumber.Trim();
                            if (rhEmployeeNumber == string.Empty)
                            {
                                rhEmployeeNumber = emp.Number.ToString();
                            }
                            
                            // An absence is dated by its end date unless ASPxCheckBoxCreate forces
                            // the range end date.
                            DateTime fecha = a.EndDate;

                            if (ASPxCheckBoxCreate.Checked)
                            {
                                fecha = ASPxDateEdit2.Date;
                            }

                            // Hours and minutes become decimal hours, so 7 h 30 min gives 7.5,
                            // written later as "7,5" because any dot is swapped for a comma.
                            TimeSpan totalTime = new TimeSpan(a.Hours, a.Minutes, 0);
                            double totalHours = totalTime.TotalHours;
                            
                            // With grouping on, an absence that matches an existing row in
                            // _finalresult20 on employee, reason code and calendar day is merged
                            // into it. Its hours are added to that row's Duracao in both tables,
                            // and no new row is made. The filter compares Data as text against the
                            // day's first and last second, in the "yyyy-MM-dd HH:mm:ss" form used
                            // for absence rows.
                            if (ASPxCheckBoxExportHolidays.Checked)
                            {
                                // Single quotes are doubled so the values can sit inside the
                                // quoted literals of the Select expression.
                                string filterEmployee = EscapeFilterValue(rhEmployeeNumber);
                                string filterCode = EscapeFilterValue(Convert.ToString(a.ReasonCode));
                                DataRow[] result = _finalresult20.Select(string.Format("Funcionario = '{0}' AND Codigo = '{1}' AND Data >= '{2}' AND Data <= '{3}'", filterEmployee, filterCode, fecha.Date.ToString("yyyy-MM-dd HH:mm:ss"), fecha.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss")));
                                if (result.Length > 0)
                                {
                                    // Only the first match is updated, and the sum is written with
                                    // a comma; an existing 4 plus 3.5 gives "7,5".
                                    double val = Conversions.GetDouble(result[0]["Duracao"]);
                                    result[0]["Duracao"] = (val + totalHours).ToString().Replace('.', ',');

                                    DataRow[] result1 = _finalresultForm12.Select(string.Format("Funcionario = '{0}' AND Codigo = '{1}' AND Data >= '{2}' AND Data <= '{3}'", filterEmployee, filterCode, fecha.Date.ToString("yyyy-MM-dd HH:mm:ss"), fecha.Date.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss")));
                                    // When the display table has no match, the raw row keeps the
                                    // new total and the absence is still not added as a new row.
                                    if (result1.Length == 0) continue;
                                    result1[0]["Duracao"] = (val + totalHours).ToString().Replace('.', ',');
                                    continue;
                                }
                            }

                            // "F" marks an absence row in the raw table.
                            _finalresult20.Rows.Add();
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Data"] = fecha.ToString("yyyy-MM-dd HH:mm:ss");
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Codigo"] = a.ReasonCode;
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Horas"] = "1";
                            // The meal flag is 1 when the absence has 8 or more whole hours, so 8
                            // h 00 gives 1 and 7 h 59 gives 0.
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Subs.Alimentacao"] = ((a.Hours >= 8) ? 1 : 0).ToString();
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult20.Rows[_finalresult20.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                            // After the positional copy the key columns are set again to the same
                            // values. The flags are then turned into words as for extra hours, so
                            // a meal flag of 1 shows "Não".
                            _finalresultForm12.Rows.Add(_finalresult20.Rows[_finalresult20.Rows.Count - 1].ItemArray);

                            _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Codigo"] = a.ReasonCode;
                            _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                            _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Funcionario"] = rhEmployeeNumber;
                            _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Data"] = fecha.ToString("yyyy-MM-dd HH:mm:ss");

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                            if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"] = "Dias";
                            else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"] = "Horas";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", exc);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 | allMarked)
                {
                    // Vacations come back as a DataTable whose upper bound is the last second of
                    // the end date. Each record is clipped to the range before its days are
                    // expanded.
                    var res1 = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                    if (res1 != null && res1.Rows.Count > 0)
                    {
                        for (int index1 = 0; index1 < res1.Rows.Count; index1++)
                        {
                            DateTime startDate = Convert.ToDateTime(res1.Rows[index1]["startDate"]);
                            DateTime endDate = Convert.ToDateTime(res1.Rows[index1]["endDate"]);
                            int totalDays = Convert.ToInt32(res1.Rows[index1]["numberDays"]);

                            // A record that starts inside the range is expanded from its own
                            // start.
                            if ((startDate.Date >= ASPxDateEdit1.Date.Date) && (startDate.Date <= ASPxDateEdit2.Date.Date))
                            {
                                calcVacationsDaysToExport(idEmployee, startDate, endDate, res1, index1);
                            }
                            else if ((endDate.Date >= ASPxDateEdit1.Date.Date) && (endDate.Date <= ASPxDateEdit2.Date.Date))
                            {
                                // A record that starts before the range and ends inside it is
                                // moved forward one day at a time to the range start, keeping its
                                // time of day.
                                while (ASPxDateEdit1.Date.Date > startDate.Date)
                                {
                                    startDate = startDate.AddDays(1);
                                }

                                calcVacationsDaysToExport(idEmployee, startDate, endDate, res1, index1);
                            }
                            else if ((ASPxDateEdit1.Date.Date > startDate.Date) && (ASPxDateEdit1.Date.Date < endDate.Date) && (ASPxDateEdit2.Date.Date < endDate.Date) && (ASPxDateEdit2.Date.Date > startDate.Date))
                            {
                                // A record that encloses the range is clipped the same way, and
                                // calcVacationsDaysToExport stops at the range end. For example, a
                                // vacation from day 3 to day 20 with a range of days 10 to 15
                                // expands days 10 to 15 only. A record that matches none of the
                                // three cases adds nothing.
                                while (ASPxDateEdit1.Date.Date > startDate.Date)
                                {
                                    startDate = startDate.AddDays(1);
                                }

                                calcVacationsDaysToExport(idEmployee, startDate, endDate, res1, index1);
                            }

                        }
                    }
                    res1 = null;
                }
            }
            catch (Exception exc)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Sage Soft", exc);
            }

        }

        /// <summary>
        /// Prepares a value for a DataTable.Select string literal; null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// Writes one row per qualifying day from startVacationsDate through endVacationsDate, kept
        /// inside the selected range. It uses the employee's schedules and takes the RH number and
        /// day count from row i of resF.
        /// </summary>
        void calcVacationsDaysToExport(string idEmployee, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {

            // Schedules are fetched from the day before the start to the end of the day after the
            // end, keyed by date.
            Dictionary<DateTime, ScheduleDto> schedules = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), startVacationsDate.Date.AddDays(-1), global::track.domain.Constants.AppConstants.GetEndDay(endVacationsDate.AddDays(1)));


            // All three bounds compare dates only, so the time of day carried by
            // startVacationsDate does not cut off the last day.
            while (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date && startVacationsDate.Date <= endVacationsDate.Date)
            {
                // Unless VacationsWithoutSchedule is true, a day is skipped when it has no
                // schedule entry or its entry says the employee has no schedule.
                if (ParametersDto.VacationsWithoutSchedule == false && (!schedules.ContainsKey(startVacationsDate.Date) || !schedules[startVacationsDate.Date].EmployeeHasSchedule))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                // Holidays for this employee and Saturdays and Sundays are skipped, so they never
                // count as vacation days.
                if (TimeTrackLogic.Logic.Core.VerifyHolidays(startVacationsDate, idEmployee))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                if (startVacationsDate.DayOfWeek.ToString().Equals("Saturday") || startVacationsDate.DayOfWeek.ToString().Equals("Sunday"))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                _finalresult20.Rows.Add();
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["HorasFaltas"] = "F";
                // The RH number comes straight from the vacation record, without the fallback to
                // Number used for extra hours and absences.
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                if (ASPxCheckBoxCreate.Checked)
                {
                    _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    // Without the checkbox the day is stored through DateTime.ToString(), so its
                    // text follows the current culture.
                    _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                }
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;

                // The day's length is the time of day of the schedule's MinWorkHours. With no
                // entry, DateTime.Now.Date is used, which gives 0 hours.
                DateTime? endAux = (schedules.ContainsKey(startVacationsDate.Date)) ? schedules[startVacationsDate.Date].MinWorkHours : DateTime.Now.Date;

                TimeSpan interval = new TimeSpan(endAux.Value.Hour, endAux.Value.Minute, endAux.Value.Second);
                double totalHours = interval.TotalHours;
                
                // A record of less than one day halves the hours, so a minimum of 08:00 gives 4.
                if (Conversions.GetDouble(resF.Rows[i]["numberDays"]) < 1)
                    totalHours /= 2;

                // For a one-day record whose end is later and whose start hour is above zero, the
                // duration is end time minus start time. A record from 09:00 to 13:00 gives 4
                // hours, replacing the schedule value.
                if (startVacationsDate.Date == endVacationsDate.Date && endVacationsDate > startVacationsDate && startVacationsDate.Hour > 0)
                {
                    TimeSpan intervalVac = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute, startVacationsDate.Second);
                    TimeSpan interval1 = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second);
                    var subTemp = interval1 - intervalVac;
                    totalHours = subTemp.TotalHours;
                }

                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Horas"] = "1";
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Subs.Alimentacao"] = 0.ToString();
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["Subs.Turno"] = "0";
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                _finalresult20.Rows[_finalresult20.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                // As with absences, the row is copied by position, its key columns are set again
                // and its flags become display words.
                _finalresultForm12.Rows.Add(_finalresult20.Rows[_finalresult20.Rows.Count - 1].ItemArray);

                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["HorasFaltas"] = "F";
                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Funcionario"] = resF.Rows[i]["rhEmployeeNumber"];
                if (ASPxCheckBoxCreate.Checked)
                {
                    _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Data"] = ASPxDateEdit2.Date.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Data"] = startVacationsDate.ToString();
                }

                if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                    _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiProcessamento"] = "Não";

                if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                    _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";

                if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                    _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"] = "Sim";
                else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Turno"] = "Não";

                if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                    _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Sub.Alimentacao"] = "Não";

                if (_finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                    _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"] = "Dias";
                else _finalresultForm12.Rows[_finalresultForm12.Rows.Count - 1]["Horas"] = "Horas";

                // Moves on by a whole day, keeping the time of day.
                startVacationsDate = startVacationsDate.AddDays(1);
            }
        }

        /// <summary>
        /// A file can be made only after a query has put rows in the display table.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            if (_finalresultForm12.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error", "");
                return;
            }
            BuildConfFile();
        }

        /// <summary>
        /// Records an audit entry, creates a new text file in the downloads folder and writes one
        /// fixed-width line per raw row. The writer is closed after the inner try, whether the
        /// lines were written or an error was caught there.
        /// </summary>
        void BuildConfFile()
        {
            try
            {
                // Create File Lógica
                StreamWriter sw = null;
                // The same resource format is filled in for PT, EN, FR and ES and saved as one
                // system audit under the current user, with source "Portal".
                string spt = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "SAGERH");
                string sen = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "SAGERH");
                string sfr = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "SAGERH");
                string ses = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "SAGERH");
                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction,
                                                            spt,
                                                            sen,
                                                            sfr,
                                                            ses,
                                                            TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(),
                                                            "Portal");
                // The file name carries the creation time to the minute and a unique suffix. Extra hours and absences
                // get a prefix; "all" and vacations do not.
                string fileName = "Sage" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        fileName = Resx.ExtraHrs.Replace(" ", "") + fileName;
                        break;
                    case 2:
                        fileName = Resx.Absences + fileName;
                        break;
                    case 3:
                        break;
                }
                var downloadsPath = Path.Combine(TimeTrackLogic.DownloadsPath, fileName);
                global::track.application.Helpers.FileHelper.EnsureDirectoryExists(downloadsPath);
                sw = File.CreateText(downloadsPath);

                try
                {
                    var str = string.Empty;
                    // The grid is bound to _finalresultForm12, so row i here is the display copy
                    // of raw row i, and Duracao is read from that copy.
                    DataTable resultFormat = (DataTable)ASPxGridView1.DataSource;
                    string number;
                    // Each line holds, in order: the employee number right-aligned in 10
                    // characters, the date as dd.MM.yyyy, the code right-aligned in 10, the
                    // quantity right-aligned in 14 with a dot, and a fixed 14-character "1.00"
                    // field. For example, employee "123" becomes seven spaces followed by 123.
                    for (int i = 0; i < _finalresult20.Rows.Count; i++)
                    {
                        // A row is skipped only when type, employee and code are all empty.
                        if (_finalresult20.Rows[i]["HorasFaltas"].ToString().CompareTo("") == 0 && _finalresult20.Rows[i]["Funcionario"].ToString().CompareTo("") == 0 && _finalresult20.Rows[i]["Codigo"].ToString().CompareTo("") == 0)
                        {
                            continue;
                        }
                        else
                        {
                            number = _finalresult20.Rows[i]["Funcionario"].ToString();
                            str = EmployeeNumber(number);
                            string date = _finalresult20.Rows[i]["Data"].ToString();
                            str += DateBuilder(date);
                            string code = _finalresult20.Rows[i]["Codigo"].ToString();
                            // A code longer than 10 characters is written in full, not cut.
                            while (code.Length < 10)
                            {
                                code = " " + code;
                            }
                            str += code;
                            
                            // The quantity is formatted with two decimals, forced to a comma and
                            // passed through FormatQuantity; QuantityBuilder then turns the comma
                            // back into a dot. For example, 7.5 becomes "7,50" before
                            // FormatQuantity.
                            double val = Conversions.GetDouble(resultFormat.Rows[i]["Duracao"]);
                            string q_F040_Quantidade = String.Format("{0:0.00}", val);
                            q_F040_Quantidade = q_F040_Quantidade.Replace('.', ',');



                            q_F040_Quantidade = global::track.application.Helpers.StringHelper.FormatQuantity(q_F040_Quantidade);

                            str += QuantityBuilder(q_F040_Quantidade);

                            string code2 = "          1.00";
                            str += code2;
                            sw.WriteLine(str);
                            str = string.Empty;

                        }
                    }

                    FileInfo dinfo = new FileInfo(downloadsPath);
                    if (dinfo.Exists)
                    {
                        string newPath = TimeTrackLogic.DownloadsUrl + dinfo.Name;
                        // Opens the file in a new browser window from the downloads URL plus the
                        // file name, through a startup script for this response.
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + newPath + "','_blank');", true);
                    }

                    ShowAlertBox(Resx.FileCreatedSuccess, "Success", "");
                    resultFormat?.Dispose();
                }
                catch (Exception exc)
                {
                    global::track.infrastructure.logging.AppLog.Log.Error("BuildConfFile", exc);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error", "");
                }

                if (sw != null)
                    sw.Close();
            }
            catch (Exception ex)
            {
                global::track.infrastructure.logging.AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error", "");
            }
        }
        /// <summary>
        /// Swaps the comma for a dot and left-pads with spaces to 14 characters; longer values come
        /// back unchanged.
        /// </summary>
        private string QuantityBuilder(string Quantity)
        {
            Quantity = Quantity.Replace(",", ".");
            while (Quantity.Length < 14)
            {
                Quantity = " " + Quantity;
            }
            return Quantity;
        }

        /// <summary>
        /// Parses the stored text with the current culture and joins a two-digit day, a two-digit
        /// month and the year with dots, so day 5 of month 3 gives "05.03." followed by the year.
        /// Text that does not parse throws, and BuildConfFile catches and reports it.
        /// </summary>
        private string DateBuilder(string Date)
        {
            DateTime dt = Convert.ToDateTime(Date.ToString());
            string day = dt.Day.ToString();
            if (day == string.Empty) day = "  ";
            if (day.Length == 1) day = "0" + dt.Day.ToString();
            string month = dt.Month.ToString();
            if (month == string.Empty) month = "  ";
            if (month.Length == 1) month = "0" + dt.Month.ToString();
            string year = dt.Year.ToString();
            if (year == string.Empty) year = "  ";
            return day + "." + month + "." + year;
        }

        /// <summary>
        /// Right-aligns the number in a 10-character field. An empty number or one longer than 10
        /// characters becomes 10 spaces.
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
                    return "" + Number;
                default:
                    return "          ";
            }
        }
    }
}
