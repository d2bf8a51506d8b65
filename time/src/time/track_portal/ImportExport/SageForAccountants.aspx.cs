/*
 * Builds a payroll export of extra hours, absences and vacations for the employees picked in a
 * selection tree over a date range, shows it in a grid and writes it to a semicolon-separated text
 * file for download. Consult checks the dates, saves them as the user's filters, clears the
 * _finalresult3 table and fills it for each employee through loadData and LoadEmployeeData, then
 * binds the grid and writes an audit entry. Create file needs a table that a Consult has filled,
 * and it writes one line per row before opening the file in a new window. The radio list value
 * picks which of the three sources are read, and 0 reads all of them.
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
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;
using track.resources.Resources.Localization;

namespace time.track_portal.ImportExport
{
    public partial class SageForAccountants : BasePageExtended
    {
        /// <summary>
        /// Returns early when the access check fails, and the module counts as available on a cloud
        /// install or when the licence enables exportation. Labels are set on every request, but
        /// the date fields are seeded from the saved filters and the empty table is built only on
        /// the first load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            bool? hasModuleAccess = (TimeTrackLogic?.IsCloud() ?? false) || (TimeTrackLogic?.fLicence?.ModuleExportation ?? false);
            if (!ValidateUserAccess(null, hasModuleAccess))
                return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("SAGE", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // A grid keeps no data source between requests, so on each postback and callback
                // it is bound again to the rows the last Consult built.
                if (_finalresult3 != null)
                {
                    ASPxGridView1.DataSource = _finalresult3;
                    ASPxGridView1.DataBind();
                }
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, Resx.SAGE);
            SetActiveMenuItems("ParentImportExport", "SAGEForAccountants");

            ConfigureGridResources(ASPxGridView1);

            // The header text stays fixed while the other labels follow the resource language.
            PageHeaderLabel.Text = "SAGE";
            ASPxLabel3.Text = Resx.ExportType + ":";
            // The items are set by position as all, extra hours, absences and vacations, and the
            // values "0" to "3" tested in LoadEmployeeData pick those same four sources in that
            // order.
            ASPxRadioButtonList1.Items[0].Text = Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resx.Absences;
            ASPxRadioButtonList1.Items[3].Text = Resx.Vacations;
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
        /// Creates the five text columns that the grid and the export read. Data holds the date as
        /// text, and BuildConfFile parses it back with Convert.ToDateTime.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult3 = new DataTable();
            _finalresult3.Columns.Add("Numero", typeof(string));
            _finalresult3.Columns.Add("Funcionario", typeof(string));
            _finalresult3.Columns.Add("Data", typeof(string));
            _finalresult3.Columns.Add("Codigo", typeof(string));
            _finalresult3.Columns.Add("Duracao", typeof(string));
        }
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // An end date before the start date is refused before the saved filters change or the
            // table is cleared, so the rows from the previous Consult stay bound.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clear drops the rows but keeps the columns, so the table built on first load is
            // reused.
            _finalresult3.Clear();

            loadData();

            // An empty result only informs the user, and the grid is still bound, so it shows
            // empty while the consult is still audited.
            if (_finalresult3.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            // The same audit text is formatted in four languages from one resource key. It is
            // filled with the page name, the export type, the selected tree text and the two dates
            // as typed.
            string strMessageActivityPT = string.Format(Shared.Rm_GetString("ConsultSageForAccountants", "PT"), "SageForAccountants", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string strMessageActivityEN = string.Format(Shared.Rm_GetString("ConsultSageForAccountants", "EN"), "SageForAccountants", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string strMessageActivityFR = string.Format(Shared.Rm_GetString("ConsultSageForAccountants", "FR"), "SageForAccountants", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string strMessageActivityES = string.Format(Shared.Rm_GetString("ConsultSageForAccountants", "ES"), "SageForAccountants", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, strMessageActivityPT, strMessageActivityEN, strMessageActivityFR, strMessageActivityES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");


            ASPxGridView1.DataSource = _finalresult3;
            ASPxGridView1.DataBind();
        }
        private void loadData()
        {
            // Each selected employee appends its rows to the same table in the order the selection
            // returns them, so rows are grouped by employee rather than sorted by date overall.
            var selectedNodesRep = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto node in selectedNodesRep)
            {
                LoadEmployeeData(node.IdEmployees.ToString());
            }
        }
        /// <summary>
        /// Each source runs in its own try, so a failure in one is logged and the others still add
        /// their rows. An employee missing from AuxiliarTables.Employees adds nothing. The range
        /// runs from midnight of the start day to the value AppConstants.GetEndDay gives for the
        /// end date.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            Guid employeeId = Guid.Parse(idEmployee);
            List<Guid> lstParceiros = new List<Guid> { employeeId };

            var employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employeeId);
            if (employee == null)
                return;

            DateTime start = ASPxDateEdit1.Date.Date;
            DateTime end = AppConstants.GetEndDay(ASPxDateEdit2.Date);
            bool radioViewMode = false;
            try
            {
                // Value "0" means all, so radioViewMode makes every source block below run.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    radioViewMode = true;
                }

                const string propertyName = "Date";
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || radioViewMode)
                {
                    var filters = new List<CrudFilter>
                    {
                        CrudFilter.In("IdEmployees", lstParceiros),
                        CrudFilter.Between(propertyName, start, end),
                    };

                    List<ExtraHourDto> lstExtraHours = CrudService.GetByFilters<ExtraHourDto>(filters)
                        .OrderBy(x => x.Date)
                        .ToList();

                    if (lstExtraHours != null && lstExtraHours.Count > 0)
                    {
                        // A minimum above zero works as a threshold that is subtracted. With a
                        // minimum of 2, a quantity of 3.5 exports "1.50", while 2 or 1.5 export
                        // nothing.
                        int minExtraHoursToExport = Core.GetMinExtraHoursToExport(employee);
                        foreach (ExtraHourDto extraHour in lstExtraHours)
                        {
                            string quantity = extraHour.Quantity.ToString();
                            if (minExtraHoursToExport > 0)
                            {
                                try
                                {
                                    if (minExtraHoursToExport > extraHour.Quantity) continue;

                                    decimal hours = extraHour.Quantity - minExtraHoursToExport;
                                    if (hours > 0) 
                                        quantity = $@"{hours:0.00}";
                                    else
                                        continue;

                                }
                                catch (Exception ex) {
                                    AppLog.Log.Error("", ex);
                                }
                            }

                            // The HR number is used first, and an empty one after trimming falls
                            // back to the internal number.
                            string number = employee.RhEmployeeNumber.Trim();
                            if (number == String.Empty)
                                number = employee.Number.ToString();
                            double durationEhs = 0;
                            try
                            {
                                // Rounding to one decimal turns values under 0.05 into 0, which
                                // the check below then drops.
                                durationEhs = Math.Round(Conversions.GetDouble(quantity, 0), 1);
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error("", ex);
                            }
                            if (durationEhs > 0)
                            {
                                // Each row is added empty, and its fields are then filled through
                                // the last index.
                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = number;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = employee.Name;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = extraHour.Date;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = durationEhs.ToString("0.0");
                            }
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours SageForAccountants Soft", ex1);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || radioViewMode)
                {
                    List<AbsenceWithReasonDto> lstAbsences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(lstParceiros, start, end, null, 0, 1, true);
                    if (lstAbsences != null)
                    {
                        foreach (AbsenceWithReasonDto absence in lstAbsences)
                        {
                            // The duration is built from the absence's hours and minutes, and
                            // absences of zero length are skipped.
                            TimeSpan absTime = new TimeSpan(absence.Hours, absence.Minutes, 0);
                            if (absTime.TotalMinutes > 0)
                            {
                                string number = employee.RhEmployeeNumber.Trim();
                                if (number == String.Empty)
                                    number = employee.Number.ToString();

                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = number;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = employee.Name;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = absence.StartDate;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = absence.ReasonCode;

                                string duration = "";
                                // Durations round to half hours: 31 to 59 minutes go up to the
                                // next whole hour, and 1 to 30 minutes become half an hour. For
                                // example, 2h45 gives "3,0", 2h10 gives "2,5" and 3h00 gives
                                // "3,0". The comma is the decimal mark, and BuildConfFile turns it
                                // into a dot.
                                if (absTime.Minutes != 0)
                                {
                                    if (absTime.Minutes > 30)
                                    {
                                        duration = ((int)absTime.TotalHours + 1).ToString() + ",0";
                                    }
                                    else
                                    {
                                        duration = ((int)absTime.TotalHours).ToString() + ",5";
                                    }
                                }
                                else
                                {
                                    duration = ((int)absTime.TotalHours).ToString() + ",0";
                                }
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = duration;
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences SageForAccountants Soft", ex2);
            }


            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || radioViewMode)
                {
                    // The query ends at the last second of the chosen end day. The start-date
                    // check below keeps only vacations that begin inside the range, so a returned
                    // vacation that began before the start date is left out.
                    DataTable dt = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date, ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                DateTime startDate = Convert.ToDateTime(dt.Rows[j]["startDate"]);
                                DateTime endDate = Convert.ToDateTime(dt.Rows[j]["endDate"]);
                                int numberDays = Convert.ToInt32(dt.Rows[j]["numberDays"]);

                                if (startDate.Date >= ASPxDateEdit1.Date.Date && startDate.Date <= ASPxDateEdit2.Date.Date)
                                {
                                    string number = employee.RhEmployeeNumber.Trim();
                                    if (number == String.Empty)
                                        number = employee.Number.ToString();

                                    _finalresult3.Rows.Add(new object[] { });

                                    _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = number;
                                    // The name comes from the query row, not from the employee
                                    // record that the other sources use.
                                    _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = dt.Rows[j]["emplName"];
                                    _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = dt.Rows[j]["startDate"];
                                    _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;
                                    // Every vacation row gets a fixed duration of 8,0 and the
                                    // vacation code from the parameters.
                                    _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = "8,0";
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex2);
            }
        }
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // Create needs a Consult first, and without rows in the table nothing is written.
            if (_finalresult3.Rows.Count == 0)
            {
                ShowAlertBox(Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }
        private void BuildConfFile()
        {
            string text;
            string number;
            string ms;
            try
            {
                // The export is audited before the file is opened, so the entry exists even when
                // the write later fails.
                string strMessageActivityPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "SageForAccountants");
                string strMessageActivityEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "SageForAccountants");
                string strMessageActivityFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "SageForAccountants");
                string strMessageActivityES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "SageForAccountants");
                TimeTrackLogic.Logic.Core.addSystemAudit(global::track.domain.AppIdentifiers.idSystemAuditTypeAction, strMessageActivityPT, strMessageActivityEN, strMessageActivityFR, strMessageActivityES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The timestamp in the name has minute precision; the unique suffix keeps two exports
                // within the same minute apart.
                string sfileName = "SageForAccountants_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // Extra-hours and absence files get a localized prefix, with spaces removed from
                // the extra-hours one, while all and vacation exports keep the plain name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        sfileName = Resx.ExtraHrs.Replace(" ", "") + sfileName;
                        break;
                    case 2:
                        sfileName = Resx.Absences + sfileName;
                        break;
                }

                string strFilePath = Path.Combine(TimeTrackLogic.DownloadsPath, sfileName);
                // File.CreateText needs the target folder to exist, so the folder is prepared
                // first.
                FileHelper.EnsureDirectoryExists(strFilePath);

                StreamWriter tw = File.CreateText(strFilePath);
                try
                {
                    ms = "";
                    text = "";
                    ms = "";
                    // dt is the table bound to the grid, and each line's duration is read from it
                    // at the same index. It must therefore hold at least as many rows as
                    // _finalresult3.
                    DataTable dt = (DataTable)ASPxGridView1.DataSource;
                    for (int i = 0; i < _finalresult3.Rows.Count; i++)
                    {
                        // Each line is number;date;code;duration. The number is left-padded with
                        // zeros to five characters, the date is written as ddMMyyyy, and the
                        // duration is padded to six characters with its comma made a dot. For
                        // example, employee 42 with "2,5" hours gives 00042, then the date, the
                        // code and 0002.5. Longer values are not cut.
                        number = _finalresult3.Rows[i]["Numero"].ToString();
                        while (number.Length < 5) number = "0" + number;
                        ms = number;
                        ms += ";";
                        ms += Convert.ToDateTime(_finalresult3.Rows[i]["Data"]).ToString("ddMMyyyy");
                        ms += ";";
                        ms += _finalresult3.Rows[i]["Codigo"];
                        ms += ";";
                        text = dt.Rows[i]["Duracao"].ToString();
                        while (text.Length < 6) text = "0" + text;
                        ms += text.Replace(",", ".");
                        tw.WriteLine(ms);
                        ms = String.Empty;
                    }

                    // The download opens through a startup script that calls window.open on the
                    // downloads base URL plus the file name.
                    FileInfo fInfo = new FileInfo(strFilePath);
                    if (fInfo.Exists)
                    {
                        string strDownloadURL = TimeTrackLogic.DownloadsUrl + fInfo.Name;
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + strDownloadURL + "','_blank');", true);
                    }
                        
                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");
                    dt?.Dispose();
                }
                catch (Exception ex)
                {
                    AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                }
                // The writer is closed after the inner try, which already catches write errors,
                // and closing flushes the buffered lines to the file.
                if (tw != null)
                    tw.Close();
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}
