/*
 * Builds an Artsoft export of extra hours and absences for the employees picked in the selection
 * tree over a date range, shows it in a grid and writes it as a comma-separated text file for
 * download. The Consult button checks the dates, clears the nine-column table, fills it employee
 * by employee through loadData and LoadEmployeeData, records an audit entry and binds the grid.
 * The export type radio list chooses extra hours ("1"), absences ("2") or both ("0"). The Create
 * File button writes that same table line by line, so a consult with results must come before a
 * file can be made.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Web;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.domain.Constants;
using track.domain;
using track.domain.Entities;
using track.domain.Helpers;
using track.resources;
using track.resources.Resources;
using track.infrastructure.logging;
using System.Web.UI;
using track.application.Models;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public partial class Artsoft : BasePageExtended
    {
        protected void Page_Load(object sender, EventArgs e)
        {
			// Access needs either a cloud deployment or a licence with the exportation module;
			// when the check fails the rest of the load is skipped.
			if (!this.ValidateUserAccess(module: TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
				return;

			// Runs on every request, postbacks and callbacks included, not only the first load.
			this.loadLanguageResources();
            if (!this.IsCallback && !this.IsPostBack)
            {
                this.AddViewPageAudit("Artsoft", ""); 
                // The pickers start from the filter dates kept in EmployeeDetails, which
                // ButtonImport_Click overwrites, so the last consulted range carries over to the
                // next visit.
                this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                // The first load only creates the empty table; nothing is queried until Consult is
                // pressed.
                this.LoadInitialData();
            }
            else if (_finalresultArtsoft != null)
            {
                // On postbacks and callbacks the grid is bound again to the existing table so it
                // keeps showing the last consulted rows.
                ASPxGridView1.DataSource = _finalresultArtsoft;
                ASPxGridView1.DataBind();
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, "Artsoft");
            SetActiveMenuItems("ParentImportExport", "Artsoft");
            ConfigureGridResources(ASPxGridView1);
            ASPxLabel3.Text = $"{Resources.Localization.Resx.ExportType}:";
            // LoadEmployeeData treats the value "0" as both kinds, "1" as extra hours only and "2"
            // as absences only.
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;
            ASPxLabel1.Text = $"{Resources.Localization.Resx.EndDate}:";
            ASPxLabel5.Text = $"{Resources.Localization.Resx.StartDate}:";
            ASPxLabel2.Text = $"{Resources.Localization.Resx.Employees}:";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
            PageHeaderLabel.Text = "Artsoft";
        }

        private void LoadInitialData()
        {
            this.BuildFinalTable();
        }

        /// <summary>
        /// Defines the nine export columns in file order. BuildConfFile writes them by name and
        /// quotes only HrMinIni, so renaming or adding a column means changing the format string as
        /// well.
        /// </summary>
        private void BuildFinalTable()
        {
            this._finalresultArtsoft = new DataTable();
            this._finalresultArtsoft.Columns.Add("NrEmpr", typeof(string));
            this._finalresultArtsoft.Columns.Add("DataEf", typeof(string));
            this._finalresultArtsoft.Columns.Add("DataVal", typeof(string));
            this._finalresultArtsoft.Columns.Add("Evento", typeof(string));
            this._finalresultArtsoft.Columns.Add("HrMinIni", typeof(string));
            this._finalresultArtsoft.Columns.Add("TipoUnid", typeof(string));
            this._finalresultArtsoft.Columns.Add("NrUni", typeof(string));
            this._finalresultArtsoft.Columns.Add("Valor", typeof(string));
            this._finalresultArtsoft.Columns.Add("LocTrab", typeof(string));
        }


        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal start and end dates pass this check.
            if (this.ASPxDateEdit2.Date < this.ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The range is saved before loading so the next first load of this page starts from
            // it.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;
            // Clear drops the rows but keeps the columns from BuildFinalTable, so each consult
            // replaces the previous result instead of appending to it.
            this._finalresultArtsoft.Clear();
            this.loadData();

            // An empty result still goes on to the audit and the bind, so the grid is shown empty.
            if (_finalresultArtsoft.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            // The same audit text is built in four languages from the "ConsultArtsoft" resource,
            // filled with page name, export type, selected nodes text and both dates; all four go
            // into one audit entry.
            var typeAudit1 = string.Format(Shared.Rm_GetString("ConsultArtsoft", "PT"), "Artsoft", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var typeAudit2 = string.Format(Shared.Rm_GetString("ConsultArtsoft", "EN"), "Artsoft", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var typeAudit3 = string.Format(Shared.Rm_GetString("ConsultArtsoft", "FR"), "Artsoft", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var typeAudit4 = string.Format(Shared.Rm_GetString("ConsultArtsoft", "ES"), "Artsoft", ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, typeAudit1, typeAudit2, typeAudit3, typeAudit4, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            ASPxGridView1.DataSource = _finalresultArtsoft;
            ASPxGridView1.DataBind();
        }

        private void loadData()
        {
            // Rows for all selected employees accumulate in the one table, in the order the nodes
            // are returned.
            var employees = this.SelectionTree.GetSelectedNodesReport();
            foreach (var employee in employees)
            {
                this.LoadEmployeeData(employee.IdEmployees.ToString());
            }
        }

        private void LoadEmployeeData(string idEmployee)
        {
            var idEmp = Guid.Parse(idEmployee);
            var oEmployees = new List<Guid>() { idEmp };
            // An employee missing from the cached AuxiliarTables list is skipped without any row
            // or message.
            EmployeeDto oEmployee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == idEmp);

            if (oEmployee == null) { return; }

            var startDate = ASPxDateEdit1.Date.Date;
            var endDate = ASPxDateEdit2.Date.GetEndDay();
            var allEmployeesEnabled = false;

            // Extra hours and absences sit in separate try blocks, so an error in one kind is
            // logged and the other kind is still added for this employee; rows added before the
            // error stay in the table.
            try
            {
                // "0" means both kinds: the flag set here also makes the absence block below run.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    allEmployeesEnabled = true;
                }

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || allEmployeesEnabled)
                {
                    // Records come back sorted by date so this employee's extra-hour rows appear
                    // in time order.
                    var lextraHour = CrudService.GetByFilters<ExtraHourDto>(
                            CrudFilter.In("IdEmployees", oEmployees),
                            CrudFilter.Between("Date", startDate, endDate))
                        .OrderBy(x => x.Date).ToList();

                    if (lextraHour != null && lextraHour.Count > 0)
                    {
                        int minToExport = Core.GetMinExtraHoursToExport(oEmployee);

                        foreach (ExtraHourDto oExtraHour in lextraHour)
                        {
                            string qty = oExtraHour.Quantity.ToString();
                            // With a minimum above zero only the part beyond it is exported.
                            // Example: quantity 3.5 with minimum 2 gives "1.50"; quantity 2 with
                            // minimum 2 leaves 0 and is skipped, as is any quantity below 2.
                            if (minToExport > 0)
                            {
                                try
                                {
                                    // Extra Hours Quantity less than minimum hours to export | don't export
                                    if (minToExport > oExtraHour.Quantity) { continue; }

                                    var valueToExport = oExtraHour.Quantity - minToExport;
                                    if (valueToExport > 0)
                                        qty = $"{valueToExport:0.00}";
                                    else
                                        continue;
                                }
                                catch (Exception ex)
                                {
                                    // If this step fails the record is still exported with its
                                    // full quantity, because qty keeps the value set before the
                                    // try.
                                    AppLog.Log.Error("", ex);
                                }
                            }

                            // The trimmed RH number is used, falling back to the internal number
                            // when blank; the absence block applies the same rule.
                            var employeeTuple = oEmployee.RhEmployeeNumber.Trim();
                            if (employeeTuple == string.Empty)
                                employeeTuple = oEmployee.Number.ToString();

                            // The quantity is rounded to one decimal, and a result of zero or less
                            // adds no row.
                            double tot = Math.Round(Conversions.GetDouble(qty, 0), 1);
                            if (tot > 0)
                            {
                                this._finalresultArtsoft.Rows.Add();
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = employeeTuple;
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["DataEf"] = oExtraHour.Date.ToString("yyyyMMdd");
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["DataVal"] = oExtraHour.Date.ToString("yyyyMMdd");
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["Evento"] = Core.GetCodeFromTypeExtraHours(oExtraHour.IdTypeExtraHours);
                                // HrMinIni takes the time of day from the record's date, while
                                // DataEf and DataVal both hold its day.
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["HrMinIni"] = oExtraHour.Date.ToString("HH:mm");
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = "0";
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["NrUni"] = "0";
                                // Valor is the quantity in whole minutes, truncated: 1.5 hours
                                // gives 90. Extra-hour rows always use TipoUnid "0", the same unit
                                // code absence rows use when Valor holds minutes.
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["Valor"] = ((int)TimeSpan.FromHours(tot).TotalMinutes).ToString();
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["LocTrab"] = "0";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Artsoft Soft", ex);
            }

            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || allEmployeesEnabled)
                {
                    //recolhe a escala
                    var employeeSchedule = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), ASPxDateEdit1.Date.Date.AddDays(-1), ASPxDateEdit2.Date.AddDays(1).GetEndDay());
                    //recolhe as ausencias
                    var absences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(oEmployees, startDate, endDate, null, status: 0, justificativeCheck: 1);

                    if (absences != null)
                        foreach (AbsenceWithReasonDto absence in absences)
                        {
                            // Duration comes from the absence's Hours and Minutes; a zero-length
                            // absence produces no row.
                            TimeSpan tsHours = new TimeSpan(absence.Hours, absence.Minutes, 0);
                            if (tsHours.TotalMinutes > 0)
                            {
                                var employeeTuple = oEmployee.RhEmployeeNumber.Trim();
                                if (employeeTuple == string.Empty)
                                    employeeTuple = oEmployee.Number.ToString();

                                this._finalresultArtsoft.Rows.Add();
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["NrEmpr"] = employeeTuple;
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["DataEf"] = absence.StartDate.ToString("yyyyMMdd");
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["DataVal"] = absence.StartDate.ToString("yyyyMMdd");
                                // Evento holds the absence reason code, where extra-hour rows hold
                                // the code of their extra-hour type.
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["Evento"] = absence.ReasonCode;
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["HrMinIni"] = absence.StartDate.ToString("HH:mm");
                                // These defaults stay when the start day has no schedule entry or
                                // the employee has no schedule that day.
                                string inHours = "1";
                                string inNr = "1";
                                var dayEmployeeSchedule = absence.StartDate;
                                if (employeeSchedule.ContainsKey(dayEmployeeSchedule.Date) && employeeSchedule[dayEmployeeSchedule.Date]
                                        .EmployeeHasSchedule)
                                {
                                    // A match with the day's MinWorkHours keeps "1" and "1";
                                    // anything else writes TipoUnid "0" and the minutes. Example:
                                    // 4h30 against 08:00 gives "0" and "270"; 8h00 against 08:00
                                    // gives "1" and "1".
                                    var minWorkHours = employeeSchedule[dayEmployeeSchedule.Date].MinWorkHours;
                                    //Verificar se as horas breaks corresponde ao valor de MinWorkHours do dia
                                    if (minWorkHours.Hour == tsHours.Hours &&
                                        minWorkHours.Minute == tsHours.Minutes)
                                    {
                                        //Indica que irar pegar em jorna por ausência
                                        inHours = "1";
                                        inNr = "1";
                                    }
                                    else
                                    {
                                        inHours = "0";
                                        inNr = ((int)tsHours.TotalMinutes).ToString();
                                    }
                                }

                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["TipoUnid"] = inHours;
                                // NrUni and LocTrab are "0" on every absence row, as on extra-hour
                                // rows.
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["NrUni"] = "0";
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["Valor"] = inNr;
                                this._finalresultArtsoft.Rows[this._finalresultArtsoft.Rows.Count - 1]["LocTrab"] = "0";
                            }
                        }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Artsoft Soft", ex);
            }
        }

        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // A file needs rows from an earlier consult; an empty table shows an error and writes
            // nothing.
            if (this._finalresultArtsoft.Rows.Count == 0)
            {
               ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            this.BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {
                StreamWriter sw;

                // The audit entry is added before the file is written, so it is recorded even when
                // writing fails afterwards.
                var typeAudit1 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "Artsoft");
                var typeAudit2 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "Artsoft");
                var typeAudit3 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "Artsoft");
                var typeAudit4 = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "Artsoft");

                TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, typeAudit1, typeAudit2, typeAudit3, typeAudit4,
                TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The timestamp goes down to the minute, and a unique suffix keeps two exports in the
                // same minute from sharing a file name.
                var file = "Artsoft_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";

                // Value 1 prefixes the extra-hours label with its spaces removed, value 2 the
                // absences label, and 0 or any other value leaves the name unprefixed.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        file = Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + file;
                        break;
                    case 2:
                        file = Resources.Localization.Resx.Absences + file;
                        break;
                    default:
                        break;
                }

                // The download URL below is built from DownloadsUrl plus this file's name, so
                // DownloadsUrl must serve the DownloadsPath folder.
                var fileName1 = Path.Combine(TimeTrackLogic.DownloadsPath, file);

                // CreateText replaces any existing file of that name.
                sw = File.CreateText(fileName1);

                try
                {
                    string line1;
                    var dt = (DataTable)ASPxGridView1.DataSource;

                    for (var i = 0; i < this._finalresultArtsoft.Rows.Count; i++)
                    {
                        // One line per row, nine comma-separated fields in the table's column
                        // order, with only HrMinIni in quotes. Example: employee 123 with 1.5
                        // extra hours at 18:00 gives 123,D,D,C,"18:00",0,0,90,0 where D is the day
                        // as yyyyMMdd and C the type code.
                        line1 = string.Format("{0},{1},{2},{3},\"{4}\",{5},{6},{7},{8}",
                                            this._finalresultArtsoft.Rows[i]["NrEmpr"],
                                            this._finalresultArtsoft.Rows[i]["DataEf"],
                                            this._finalresultArtsoft.Rows[i]["DataVal"],
                                            this._finalresultArtsoft.Rows[i]["Evento"],
                                            this._finalresultArtsoft.Rows[i]["HrMinIni"],
                                            this._finalresultArtsoft.Rows[i]["TipoUnid"],
                                            this._finalresultArtsoft.Rows[i]["NrUni"],
                                            this._finalresultArtsoft.Rows[i]["Valor"],
                                            this._finalresultArtsoft.Rows[i]["LocTrab"]);
                        sw.WriteLine(line1);
                    }
 
                    // The startup script opens the file in a new browser tab; it runs on the
                    // client after the response, by which time the finally block has closed the
                    // writer.
                    var filer = new FileInfo(fileName1);
                    if (filer.Exists)
                    {
                        var url = TimeTrackLogic.DownloadsUrl + filer.Name;
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }
                    
                    // The success alert is shown even when the file is not found and no tab is
                    // opened.
                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");

                    dt?.Dispose();
                }
                catch (Exception ex)
                {
                    // This catch covers writing the lines; failures in the audit, the naming or
                    // CreateText reach the outer catch, which shows the same error.
                    AppLog.Log.Error("BuildConfFile", ex);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
                }
                finally
                {
                    // sw is assigned before this try begins, so it is set whenever this block
                    // runs; closing it flushes the lines to disk.
                    if (sw != null)
                        sw.Close();
                }


            }
            catch (Exception ex)
            {
                AppLog.Log.Error("BuildConfFile", ex);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }
    }
}
