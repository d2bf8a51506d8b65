/*
 * Web page that lists employees' extra hours and absences for a date range and exports them as a
 * fixed-width TSR text file. Consult fills the shared _finalresult6 table from the employees
 * picked in the selection tree and binds it to the grid, and Create File turns those same rows
 * into one line each in a file under the downloads folder. Page_Load rebinds the table on every
 * postback, so the grid's data source and _finalresult6 stay the same object between the two
 * buttons. Consult must run first, because Create File refuses an empty table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI;
using DevExpress.Web;
using track.application.Dtos.Aggregates;
using track.application.Logic;
using track.application.Models;
using track.domain.Entities;
using track.domain.Constants;
using track.resources.Resources.Localization;
using track.application.Helpers;
using track.domain.Helpers;
using track.infrastructure.logging;
using static track.domain.AppIdentifiers;
using Resources = track.resources.Resources;

namespace time.track_portal.ImportExport
{
    public class TSR : BasePageExtended
    {
        #region {AUTO INITS}

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DevExpress.Web.ASPxImage PageHeaderImage;

        protected global::DevExpress.Web.ASPxLabel PageHeaderLabel;

        protected global::DevExpress.Web.ASPxButton ButtonImport;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel2;

        protected global::SelectionTree SelectionTree;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel5;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit1;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel1;

        protected global::DevExpress.Web.ASPxDateEdit ASPxDateEdit2;

        protected global::DevExpress.Web.ASPxLabel ASPxLabel3;

        protected global::DevExpress.Web.ASPxRadioButtonList ASPxRadioButtonList1;

        protected global::DevExpress.Web.ASPxGridView ASPxGridView1;

        protected global::DevExpress.Web.ASPxButton ButtonCreate;

        #endregion {AUTO INITS}

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // On cloud the export module is always allowed; otherwise the licence flag decides,
            // and a missing logic object or licence counts as not licensed. If access fails, the
            // method returns before any labels or data are set.
            if (!ValidateUserAccess(null,
                TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true))
            {
                return;
            }

            // Captions are reapplied on every request, including callbacks and postbacks.
            loadLanguageResources();

            if (!IsCallback && !IsPostBack)
            {
                // Only the first GET seeds the date pickers from the filter dates kept on
                // EmployeeDetails and creates the empty result table.
                AddViewPageAudit("TsrSoftwareIpssMisericórdias", "");
                ASPxDateEdit1.Date = TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters;
                ASPxDateEdit2.Date = TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters;
                LoadInitialData();
            }
            else if (_finalresult6 != null)
            {
                // Rebinding on postback keeps the grid showing the last consult and makes
                // ASPxGridView1.DataSource point at _finalresult6 again, which BuildConfFile later
                // relies on.
                ASPxGridView1.DataSource = _finalresult6;
                ASPxGridView1.DataBind();
            }
        }
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resources.Localization.Resx.ImportExport,
                Resources.Localization.Resx.TsrSoftwareIpssMisericórdias);
            SetActiveMenuItems("ParentImportExport", "TSRExport");
            ConfigureGridResources(ASPxGridView1);
            PageHeaderLabel.Text = Resx.TsrSoftwareIpssMisericórdias;
            ASPxLabel3.Text = Resx.ExportType + ":";
            // The radio list must have at least three items: index 0 is all (value "0"), 1 is
            // extra hours ("1") and 2 is absences ("2"), matching the checks in LoadEmployeeData.
            ASPxRadioButtonList1.Items[0].Text = Resources.Localization.Resx.AllM;
            ASPxRadioButtonList1.Items[1].Text = Resx.ExtraHours;
            ASPxRadioButtonList1.Items[2].Text = Resx.Absences;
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
        private void BuildFinalTable()
        {
            // Every column is a string, so any DateTime stored in Data is kept as text and parsed
            // back with Convert.ToDateTime when the file is written.
            _finalresult6 = new DataTable();
            _finalresult6.Columns.Add("Numero", typeof(string));
            _finalresult6.Columns.Add("Funcionario", typeof(string));
            _finalresult6.Columns.Add("Data", typeof(string));
            _finalresult6.Columns.Add("Codigo", typeof(string));
            _finalresult6.Columns.Add("Duracao", typeof(string));
        }
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // Equal start and end dates are accepted; only an end before the start is rejected.
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resources.Localization.Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            // The chosen dates are saved back to EmployeeDetails so the next first load of the
            // page starts from them.
            TimeTrackLogic.Logic.EmployeeDetails.StartDateFilters = ASPxDateEdit1.Date;
            TimeTrackLogic.Logic.EmployeeDetails.EndDateFilters = ASPxDateEdit2.Date;

            // Rows from the previous consult are dropped but the columns are kept, so loadData
            // appends to a clean table.
            _finalresult6.Clear();

            loadData();

            // The same audit text is built in four languages; the placeholders receive the page
            // title, the selected export type caption, the selection tree text and the two date
            // texts.
            var auditMessagePt = string.Format(Shared.Rm_GetString("ConsultPhc", "PT"),
               Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "PT"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var auditMessageEn = string.Format(Shared.Rm_GetString("ConsultPhc", "EN"),
                Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "EN"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var auditMessageFr = string.Format(Shared.Rm_GetString("ConsultPhc", "FR"),
                Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "FR"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);
            var auditMessageEs = string.Format(Shared.Rm_GetString("ConsultPhc", "ES"),
                Shared.Rm_GetString("TsrSoftwareIpssMisericórdias", "ES"), ASPxRadioButtonList1.SelectedItem.Text, SelectionTree.DdNodes.Text, ASPxDateEdit1.Text, ASPxDateEdit2.Text);

            TimeTrackLogic.Logic.Core.addSystemAudit(idSystemAuditTypeAction, auditMessagePt, auditMessageEn, auditMessageFr, auditMessageEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");


            // An empty result only shows an info message; the empty table is still bound, so the
            // grid is cleared.
            if (_finalresult6.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }

            ASPxGridView1.DataSource = _finalresult6;
            ASPxGridView1.DataBind();

        }
        private void loadData()
        {
            // Each selected employee is processed in turn, so the table's rows are grouped by
            // employee in selection order.
            foreach (var emp in SelectionTree.GetSelectedNodesReport())
            {

                LoadEmployeeData(emp.IdEmployees.ToString());

            }

        }

        private void LoadEmployeeData(string idEmployee)
        {
            // Guid.Parse throws on a malformed id, and nothing in this method catches it.
            Guid employee = Guid.Parse(idEmployee);
            List<Guid> idsEmployee = new List<Guid> { employee };
            // Employees missing from AuxiliarTables.Employees are skipped without any message.
            var emp = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employee);
            if (emp == null)
            {
                return;
            }

            // The start is cut to midnight, while the end is passed through
            // AppConstants.GetEndDay, so the query bounds come from those two values.
            DateTime startDate = ASPxDateEdit1.Date.Date;
            DateTime endDate = AppConstants.GetEndDay(ASPxDateEdit2.Date);

            //Trabalhos Extraordinarios
            bool hasExtraHours = false;
            try
            {
                #region EXTRA HOURS
                // Option "0" (all) sets hasExtraHours, which makes both the extra-hours and the
                // absence blocks run for the employee.
                if (Convert.ToString(ASPxRadioButtonList1.Value).CompareTo("0") == 0)
                    hasExtraHours = true;

                if (Convert.ToString(ASPxRadioButtonList1.Value).CompareTo("1") == 0 || hasExtraHours == true) // Trabalho Extraordinario
                {
                    // Only this employee's extra hours within the range are fetched, ordered by
                    // date, so rows appear chronologically.
                    List<ExtraHourDto> extHours = CrudService.GetByFilters<ExtraHourDto>(
                        CrudFilter.In("IdEmployees", idsEmployee),
                        CrudFilter.Between("Date", startDate, endDate)
                    )
                    .OrderBy(x => x.Date)
                    .ToList();
                    if (extHours != null && extHours.Count > 0)
                    {
                        // The per-employee minimum is subtracted from each record; with a minimum
                        // of 0 the quantity is used unchanged.
                        int minExtraHoursToExport = Core.GetMinExtraHoursToExport(emp);

                        foreach (ExtraHourDto eh in extHours)
                        {
                            string quantity = eh.Quantity.ToString();
                            if (minExtraHoursToExport > 0)
                            {
                                #region Subtrai minExtraHoursToExport  

                                try
                                {
                                    // Worked example: minimum 2 and quantity 3.5 give left 1.5,
                                    // formatted "1.50"; a quantity of 1.5 is skipped here, and a
                                    // quantity of exactly 2 leaves 0 and is skipped below.
                                    if (minExtraHoursToExport > eh.Quantity)
                                    {
                                        continue;
                                    }
                                    decimal left = eh.Quantity - minExtraHoursToExport;
                                    if (left > 0)
                                    {
                                        quantity = String.Format("{0:0.00}", left);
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
                                #endregion
                            }

                            #region add _finalresult6

                            // The RH employee number is preferred, and the internal number is used
                            // only when the trimmed RH number is empty.
                            string configFileNumber = emp.RhEmployeeNumber.Trim();
                            if (configFileNumber == string.Empty)
                            {
                                configFileNumber = emp.Number.ToString();
                            }

                            double quantityToExport = 0;
                            try
                            {
                                // The value is rounded to one decimal; if the conversion throws,
                                // quantityToExport stays 0 and the record is not added.
                                quantityToExport = Math.Round(Conversions.GetDouble(quantity), 1);
                            }
                            catch (Exception ex)
                            {
                                AppLog.Log.Error("", ex);
                            }

                            if (quantityToExport > 0)
                            {
                                // A blank row is appended and then filled through the last index,
                                // which is the row just added.
                                _finalresult6.Rows.Add();
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Numero"] = configFileNumber;
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Funcionario"] = emp.Name;
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Data"] = eh.Date;
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Codigo"] = Core.GetCodeFromTypeExtraHours(eh.IdTypeExtraHours);
                                // The "0.0" format uses the current culture's decimal separator,
                                // which BuildConfFile removes, so "1.5" or "1,5" both end as "15".
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Duracao"] = quantityToExport.ToString("0.0");
                            }

                            #endregion
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours TSR Soft", ex);
            }



            //Faltas
            try
            {
                #region ABSENCE
                // Absences run for option "2" or when option "0" set hasExtraHours; option "1"
                // skips this block.
                if (Convert.ToString(ASPxRadioButtonList1.Value).CompareTo("2") == 0 || hasExtraHours == true) // Used Absence
                {
                    List<AbsenceWithReasonDto> absences = TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(idsEmployee, startDate, endDate, null, 0);
                    if (absences != null)
                    {
                        foreach (AbsenceWithReasonDto absence in absences)
                        {
                            // The duration is built from the absence's hours and minutes, and
                            // zero-length absences are not exported.
                            TimeSpan totalHoursAbsence = new TimeSpan(absence.Hours, absence.Minutes, 0);

                            if (totalHoursAbsence.TotalMinutes > 0)
                            {
                                #region add _finalresult6

                                string configFileNumber = emp.RhEmployeeNumber.Trim();
                                if (configFileNumber == string.Empty)
                                {
                                    configFileNumber = emp.Number.ToString();
                                }



                                _finalresult6.Rows.Add();
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Numero"] = configFileNumber;
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Funcionario"] = emp.Name;
                                // Only the absence's start date is exported, so a multi-day
                                // absence gives one row on its first day.
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Data"] = absence.StartDate;
                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Codigo"] = absence.ReasonCode;


                                #endregion
                                string total = "";

                                // Durations are rounded to half hours: 2h15 gives "2,5", 2h45
                                // gives "3,0" (rounded up), 2h30 gives "2,5" and 4h00 gives "4,0".
                                if (totalHoursAbsence.Minutes != 0)
                                {
                                    if (totalHoursAbsence.Minutes > 30)
                                    {
                                        total = ((int)totalHoursAbsence.TotalHours + 1).ToString() + ",0";
                                    }
                                    else
                                    {
                                        total = ((int)totalHoursAbsence.TotalHours).ToString() + ",5";
                                    }
                                }
                                else
                                {
                                    total = ((int)totalHoursAbsence.TotalHours).ToString() + ",0";
                                }


                                _finalresult6.Rows[_finalresult6.Rows.Count - 1]["Duracao"] = total;
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // A failure anywhere in the absence block is only logged, and any rows already
                // added for this employee remain in the table.
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Eticadata Soft", ex);
            }

        }
        #endregion
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            // The file is built only from rows produced by a previous Consult in this page's
            // table.
            if (_finalresult6.Rows.Count == 0)
            {
                ShowAlertBox(Resources.Localization.Resx.TheTableHasNoData, "Error");
                return;
            }

            BuildConfFile();
        }

        private void BuildConfFile()
        {
            try
            {

                // The export is audited before the file is written, so the audit entry is kept
                // even if writing then fails.
                var auditMessagePt = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "PT"), "TSR");
                var auditMessageEn = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "EN"), "TSR");
                var auditMessageFr = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "FR"), "TSR");
                var auditMessageEs = string.Format(Shared.Rm_GetString("ExportFilesIntegration", "ES"), "TSR");

                TimeTrackLogic.Logic.Core.addSystemAudit(idSystemAuditTypeAction, auditMessagePt, auditMessageEn, auditMessageFr, auditMessageEs, TimeTrackLogic.Logic.EmployeeDetails.User.IdUsers.ToString(), "Portal");

                // The timestamp has minute resolution and a unique suffix. Type "1" or "2" adds a localized prefix,
                // and "0" (all) keeps the bare TSR_ name.
                string outputFilename = "TSR_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm") + "_" + Guid.NewGuid().ToString("N") + ".txt";
                // A value of 0 matches no case and leaves the bare TSR_ name.
                switch (Convert.ToInt32(ASPxRadioButtonList1.Value))
                {
                    case 1:
                        outputFilename = Resources.Localization.Resx.ExtraHrs.Replace(" ", "") + outputFilename;
                        break;
                    case 2:
                        outputFilename = Resources.Localization.Resx.Absences + outputFilename;
                        break;
                }


                // The file goes under DownloadsPath, and the folder for that path is ensured
                // before the file is created.
                string outputFilePath = Path.Combine(TimeTrackLogic.DownloadsPath, outputFilename);
                FileHelper.EnsureDirectoryExists(outputFilePath);
                StreamWriter sw = File.CreateText(outputFilePath);
                try
                {
                    string line;
                    // Duracao is read from the grid's data source, which Page_Load set to
                    // _finalresult6 on this postback, so index i refers to the same row as in
                    // _finalresult6.
                    DataTable dtData = (System.Data.DataTable)ASPxGridView1.DataSource;

                    for (int i = 0; i < _finalresult6.Rows.Count; i++)
                    {
                        #region Primeiro Ficheiro

                        // Each line is the date as yyyyMMdd, the employee number, the code, the
                        // letter H and the duration, with no separators.
                        line = Convert.ToDateTime(_finalresult6.Rows[i]["Data"]).ToString("yyyyMMdd");

                        string num = _finalresult6.Rows[i]["Numero"].ToString();
                        // Numbers are left-padded with zeros to five characters, so "42" becomes
                        // "00042"; longer numbers are kept whole, which widens the line.
                        while (num.Length < 5)
                        {
                            num = "0" + num;
                        }
                        line += num;

                        string code = _finalresult6.Rows[i]["Codigo"].ToString();
                        // Codes are padded to three characters, so "7" becomes "007".
                        while (code.Length < 3)
                        {
                            code = "0" + code;
                        }
                        line += code;
                        line += "H";


                        // Both decimal separators are stripped and the digits padded to nine, so
                        // "2,5" becomes "25" and then "000000025", which reads as tenths of an
                        // hour.
                        string total = dtData.Rows[i]["Duracao"].ToString().Replace(",", "").Replace(".", "");
                        while (total.Length < 9)
                        {
                            total = "0" + total;
                        }

                        line += total;

                        sw.WriteLine(line);
                        line = string.Empty;
                        #endregion
                    }

                    // A startup script opens the download URL in a new browser window once the
                    // page response reaches the client.
                    FileInfo fileToDownload = new FileInfo(outputFilePath);
                    if (fileToDownload.Exists)
                    {
                        string url = TimeTrackLogic.DownloadsUrl + fileToDownload.Name;
                        ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + url + "','_blank');", true);
                    }
                    ShowAlertBox(Resx.FileCreatedSuccess, "Success");

                    dtData?.Dispose();

                }
                catch (Exception ex)
                {
                    AppLog.Log.Error($"BuildConfFile", ex);
                    ShowAlertBox(Resx.ErrorCreatingFile, "Error");
                }
                // The writer is closed after the inner try, whether the loop finished or its error
                // was caught and reported.
                if (sw != null)
                {
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors from auditing, naming or creating the file land here and show the same
                // error message as write failures.
                AppLog.Log.Error($"BuildConfFile", ex);
                ShowAlertBox(Resx.ErrorCreatingFile, "Error");
            }
        }

    }
}
