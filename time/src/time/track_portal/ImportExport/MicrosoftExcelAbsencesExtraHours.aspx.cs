/*
 * Builds a report of extra hours and absences for the employees picked in a selection tree over a
 * date range, shows it in a grid, and can export a per-employee, per-code summary to an .xlsx
 * file. Page_Load seeds the dates from the user's stored filters and creates the empty result
 * table. The consult button checks the dates, clears that table and fills it employee by employee
 * through LoadEmployeeData. It then writes an audit entry and binds the grid. The Excel button
 * reads the same table, so it only produces a file after a consult has filled rows.
 */
using ClosedXML.Excel;
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Services;
using track.infrastructure.logging;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Helpers;
using track.application.Dtos.Aggregates;
using track.domain.Entities;
using track.infrastructure.migration;
using track.resources.Resources.Localization;
using track.application.Helpers;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    [DesignerCategory("ASP")]
    public class MicrosoftExcelAbsencesExtraHours : BasePageExtended
    {
        #region "Definições Iniciais"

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
        protected ASPxGridView ASPxGridView1;
        protected ASPxButton ASPxButtonCreateExcel;
        #endregion

        /// <summary>
        /// Access needs a cloud install or the exportation module in the licence; without either,
        /// the method stops before any control is touched. Language texts are set on every request,
        /// while the default dates and the empty table are set only on the first GET.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true)) return;

            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("Excel", "");

                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                LoadInitialData();
            }
            else
            {
                // On postbacks and callbacks the grid is rebound to the existing result table, so
                // paging or sorting keeps showing the last consulted rows instead of an empty
                // grid.
                if (_finalresult3 != null)
                {
                    ASPxGridView1.DataSource = _finalresult3;
                    ASPxGridView1.DataBind();
                }
            }
        }
        /// <summary>
        /// The radio item indexes are fixed: 0 is all, 1 is extra hours and 2 is absences. These
        /// match the values LoadEmployeeData compares against.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Excel");
            SetActiveMenuItems("ParentImportExport", "MicrosoftExcelAbsencesExtraHours");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = "Excel";

            ASPxLabel3.Text = Resources.Localization.Resx.ExportType.ToString() + ":";
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM.ToString();
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours.ToString();
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences.ToString();
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate.ToString() + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate.ToString() + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees.ToString() + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult.ToString();
        }

        private void LoadInitialData()
        {
            BuildFinalTable();
        }

        /// <summary>
        /// These column names are the keys LoadEmployeeData writes and the Excel export reads.
        /// Duracao holds decimal hours and total holds the same duration as a TimeSpan, which the
        /// export sums.
        /// </summary>
        private void BuildFinalTable()
        {
            _finalresult3 = new DataTable();
            _finalresult3.Columns.Add("Numero", typeof(string));
            _finalresult3.Columns.Add("Funcionario", typeof(string));
            _finalresult3.Columns.Add("Data", typeof(string));
            _finalresult3.Columns.Add("Codigo", typeof(string));
            _finalresult3.Columns.Add("Duracao", typeof(double));
            _finalresult3.Columns.Add("reason", typeof(string));
            _finalresult3.Columns.Add("total", typeof(TimeSpan));
        }

        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            #region "Validações"
            // Equal dates pass, giving a single-day report.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }
            #endregion

            // Storing the chosen dates back into the employee filters makes the next first load of
            // this page start with the same range.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clear keeps the columns and drops the old rows, so each consult shows only the
            // current selection.
            _finalresult3.Clear();
            loadData();

            if (_finalresult3.Rows.Count == 0) ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");

            // The audit text is formatted once per language from the same arguments: the page
            // name, the chosen export type, the selected tree nodes text and both dates as typed.
            string description = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "PT"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string descriptionEN = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "EN"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string descriptionFR = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "FR"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            string descriptionES = string.Format(global::track.application.Logic.Shared.Rm_GetString("ConsultMicrosoftExcelAbsencesExtraHours", "ES"), "MicrosoftExcelAbsencesExtraHours", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, description, descriptionEN, descriptionFR, descriptionES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ASPxGridView1.DataSource = _finalresult3;
            ASPxGridView1.DataBind();
        }


        /// <summary>
        /// Each selected employee is processed separately, so rows are grouped by employee in
        /// selection order.
        /// </summary>
        private void loadData()
        {

            List<EmployeeReportDto> employees = SelectionTree.GetSelectedNodesReport();
            foreach (EmployeeReportDto e in employees)
            {
                LoadEmployeeData(e.IdEmployees.ToString());
            }
        }
        /// <summary>
        /// Looks the employee up in the cached auxiliary list and returns without adding rows if it
        /// is absent. The start bound is truncated to midnight and the end bound comes from
        /// GetEndDay, and both sections query that same range.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            Guid employeeId = Guid.Parse(idEmployee);
            List<Guid> employeeIds = new List<Guid> { employeeId };
            EmployeeDto employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employeeId);
            if (employee == null) return;

            DateTime dtStart = ASPxDateEdit1.Date.Date;
            DateTime dtEnd = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            bool showAll = false;
            #region "Horas Extra"
            try
            {
                // Value 0 sets showAll, so both the extra-hours and the absences sections run;
                // value 1 or 2 runs only its own section.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0) showAll = true; // Apanha tudo

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || showAll)
                {
                    // Rows come back sorted by date, so the grid lists each employee's extra hours
                    // in date order, followed by that employee's absences.
                    var horas = CrudService.GetByFilters<ExtraHourDto>(
                        CrudFilter.In("IdEmployees", employeeIds),
                        CrudFilter.Between("Date", dtStart, dtEnd)
                     ).OrderBy(x => x.Date).ToList();

                    if (horas != null && horas.Count > 0)
                    {
                        Core.GetMinExtraHoursToExport(employee);
                        foreach (var extraHour in horas)
                        {
                            // The RH number is preferred; if it is blank after trimming, the
                            // internal number is used instead, and the absences section repeats
                            // the same rule.
                            string sWorkNo = employee.RhEmployeeNumber.Trim();
                            if (sWorkNo == string.Empty) sWorkNo = employee.Number.ToString();
                            var quantity = extraHour.Quantity.ToString();
                            double ehQuantity = Conversions.GetDouble(quantity);
                            // Zero or negative quantities are skipped. A quantity of 2.5 is stored
                            // as Duracao 2.5 and total 02:30:00.
                            if (ehQuantity>0)
                            {
                                // A type id missing from the cached list leaves Codigo and reason
                                // empty rather than failing.
                                TypeExtraHourDto type = AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);
                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = sWorkNo;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = employee.Name;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = extraHour.Date;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = type?.Code ?? string.Empty;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = ehQuantity;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["reason"] = type?.Description ?? string.Empty;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["total"] = TimeSpan.FromHours(ehQuantity);
                            }
                        }
                    }
                }
            }
            catch (Exception ex_eh)
            {
                // Errors are logged and swallowed, so rows already added stay and the absences
                // section still runs.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours MicrosoftExcelAbsencesExtraHours Soft", ex_eh);
            }
            #endregion
            #region "Ausências"
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || showAll)
                {
                    var absence = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(employeeIds, dtStart, dtEnd, null, 0, 1, true);
                    if (absence != null)
                    {
                        foreach (var a in absence)
                        {
                            // The duration is built from the hours and minutes fields: 1 hour 30
                            // minutes gives total 01:30:00 and Duracao 1.5. Zero-length absences
                            // are left out.
                            TimeSpan time = new TimeSpan(a.Hours, a.Minutes, 0);
                            if (time.TotalMinutes > 0)
                            {
                                string sWorkNo = employee.RhEmployeeNumber.Trim();
                                if (sWorkNo == string.Empty) sWorkNo = employee.Number.ToString();

                                _finalresult3.Rows.Add();
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Numero"] = sWorkNo;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Funcionario"] = employee.Name;
                                // Each absence record yields one row, dated by its StartDate.
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Data"] = a.StartDate;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Codigo"] = a.ReasonCode;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["reason"] = a.ReasonName;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["Duracao"] = time.TotalHours;
                                _finalresult3.Rows[_finalresult3.Rows.Count - 1]["total"] = time;
                            }
                        }
                    }
                }
            }
            catch (Exception ex_a)
            {
                // As in the extra-hours section, a failure here is only logged, and the rows
                // already added are kept.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences MicrosoftExcelAbsencesExtraHours Soft", ex_a);
            }
            #endregion
        }

        protected void ASPxButtonCreateExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is written when no consult has run or it returned no rows, and the user
                // gets no message in that case.
                if (_finalresult3 != null && _finalresult3.Rows.Count > 0)
                {
                    // The file name carries a timestamp to the second in yyyy-MM-dd_HHmmss form.
                    // The directory is created first so that SaveAs does not fail on a missing
                    // folder.
                    string fullFilePath = Path.Combine(TimeTrackLogic.ExcelPath, "MicrosoftExcelAbsencesExtraHours_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + ".xlsx");
                    FileHelper.EnsureDirectoryExists(fullFilePath);
                    AppLog.Log.Debug("FileName: " + fullFilePath);
                    
                    XLWorkbook wb = new XLWorkbook();
                    DataTable tbl = new DataTable();
                    tbl.Columns.Add("Número", typeof(string));
                    tbl.Columns.Add("Nome funcionario", typeof(string));
                    tbl.Columns.Add("Codigo", typeof(string));
                    tbl.Columns.Add("Descrição", typeof(string));
                    tbl.Columns.Add("Quantidade (H)", typeof(TimeSpan));
                    foreach (DataRow row in _finalresult3.Rows)
                    {
                        // Rows are merged by employee number plus code, and dates are dropped,
                        // leaving one total per employee and code. Single quotes are doubled
                        // because the values go inside a DataTable.Select string literal, so a
                        // code such as A'B becomes A''B.
                        DataRow[] lfind = tbl.Select(string.Format("Número = '{0}' AND Codigo = '{1}'", row["Numero"].ToString().Replace("'", "''"), row["Codigo"].ToString().Replace("'", "''")));
                        if (lfind.Length == 0)
                            tbl.Rows.Add(row["Numero"].ToString(), row["Funcionario"].ToString(), row["Codigo"].ToString(), row["reason"].ToString(), row["total"]);
                        else
                        {
                            // For an existing pair the durations are added: 01:30 and 02:00 give
                            // 03:30 in Quantidade (H). The description kept is the one from the
                            // first row of that pair.
                            TimeSpan t = (TimeSpan)row["total"];
                            lfind[0]["Quantidade (H)"] = t.Add((TimeSpan)lfind[0]["Quantidade (H)"]);
                        }
                    }                    
                    // The table is added as a worksheet named A. Inserting two rows above pushes
                    // the header to row 3, leaving row 1 for the period label with the start and
                    // end dates, and row 2 empty.
                    IXLWorksheet ws = wb.Worksheets.Add(tbl, "A");
                    ws.Row(1).InsertRowsAbove(2);
                    ws.Row(1).Cell(1).Value = "Periodo";
                    ws.Row(1).Cell(2).Value = ASPxDateEdit1.Date;
                    ws.Row(1).Cell(3).Value = ASPxDateEdit2.Date;
                    wb.Worksheet(1).Columns().AdjustToContents();
                    wb.SaveAs(fullFilePath);

                    // The browser is told to open the file through ExcelUrl only when the save
                    // produced a file. Any exception in the export is logged with an empty
                    // message, and the page shows nothing.
                    FileInfo fi = new FileInfo(fullFilePath);
                    if (fi.Exists)
                    {
                        string caminho = TimeTrackLogic.ExcelUrl + fi.Name;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + caminho + "','_blank');", true);
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
        }
    }
}
