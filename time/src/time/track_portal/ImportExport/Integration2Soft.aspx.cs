/*
 * Builds a fixed-width text export of employees' extra hours and absences over a date range, with
 * a grid preview of the same rows. Page_Load checks access and, on the first request, restores the
 * stored date filters and creates two tables with matching column order. The consult button fills
 * both tables per selected employee, one with raw codes for the file and one with flags turned
 * into words for the grid. The create-file button then turns each raw row into one padded text
 * line, saves it under the downloads folder and opens it in a new browser window. Both actions
 * write a system audit entry in four languages.
 */
using DevExpress.Web;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Logic;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;
using track.infrastructure.logging;
using Resources = track.resources.Resources;
using Convert = System.Convert;

namespace time.track_portal.ImportExport
{
    public partial class Integration2Soft : BasePageExtended
    {
        /// <summary>
        /// Runs on every request; the first request sets up filters and tables, and later postbacks
        /// or callbacks only rebind the grid.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Access is granted when the installation is cloud-based or the licence has the export
            // module; the null-conditional checks make a missing logic object or licence count as
            // false.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() == true || TimeTrackLogic?.fLicence?.ModuleExportation == true))
            {
                // ValidateUserAccess is expected to deal with the denial itself, so the page just
                // stops here without loading labels or data.
                return;
            }

            // Labels and menus are set before the first-load branch so they are filled on
            // postbacks and callbacks as well.
            loadLanguageResources();

            // Only on the first plain request are the dates restored and the tables created;
            // postbacks and callbacks skip this and keep the current control values and tables.
            if (!IsCallback && !IsPostBack)
            {
                // The view audit is written once per page open, not on each postback.
                AddViewPageAudit("ManagementSoftware2", string.Empty);

                // The date pickers start from the filter dates held on the user's details, which
                // ButtonImport_Click writes back, so the last used range comes back next time.
                this.ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                this.ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;

                // Return early so a first request does not bind the grid with the empty tables
                // just built.
                this.LoadInitialData();
                return;
            }

            // Later requests reuse whatever the display table field holds; when it is null the
            // grid is left unbound for that request.
            if (_finalresultForm4 != null)
            {
                // Rebinding on each postback lets the grid page and sort without a new consult.
                this.ASPxGridView1.DataSource = _finalresultForm4;
                this.ASPxGridView1.DataBind();
            }
        }
        /// <summary>
        /// Sets breadcrumb, active menu, grid resources and all visible captions from the localized
        /// resources.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport, Resources.Localization.Resx.ManagementSoftware2);
            SetActiveMenuItems("ParentImportExport", "ManagementSoftware2");

            ConfigureGridResources(ASPxGridView1);

            PageHeaderLabel.Text = Resources.Localization.Resx.ManagementSoftware2;
            ASPxLabel3.Text = Resources.Localization.Resx.ExportType + ":";
            // Items are set by position: index 0 is all, 1 is extra hours, 2 is absences; changing
            // their order in the markup changes which caption each gets.
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resources.Localization.Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resources.Localization.Resx.Absences;
            ASPxLabel1.Text = Resources.Localization.Resx.EndDate + ":";
            ASPxLabel5.Text = Resources.Localization.Resx.StartDate + ":";
            ASPxLabel2.Text = Resources.Localization.Resx.Employees + ":";
            ButtonImport.Text = Resources.Localization.Resx.Consult;
            ButtonCreate.Text = Resources.Localization.Resx.CreateFile;
        }

        /// <summary>
        /// Kept as its own step so first-load setup has a single entry point; it only creates the
        /// tables.
        /// </summary>
        private void LoadInitialData()
        {
            this.BuildFinalTable();
        }
        /// <summary>
        /// Creates two tables with the same ten string columns in the same order; the order matters
        /// because rows are copied between them by ItemArray, which works by position.
        /// </summary>
        private void BuildFinalTable()
        {
            // Both tables are new, so any earlier rows are dropped.
            _finalresult7 = new System.Data.DataTable();
            _finalresultForm4 = new System.Data.DataTable();

            // Raw table: holds the codes and 0/1 flags written to the text file, one row per
            // output line.
            _finalresult7.Columns.Add("HorasFaltas", typeof(string));
            _finalresult7.Columns.Add("Funcionario", typeof(string));
            _finalresult7.Columns.Add("Data", typeof(string));
            _finalresult7.Columns.Add("Codigo", typeof(string));
            _finalresult7.Columns.Add("Duracao", typeof(string));
            _finalresult7.Columns.Add("Horas", typeof(string));
            _finalresult7.Columns.Add("Subs.Alimentacao", typeof(string));
            _finalresult7.Columns.Add("Subs.Turno", typeof(string));
            _finalresult7.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresult7.Columns.Add("ExcluiProcessamento", typeof(string));

            // Display table bound to the grid; two column names read "Sub." instead of "Subs.",
            // which is fine for the copy since ItemArray ignores names, but each lookup must use
            // the name of its own table.
            _finalresultForm4.Columns.Add("HorasFaltas", typeof(string));
            _finalresultForm4.Columns.Add("Funcionario", typeof(string));
            _finalresultForm4.Columns.Add("Data", typeof(string));
            _finalresultForm4.Columns.Add("Codigo", typeof(string));
            _finalresultForm4.Columns.Add("Duracao", typeof(string));
            _finalresultForm4.Columns.Add("Horas", typeof(string));
            _finalresultForm4.Columns.Add("Sub.Alimentacao", typeof(string));
            _finalresultForm4.Columns.Add("Sub.Turno", typeof(string));
            _finalresultForm4.Columns.Add("ExcluiEstatisticas", typeof(string));
            _finalresultForm4.Columns.Add("ExcluiProcessamento", typeof(string));
        }

        /// <summary>
        /// Validates the range, saves it as the new filter, reloads both tables for the selected
        /// employees, audits the query and binds the grid.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            //Valida Datas
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                // An end date before the start date is rejected before any filters or tables
                // change.
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // Saving the range here is what Page_Load reads on the next first request.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Clear removes rows but keeps the columns, so repeated consults do not pile up rows.
            this._finalresult7.Clear();
            this._finalresultForm4.Clear();

            //Carrega Dados
            this.loadData();

            // Each audit text fills the same format key with the page name, the chosen export type
            // caption, the selected tree nodes text and both date texts, once per language.
            string afterInfoPT = string.Format(Shared.Rm_GetString("ConsultPhc", "PT"), Shared.Rm_GetString("ManagementSoftware2", "PT"), this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string afterInfoEN = string.Format(Shared.Rm_GetString("ConsultPhc", "EN"), Shared.Rm_GetString("ManagementSoftware2", "EN"), this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string afterInfoFR = string.Format(Shared.Rm_GetString("ConsultPhc", "FR"), Shared.Rm_GetString("ManagementSoftware2", "FR"), this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);
            string afterInfoES = string.Format(Shared.Rm_GetString("ConsultPhc", "ES"), Shared.Rm_GetString("ManagementSoftware2", "ES"), this.ASPxRadioButtonList1.SelectedItem.Text, this.SelectionTree.DdNodes.Text, this.ASPxDateEdit1.Text, this.ASPxDateEdit2.Text);

            // The audit entry is written even when the query found no rows.
            TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, afterInfoPT, afterInfoEN, afterInfoFR, afterInfoES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

            // Emptiness is judged on the display table; both tables get the same number of rows,
            // so either would do.
            if (_finalresultForm4.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            // The grid is bound even when empty so old results disappear.
            this.ASPxGridView1.DataSource = _finalresultForm4;
            this.ASPxGridView1.DataBind();
        }
        /// <summary>
        /// Calls LoadEmployeeData once per selected tree node, so rows come out grouped by employee
        /// in the order the tree returns them.
        /// </summary>
        private void loadData()
        {
            // Each node carries an employee id; its string form is parsed back into a Guid in
            // LoadEmployeeData.
            foreach (EmployeeReportDto reportObj in this.SelectionTree.GetSelectedNodesReport())
            {
                LoadEmployeeData(reportObj.IdEmployees.ToString());
            }
        }
        /// <summary>
        /// Adds extra-hour rows and absence rows for one employee, as the radio selection allows,
        /// to both tables; each kind is loaded in its own try so a failure in one still lets the
        /// other load.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            // Guid.Parse throws on text that is not a Guid, and this call sits outside both try
            // blocks, so such a failure reaches the click handler.
            Guid id = Guid.Parse(idEmployee);

            List<Guid> ids = new List<Guid>() { id };

            // An employee missing from the cached employee list adds nothing and is skipped
            // without a message.
            var employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);
            if (employee == null) return;

            // The start is cut to midnight, and the end goes through GetEndDay so records on the
            // last selected day are included.
            DateTime start = ASPxDateEdit1.Date.Date;
            DateTime end = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            try
            {
                // Extra hours load for every selection except "2"; for example "1" and the all
                // option both take this branch.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") != 0)
                {
                    //HOras Extra
                    var allExtraHour = CrudService.GetByFilters<ExtraHourDto>(new[] { CrudFilter.In("IdEmployees", ids), CrudFilter.Between("Date", start, end) }).OrderBy(x => x.Date).ToList();
                    // A null or empty result adds nothing for this employee.
                    if (allExtraHour != null && allExtraHour.Count > 0)
                    {
                        // Read once per employee and used as a threshold on each record's Quantity
                        // below.
                        var minMinutes = Core.GetMinExtraHoursToExport(employee);

                        foreach (var record in allExtraHour)
                        {
                            // Without a positive threshold the duration is Quantity as its default
                            // text.
                            string duration = record.Quantity.ToString();

                            // The payroll number is the trimmed RH number, or the internal Number
                            // when that is blank; it is recomputed on every record with the same
                            // result.
                            string RHNumber = employee.RhEmployeeNumber.Trim();
                            if (RHNumber == string.Empty)
                            {
                                RHNumber = employee.Number.ToString();
                            }

                            // With a positive threshold, the record is exported only for the part
                            // above it: a Quantity of 3 with a threshold of 1 gives 2 formatted
                            // with two decimals.
                            if (minMinutes > 0)
                            {
                                try
                                {
                                    // A Quantity below the threshold drops the record.
                                    if (minMinutes > record.Quantity)
                                    {
                                        continue;
                                    }

                                    // A Quantity equal to the threshold gives zero, and the branch
                                    // below drops that record too.
                                    decimal res = record.Quantity - minMinutes;

                                    if (res > 0)
                                        duration = $"{res:0.00}";
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failure here is logged and the row is still added, with
                                    // duration left as the full Quantity text.
                                    AppLog.Log.Error(string.Empty, ex);
                                }
                            }

                            // A new empty row is appended, then its columns are set through the
                            // last index.
                            _finalresult7.Rows.Add();
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["HorasFaltas"] = "H";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Funcionario"] = RHNumber;
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Data"] = record.Date;
                            // The code comes from the extra-hour type; AbsencesHoursCode later
                            // pads it with the same "F" prefix used for absences.
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(record.IdTypeExtraHours);
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Duracao"] = duration; // acerta unidade Horas Extras
                            // The Horas, subsidy and exclusion columns are fixed for extra hours:
                            // Horas "1", all the others "0".
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Horas"] = "1";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Subs.Alimentacao"] = "0";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                            // The finished raw row is copied by position into the display table,
                            // then its flag columns are turned into words for the grid.
                            _finalresultForm4.Rows.Add(_finalresult7.Rows[_finalresult7.Rows.Count - 1].ItemArray);

                            // For each flag, "0" is shown as "Sim" and any other value as "Não";
                            // only the display table changes, the raw table keeps the digits for
                            // the file.
                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }

                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }

                            // Looked up as "Sub.Turno" because the display table uses the shorter
                            // name for this column.
                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }

                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }

                            // Horas "0" is shown as "Dias" and any other value as "Horas";
                            // extra-hour rows always carry "1", so they show "Horas".
                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                } //if
            }
            catch (Exception exEx)
            {
                // The error is only logged; rows added before the failure stay in both tables and
                // the user sees no message.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", exEx);

            } //try

            // Runs even when the extra-hours block failed.
            try
            {
                // Absences load for every selection except "1", so the all option loads both
                // kinds.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") != 0)
                {
                    //Faltas
                    var allAbsences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, start, end, null, 0, 1, true);
                    // Only null is checked; an empty list just leaves the loop body unrun.
                    if (allAbsences != null)
                    {
                        // The filters passed to the repository are fixed here; each returned
                        // absence becomes one row.
                        foreach (AbsenceWithReasonDto record in allAbsences)
                        {
                            string RHNumber = employee.RhEmployeeNumber.Trim();
                            if (RHNumber == string.Empty)
                            {
                                RHNumber = employee.Number.ToString();
                            }

                            // Absence rows are marked "F" and dated by the absence end date.
                            _finalresult7.Rows.Add();
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Funcionario"] = RHNumber;
                            // The end date is stored as text through the string column and parsed
                            // back by DateBuilder when the file is written.
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Data"] = record.EndDate;
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Codigo"] = record.ReasonCode;
                            // Duration in hours from the hours and minutes fields: 7 h 30 min
                            // gives 7.5, stored as "7,5"; the comma is turned back into a point in
                            // QuantityBuilder.
                            TimeSpan absenceTime = new TimeSpan(record.Hours, record.Minutes, 0);
                            double totalHours = absenceTime.TotalHours;
                            // Replace('.', ',') only changes output that uses a point; under a
                            // culture that already writes a comma the text is unchanged.
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Horas"] = "1";
                            // The meal subsidy flag is 1 only when the absence has 8 or more whole
                            // hours: 8 h 0 min gives 1, 7 h 59 min gives 0.
                            int mealSubsidy = record.Hours >= 8 ? 1 : 0;
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Subs.Alimentacao"] = mealSubsidy.ToString();
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["Subs.Turno"] = "0";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["ExcluiEstatisticas"] = "0";
                            _finalresult7.Rows[_finalresult7.Rows.Count - 1]["ExcluiProcessamento"] = "0";

                            // Copied by position like the extra-hour rows; the next lines set the
                            // same values the copy already holds.
                            _finalresultForm4.Rows.Add(_finalresult7.Rows[_finalresult7.Rows.Count - 1].ItemArray);
                            // These assignments repeat what ItemArray copied, so the row stays the
                            // same before the flags are turned into words.
                            _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["HorasFaltas"] = "F";
                            _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Codigo"] = record.ReasonCode;
                            _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Duracao"] = totalHours.ToString().Replace('.', ',');
                            _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Funcionario"] = RHNumber;
                            _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Data"] = record.EndDate;

                            // Same mapping as for extra hours: "0" shows "Sim", other values
                            // "Não", in the display table only.
                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiProcessamento"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiProcessamento"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiProcessamento"] = "Não";
                            }

                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiEstatisticas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiEstatisticas"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["ExcluiEstatisticas"] = "Não";
                            }

                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Turno"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Turno"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Turno"] = "Não";
                            }

                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Alimentacao"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Alimentacao"] = "Sim";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Sub.Alimentacao"] = "Não";
                            }

                            // Absences also carry Horas "1", so the grid shows "Horas" for them
                            // too.
                            if (_finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Horas"].ToString().CompareTo("0") == 0)
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Horas"] = "Dias";
                            }
                            else
                            {
                                _finalresultForm4.Rows[_finalresultForm4.Rows.Count - 1]["Horas"] = "Horas";
                            }
                        }
                    }
                } //if
            }
            catch (Exception extraHF)
            {
                // As with extra hours, the failure is logged only, and the rows already added
                // stay.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences 2Soft Soft", extraHF);

            } //try
        }

        /// <summary>
        /// Writes the export file from the raw table filled by the last consult.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The raw table is checked, since it is the one written to the file; no consult since
            // the tables were built means no file.
            if (_finalresult7.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            // The file is built from the rows as they are, without reloading data.
            this.BuildConfFile();
        }
        /// <summary>
        /// Creates the file, writes one line per raw row, opens its download URL in a new window,
        /// audits, and reports success or an error alert.
        /// </summary>
        private void BuildConfFile()
        {
            // The outer try catches failures before writing starts, such as a radio value that is
            // not a number or a file that cannot be created.
            try
            {
                StreamWriter mEscreverFich;

                //define pasta e nome de ficheiro e cria/abre o ficheiro para escrever
                string outputFile = "2Soft" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // The radio value picks a name prefix: 1 adds the localized extra-hours label with
                // spaces removed, 2 adds the localized absences label, and the all option keeps
                // the bare name.
                switch (Convert.ToInt32(this.ASPxRadioButtonList1.Value))
                {
                    case 1:
                        outputFile = Resources.Localization.Resx.ExtraHrs.Replace(" ", string.Empty) + outputFile;
                        break;
                    case 2:
                        outputFile = Resources.Localization.Resx.Absences + outputFile;
                        break;
                    default:
                        break;
                }
                // The file lives under the downloads folder; the matching downloads URL is used
                // below to open it.
                string fileFullPath = Path.Combine(TimeTrackLogic.DownloadsPath, outputFile);
                // CreateText overwrites any file with the same name. The name has minute precision and a
                // unique suffix, so two exports in the same minute do not share one file.
                mEscreverFich = File.CreateText(fileFullPath);

                // The inner try covers line writing, the browser script, the audit and the success
                // alert; any failure there shows the error alert instead.
                try
                {
                    // Rows are written in table order, so the file follows the consult order:
                    // employee by employee, extra hours before absences.
                    for (int i = 0; i < _finalresult7.Rows.Count; i++)
                    {
                        // A row is skipped only when type, employee and code are all empty; rows
                        // filled by LoadEmployeeData always have a type, so they are all written.
                        if (_finalresult7.Rows[i]["HorasFaltas"].ToString().CompareTo("") != 0 || _finalresult7.Rows[i]["Funcionario"].ToString().CompareTo("") != 0 || _finalresult7.Rows[i]["Codigo"].ToString().CompareTo("") != 0)
                        {
                            //escreve cada linha do ficheiro com os dados e formatação pretendidos
                            string linha = _finalresult7.Rows[i]["HorasFaltas"].ToString();
                            // Each line is type letter, a 10-character right-aligned employee
                            // number, an 8-digit date, a 3-character code, the padded quantity,
                            // then the five single-digit flags.
                            string number = _finalresult7.Rows[i]["Funcionario"].ToString();
                            // A number longer than 10 characters, or an empty one, becomes 10
                            // spaces.
                            linha += EmployeeNumber(number);
                            string date = _finalresult7.Rows[i]["Data"].ToString();
                            // A date text that cannot be parsed throws here, ending the loop and
                            // showing the error alert.
                            linha += DateBuilder(date);
                            string code = _finalresult7.Rows[i]["Codigo"].ToString();
                            // Codes are made 3 characters long with an "F" prefix, for extra-hour
                            // rows as well as absences.
                            linha += AbsencesHoursCode(code);
                            string quantity = _finalresult7.Rows[i]["Duracao"].ToString();       // tempo (horas)
                            // FormatQuantity runs before QuantityBuilder, so the padding applies
                            // to the text it returns.
                            quantity = StringHelper.FormatQuantity(quantity);
                            // QuantityBuilder also turns a comma into a point, so the file always
                            // uses a point as decimal separator.
                            linha += QuantityBuilder(quantity);
                            // The flags are written as the raw digits, not the Sim/Não words shown
                            // in the grid.
                            linha += _finalresult7.Rows[i]["Horas"].ToString();                 // 1
                            linha += _finalresult7.Rows[i]["Subs.Alimentacao"].ToString();
                            linha += _finalresult7.Rows[i]["Subs.Turno"].ToString();             // 0
                            linha += _finalresult7.Rows[i]["ExcluiEstatisticas"].ToString();    // 0
                            linha += _finalresult7.Rows[i]["ExcluiProcessamento"].ToString();   //0

                            // Lines are written in order through the single writer opened above;
                            // the file is closed only after the inner try ends.
                            mEscreverFich.WriteLine(linha);
                            linha = string.Empty;
                        }
                    }

                    // The file is checked after writing; when it is not there no window opens, but
                    // the audit and success alert still follow.
                    FileInfo file = new FileInfo(fileFullPath);

                    if (file.Exists)
                    {
                        // The browser URL is the downloads URL with the file name appended, so
                        // that setting must end with a separator.
                        string urlFile = TimeTrackLogic.DownloadsUrl + file.Name;

                        // The script is registered to run when the response loads on the client,
                        // so the file opens in a new tab after this postback.
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "OpenWindow", "window.open('" + urlFile + "','_blank');", true);
                    }

                    //audit
                    string afterInfoPT = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "2Soft");
                    // The audit names the target as "2Soft" in each language's format text.
                    string afterInfoEN = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "2Soft");
                    string afterInfoFR = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "2Soft");
                    string afterInfoES = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "2Soft");
                    TimeTrackLogic.Logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, afterInfoPT, afterInfoEN, afterInfoFR, afterInfoES, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");
                    // Success is reported after the audit; an exception in the audit shows the
                    // error alert instead.
                    ShowAlertBox(Resources.Localization.Resx.FileCreatedSuccess, "Success");
                }
                catch (Exception exLines)
                {
                    // Errors while writing are logged and shown, and the writer below is still
                    // closed because the catch does not rethrow.
                    AppLog.Log.Error("BuildConfFile", exLines);
                    ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
                }

                //fecha o ficheiro para escrita
                if (mEscreverFich != null)
                    mEscreverFich.Close();
            }
            catch (Exception exFile)
            {
                // Reached when the name, path or CreateText fails, before any line is written.
                AppLog.Log.Error("BuildConfFile", exFile);
                ShowAlertBox(Resources.Localization.Resx.ErrorCreatingFile, "Error");
            }
        }
        /// <summary>
        /// Pads the quantity on the left by its length: lengths 1 to 3 give 4 characters, lengths 4
        /// to 6 give 6, and any other length, including empty, gives "   0.0".
        /// </summary>
        private string QuantityBuilder(string Quantity)
        {
            // The comma from the absence durations becomes a point before the length is measured,
            // so "7,5" is handled as "7.5".
            Quantity = Quantity.Replace(",", ".");
            // Examples: "7.5" has length 3 and becomes " 7.5"; "12.50" has length 5 and becomes "
            // 12.50".
            switch (Quantity.Length)
            {
                case 1:
                    return "   " + Quantity;
                case 2:
                    return "  " + Quantity;
                case 3:
                    return " " + Quantity;
                case 4:
                    return "  " + Quantity;
                case 5:
                    return " " + Quantity;
                case 6:
                    return Quantity;
                // Empty text and texts longer than 6 characters both end up here, so a quantity of
                // that length is written as 0.0.
                default:
                    return "   " + "0.0";
            }
        }
        /// <summary>
        /// Turns the stored date text into day, month and year digits with no separators, such as
        /// day 5 and month 3 giving "0503" followed by the year.
        /// </summary>
        private string DateBuilder(string Date)
        {
            // Convert.ToDateTime parses the text under the current culture and throws on text it
            // cannot read.
            var MainDate = Convert.ToDateTime(Date.ToString());

            // Int32.ToString never returns an empty string, so only the single-digit check changes
            // the value.
            string day = MainDate.Day.ToString();
            if (day == string.Empty)
            {
                day = "  ";
            }
            // Single digits get a leading zero: day 5 becomes "05", day 15 stays "15".
            if (day.Length == 1)
            {
                day = "0" + MainDate.Day.ToString();
            }

            string month = MainDate.Month.ToString();
            if (month == string.Empty)
            {
                month = "  ";
            }
            if (month.Length == 1)
            {
                month = "0" + MainDate.Month.ToString();
            }

            string year = MainDate.Year.ToString();
            if (year == string.Empty)
            {
                year = "  ";
            }

            // The result is 8 characters for any four-digit year.
            return day + month + year;
        }
        /// <summary>
        /// Makes the code 3 characters with an "F" prefix: "7" gives "F07", "12" gives "F12", and a
        /// 3-character code is kept unchanged.
        /// </summary>
        private string AbsencesHoursCode(string Code)
        {
            // Length alone decides the output; the content of the code is not checked.
            switch (Code.Length)
            {
                case 1:
                    return "F0" + Code;
                case 2:
                    return "F" + Code;
                case 3:
                    return Code;
                // An empty code, or one longer than 3 characters, is replaced by "F00".
                default:
                    return "F00";
            }
        }
        /// <summary>
        /// Right-aligns the employee number in a 10-character field by padding spaces on the left.
        /// </summary>
        private string EmployeeNumber(string Number)
        {
            // Example: "123" has length 3 and gets 7 leading spaces, making 10 characters in all.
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
                // Empty numbers and numbers over 10 characters both become 10 spaces, so the line
                // keeps its width but loses the employee number.
                default:
                    return "          ";
            }
        }
    }
}
