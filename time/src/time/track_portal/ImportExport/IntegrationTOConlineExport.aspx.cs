/*
 * Lets a user upload a workbook, sync reason codes from its "items" sheet into the reason tables,
 * gather extra hours, absences and vacations for the selected employees over a date range into the
 * shared dtTOConline table shown in the grid, and write the matching rows into a copy of the
 * uploaded workbook offered for download. The upload handler sets fullPathTocExport and
 * filenameTocExport, and both the import and export handlers refuse to run until they are set.
 * Consult clears and refills dtTOConline, and export reads it. The table's eight string columns
 * are created on the first request only.
 */
using DevExpress.Web;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using track.application.Helpers;
using track.application.Models;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.export;
using track.infrastructure.logging;
using track.infrastructure.reporting;
using track.resources.Resources;
using track.resources.Resources.Localization;
using Parameters = track.application.Logic.Parameters;

namespace time.track_portal.ImportExport
{
    public partial class IntegrationTOConlineExport : BasePageExtended
    {
        /// <summary>
        /// On every request it checks access and sets the page texts. On the first request it
        /// resets the upload paths and builds an empty table. On later requests it rebinds the grid
        /// to the existing table.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A null TimeTrackLogic makes IsCloud() yield null, and null != true, so the licence
            // branch is taken. Its ?? false then passes false. A cloud install passes true
            // whatever the licence says.
            if (!ValidateUserAccess(null, TimeTrackLogic?.IsCloud() != true ? (TimeTrackLogic?.fLicence?.ModuleExportation ?? false) : true)) return;

            loadLanguageResources();

            // Only the first request resets fullPathTocExport and filenameTocExport, so an upload
            // made on an earlier request stays usable by later button clicks.
            if (!IsCallback && !IsPostBack)
            {
                AddViewPageAudit("TOConline", "");
                UpdateTempPath();
                fullPathTocExport = "";
                filenameTocExport = "";

                dtTOConline = new DataTable();
                dtTOConline.Columns.Add("number", typeof(string));
                dtTOConline.Columns.Add("code", typeof(string));
                dtTOConline.Columns.Add("value", typeof(string));
                dtTOConline.Columns.Add("unit", typeof(string));
                dtTOConline.Columns.Add("year", typeof(string));
                dtTOConline.Columns.Add("month", typeof(string));
                dtTOConline.Columns.Add("yearRef", typeof(string));
                dtTOConline.Columns.Add("monthRef", typeof(string));
            }
            else
            {
                // Rebinding here keeps the grid filled on callbacks and postbacks. A null table
                // leaves the grid untouched.
                if (dtTOConline != null)
                {
                    ASPxGridView1.KeyFieldName = "id";
                    ASPxGridView1.Visible = true;
                    ASPxGridView1.DataSource = dtTOConline;
                    ASPxGridView1.DataBind();
                }
            }
        }

        /// <summary>
        /// Sets the breadcrumb, the active menu items and the header label. It runs on every
        /// request, before the first-request branch.
        /// </summary>
        private void loadLanguageResources()
        {
            UpdateBreadcrumbText(Resx.ImportExport, "TOConline");
            SetActiveMenuItems("ParentImportExport", "TOConlineExport");
            PageHeaderLabel.Text = "TOConline";
            
        }

       
        /// <summary>
        /// Reads the uploaded workbook's "items" sheet, where column 1 holds "code - name" and
        /// column 2 a unit. For each row it creates a reason for an unknown code, or updates the
        /// name and days flag of a known one. The in-memory reason lists are kept in step with the
        /// store.
        /// </summary>
        protected void ButtonImport_Click(object sender, EventArgs e)
        {
            // The upload handler must have run first. Otherwise there is no file to read.
            if (string.IsNullOrEmpty(fullPathTocExport))
            {
                ShowAlertBox(Resx.PleaseSelectTheDestinationFile, "Error");
                return;
            }

            try
            {
                var fi = new FileInfo(fullPathTocExport);
                using (var excel = new ExcelPackage(fi))
                {
                    foreach (var worksheet in excel.Workbook.Worksheets)
                    {
                        if (worksheet.Name == "items")
                        {
                            // Rows are read from row 1 down to the first empty cell in column 1.
                            // If column 2 of a row is empty, ToString throws, and the outer catch
                            // logs it and shows the error alert. Rows handled before that point
                            // stay saved.
                            for (var i = 1; worksheet.Cells[i, 1].Value != null; i++)
                            {
                                var unit = (worksheet.Cells[i, 2].Value).ToString();
                                // Rows with any unit other than "h" or "d" are ignored. "d" later
                                // marks the reason as exported in days.
                                if (unit == "h" || unit == "d")
                                {
                                    // Splits on every '-', and only parts 0 and 1 are used. "H50 -
                                    // Overtime" gives code "H50" and name "Overtime". "H50 - Extra
                                    // - night" gives name "Extra". A cell with no '-' is skipped.
                                    var fullValue = (worksheet.Cells[i, 1].Value).ToString().Split('-');
                                    if (fullValue.Length > 1)
                                    {
                                        var reasonName = fullValue[1].Trim();
                                        var code = fullValue[0].Trim();
                                        var exportedInDays = unit == "d";

                                        // Lookup is by code only, in the cached reason list, not
                                        // in the store.
                                        var reason = TimeTrackLogic.Logic.AuxiliarTables.Reasons.FirstOrDefault(x => x.Code == code);
                                        if (reason == null)
                                        {
                                            //criar reason
                                            reason = new ReasonDto()
                                            {
                                                Name = reasonName,
                                                Code = code,
                                                ExportedInDays = exportedInDays
                                            };
                                            // After saving, the new reason is added to both cached
                                            // lists, so a repeated code further down the sheet
                                            // finds it and updates it instead of adding it twice.
                                            TimeTrackLogic.Logic.CrudService.Add(reason);
                                            TimeTrackLogic.Logic.AuxiliarTables.Reasons.Add(reason);
                                            TimeTrackLogic.Logic.EmployeeDetails.ReasonList.Add(reason);
                                        }
                                        else
                                        {
                                            // The store is written only when the name or the days
                                            // flag actually differs.
                                            if (reason.Name != reasonName || reason.ExportedInDays != exportedInDays)
                                            {
                                                reason.Name = reasonName;
                                                reason.ExportedInDays = exportedInDays;
                                                TimeTrackLogic.Logic.CrudService.Update(reason);
                                                // EmployeeDetails.ReasonList holds its own object
                                                // for the reason, found by IdReasons, so its fields
                                                // are copied by hand as well.
                                                var findreasonClone = TimeTrackLogic.Logic.EmployeeDetails.ReasonList.FirstOrDefault(r => r.IdReasons == reason.IdReasons);
                                                if (findreasonClone != null)
                                                {
                                                    findreasonClone.Name = reasonName;
                                                    findreasonClone.ExportedInDays = exportedInDays;
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Shown once all sheets are processed, even if no row qualified.
                ShowAlertBox(Resx.ProcessImportCompleted, "Success");

            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
                ShowAlertBox(Resx.ErrorProcessingInformation, "Error");
            }
        }

        /// <summary>
        /// Validates the date range and the employee selection, then rebuilds dtTOConline from
        /// scratch and binds the grid.
        /// </summary>
        protected void ASPxButtonConsult_Click(object sender, EventArgs e)
        {
            if (ASPxDateEdit2.Date < ASPxDateEdit1.Date)
            {
                ShowAlertBox(Resx.TheStartDateMayNotExceedTheEndDate, "Error");
                return;
            }

            if (SelectionTree.TreeDeps.GetSelectedNodes().Count == 0)
            {    
                ShowAlertBox(Resx.YouMustSelectAtLeastOneEmployee, "Warning");
                return;
            }
            // Clearing first keeps repeated consults from piling rows onto earlier results.
            dtTOConline.Rows.Clear();
            loadData();
            if (dtTOConline.Rows.Count == 0)
            {
                ShowAlertBox(Resx.NoDataToDisplayCheckIfHaveCodesParameterized, "Info");
            }
            ASPxGridView1.DataSource = dtTOConline;
            ASPxGridView1.DataBind();
        }

        /// <summary>
        /// Each selected node adds its employee's rows, so rows appear grouped by employee in
        /// selection order.
        /// </summary>
        private void loadData()
        {
            // obter os empregados, que estão selecionados na treelist
            var nodes = SelectionTree.GetSelectedNodesReport();
            foreach (var val in nodes)
            {
                LoadEmployeeData(val.IdEmployees.ToString());
            }
        }

        /// <summary>
        /// Appends one employee's rows in three sections: extra hours, absences and vacations. Each
        /// section has its own try, so a failure is logged and the next section still runs. The
        /// radio list chooses the section: "1", "2" or "3" runs one section, and "0" runs all three
        /// through err.
        /// </summary>
        private void LoadEmployeeData(string idEmployee)
        {
            // This parse is outside every try block, so an id that is not a valid Guid escapes
            // this method.
            var employeeId = Guid.Parse(idEmployee);

            //GET EMPLOYEE INFO 
            var employee = AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employeeId);
            // An employee missing from the cached table contributes no rows.
            if (employee == null)
                return;

            // from is cut to midnight of the start date. to is derived from the end date by
            // GetEndDay.
            var from = ASPxDateEdit1.Date; from = from.Date;
            var to = ASPxDateEdit2.Date.GetEndDay();
            var employeesList = new List<Guid>() { employeeId };

            var err = false;

            // extra hours:
            try
            {
                // err here only means "all sections". Option "0" sets it, and each later section
                // tests it alongside its own option value.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("0") == 0)
                {
                    err = true;
                }

                if (ASPxRadioButtonList1.Value.ToString().CompareTo("1") == 0 || err == true)
                {
                    // The work resumes serve only to test whether one exists on an extra hour's
                    // process date.
                    var workResumeList = TimeTrackLogic.Logic.WorkResumeRepository.GetWorkResumeAggregate(employeesList, from, to, false, false, true, true, false, false);

                    // Extra hours of this employee dated between from and to, in ascending date
                    // order.
                    var extraHoursList = CrudService.GetByFilters<ExtraHourDto>(new[] { CrudFilter.In(nameof(ExtraHourDto.IdEmployees), employeesList),
                                                        CrudFilter.Between(nameof(ExtraHourDto.Date), from, to) },
                                                        new[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) });

                    if (extraHoursList != null && extraHoursList.Count > 0)
                    {
                        // obter valor mínimo horas extras a exportar
                        var minExtraHours = Core.GetMinExtraHoursToExport(employee);

                        foreach (var extraHour in extraHoursList)
                        {
                            // Without a minimum, the raw Quantity string is exported unformatted.
                            // Only the minimum branch reformats to two decimals.
                            var quantity = extraHour.Quantity.ToString();
                            // An employee number that is empty after trimming falls back to the
                            // internal Number.
                            var number = employee.RhEmployeeNumber.Trim();
                            if (number == string.Empty)
                                number = employee.Number.ToString();

                            var date = extraHour.Date;

                            // An extra hour is exported when its type is one to ignore on
                            // approval, or when a work resume exists on the date of its
                            // DateOfProccess.
                            if (DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours) ||
                                 workResumeList.FirstOrDefault(wr => wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date) != null)
                            {
                                // The minimum is deducted from each entry. With a minimum of 1,
                                // Quantity 3.5 exports "2.50" (formatted in the current culture).
                                // Quantity 0.5 is skipped by the first check, and Quantity 1 gives
                                // 0 and is skipped by the second.
                                if (minExtraHours > 0)
                                {
                                    // calcular horas extra para exportar - pegar nas para exportar e  retirar valor minimo horas extras
                                    try
                                    {
                                        if (minExtraHours > extraHour.Quantity)
                                            continue;

                                        var value = extraHour.Quantity - minExtraHours;
                                        if (value > 0)
                                        {
                                            quantity = string.Format("{0:0.00}", value);
                                        }
                                        else
                                            continue;
                                    }
                                    catch (Exception ex)
                                    {
                                        AppLog.Log.Error("", ex);
                                    }
                                }

                                // Each row takes the last index after Rows.Add, so the column
                                // writes must follow the Add directly.
                                dtTOConline.Rows.Add();
                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["number"] = number;

                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["code"] = Core.GetCodeFromTypeExtraHours(extraHour.IdTypeExtraHours);
                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["value"] = quantity;
                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["unit"] = "h";
                                // year and month are the date of processing, while yearRef and
                                // monthRef are the extra hour's own date.
                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["year"] = DateTime.Now.Year;
                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["month"] = DateTime.Now.Month;
                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["yearRef"] = date.Year;
                                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["monthRef"] = date.Month;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodExtraHours Primavera Soft", ex);
            }

            // absences:
            try
            {
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("2") == 0 || err == true)
                {
                    // Schedules span one day either side of the range, and each absence is matched
                    // to the schedule of its start date.
                    var employeeSchedules = Core.GetSchedulesDictionary(Guid.Parse(idEmployee), ASPxDateEdit1.Date.Date.AddDays(-1), ASPxDateEdit2.Date.AddDays(1).GetEndDay());

                    var idEmployees = new List<Guid> { Guid.Parse(idEmployee) };

                    var absencesWithReasons =
                        TimeTrackLogic.Logic.AbsenceRepository.GetAbsencesWithReasonListDto(idEmployees, from, to, null, 0, 1, true);

                    if (absencesWithReasons != null)
                        foreach (var row in absencesWithReasons)
                        {
                            // Same number rule as for extra hours: the trimmed RhEmployeeNumber,
                            // or Number when it is empty.
                            var emplNumber = employee.RhEmployeeNumber.Trim();
                            if (emplNumber == string.Empty)
                                emplNumber = employee.Number.ToString();

                            var date = row.StartDate;
                            dtTOConline.Rows.Add();

                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["number"] = emplNumber;

                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["code"] = row.ReasonCode;


                            // Hours and minutes become decimal hours: 3 h 30 m is 3.5, and 1 h 20
                            // m rounds to 1.33.
                            TimeSpan time = new TimeSpan(row.Hours, row.Minutes, 0);
                            var hours = time.TotalHours;
                            hours = Math.Round(hours, 2);


                            var unit = "h";

                            // Day-based reasons export a count of days. The count is 1 when there
                            // is no schedule that day or when the absence equals the day's minimum
                            // work hours. Otherwise it is the share of those hours: 4 h against 8
                            // h gives 0.5.
                            if (row.Reason.ExportedInDays)
                            {
                                unit = "d";
                                hours = 1.0;

                                if (employeeSchedules.ContainsKey(row.StartDate.Date) && employeeSchedules[row.StartDate.Date].EmployeeHasSchedule)
                                {
                                    var originalTimeToDiscount = employeeSchedules[row.StartDate.Date].MinWorkHours;

                                    if (originalTimeToDiscount.Hour == time.Hours && originalTimeToDiscount.Minute == time.Minutes)
                                        hours = 1.0;
                                    else
                                    {
                                        var scheduleHours = new TimeSpan(originalTimeToDiscount.Hour, originalTimeToDiscount.Minute, 0);
                                        hours = time.TotalHours / scheduleHours.TotalHours;
                                        hours = Math.Round(hours, 2);
                                    }
                                }

                            }

                            // The decimal separator becomes a comma in the table. The export later
                            // turns commas back into points.
                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["value"] = hours.ToString().Replace('.', ',');

                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["unit"] = unit;


                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["year"] = DateTime.Now.Year;
                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["month"] = DateTime.Now.Month;
                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["yearRef"] = date.Year;
                            dtTOConline.Rows[dtTOConline.Rows.Count - 1]["monthRef"] = date.Month;
                        }
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }

            // vacations - absences:
            try
            {
                // Vacation rows come from a table query. The end bound is the day after the end
                // date minus one second, so the whole end day is included.
                if (ASPxRadioButtonList1.Value.ToString().CompareTo("3") == 0 || err == true)
                {
                    var resF = TimeTrackLogic.DbMethods.getEmployeeVacationsByPeriodToPrimavera(idEmployee, ASPxDateEdit1.Date.Date,
                                                                                                ASPxDateEdit2.Date.Date.AddDays(1).AddSeconds(-1));

                    if (resF != null && resF.Rows.Count > 0)
                    {
                        for (var i = 0; i < resF.Rows.Count; i++)
                        {
                            var numberV = resF.Rows[i]["number"].ToString();
                            // rhEmployeeNumber overrides number unless it is empty or "0".
                            if (resF.Rows[i]["rhEmployeeNumber"].ToString() != "" && resF.Rows[i]["rhEmployeeNumber"].ToString() != "0")
                                numberV = resF.Rows[i]["rhEmployeeNumber"].ToString();
                            var startVacationsDate = Convert.ToDateTime(resF.Rows[i]["startDate"]);
                            var endVacationsDate = Convert.ToDateTime(resF.Rows[i]["endDate"]);

                            var numberDays = Convert.ToInt32(resF.Rows[i]["numberDays"]);

                            // There are three overlaps. Vacation starting inside the range is used
                            // as is. Vacation ending inside it, or spanning the whole range, has
                            // its start moved to the range start. For a range of 10–20 and a
                            // vacation of 5–12, days 10, 11 and 12 are exported. A vacation wholly
                            // outside the range adds nothing.
                            if (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                            {
                                calcVacationsDaysToExport(numberV, idEmployee, startVacationsDate, endVacationsDate, resF, i);
                            }
                            else if (endVacationsDate.Date >= ASPxDateEdit1.Date.Date && endVacationsDate.Date <= ASPxDateEdit2.Date.Date)
                            {
                                // Moving the start by whole days keeps its time of day.
                                // calcVacationsDaysToExport reads that time for same-day
                                // vacations.
                                while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                {
                                    startVacationsDate = startVacationsDate.AddDays(1);
                                }

                                calcVacationsDaysToExport(numberV, idEmployee, startVacationsDate, endVacationsDate, resF, i);
                            }
                            else if (ASPxDateEdit1.Date.Date > startVacationsDate.Date && ASPxDateEdit1.Date.Date < endVacationsDate.Date &&
                                ASPxDateEdit2.Date.Date < endVacationsDate.Date && ASPxDateEdit2.Date.Date > startVacationsDate.Date)
                            {
                                while (ASPxDateEdit1.Date.Date > startVacationsDate.Date)
                                {
                                    startVacationsDate = startVacationsDate.AddDays(1);
                                }

                                calcVacationsDaysToExport(numberV, idEmployee, startVacationsDate, endVacationsDate, resF, i);
                            }
                        }
                    }

                    resF = null;
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("Adding GetEmployeeDatePeriodAbsences Primavera Soft", ex);
            }
        }



        /// <summary>
        /// Adds one vacation row per day from startVacationsDate through whichever comes first,
        /// endVacationsDate or the range end. Unless ParametersDto.VacationsWithoutSchedule is set,
        /// days with no employee schedule are skipped. The value is either hours or days, depending
        /// on the days checkbox.
        /// </summary>
        private void calcVacationsDaysToExport(string emplNumber, string idEmployee, DateTime startVacationsDate, DateTime endVacationsDate, DataTable resF, int i)
        {
            var schedules = ParametersDto.VacationsWithoutSchedule == false
                                ? Core.GetSchedulesDictionary(Guid.Parse(idEmployee), startVacationsDate.Date.AddDays(-1), endVacationsDate.AddDays(1).GetEndDay())
                                : new Dictionary<DateTime, ScheduleDto>();

            // Only the time part of this value is used: 8:00, which is 8 hours per vacation day by
            // default.
            var defaultTime = new DateTime(2001, 01, 01, 8, 0, 0);

            while (startVacationsDate.Date >= ASPxDateEdit1.Date.Date && startVacationsDate.Date <= ASPxDateEdit2.Date.Date && startVacationsDate.Date <= endVacationsDate.Date)
            {
                // Without the "without schedule" parameter, a day missing from the dictionary, or
                // flagged as having no schedule, produces no row.
                if (!ParametersDto.VacationsWithoutSchedule && (!schedules.ContainsKey(startVacationsDate.Date) || !schedules[startVacationsDate.Date].EmployeeHasSchedule))
                {
                    startVacationsDate = startVacationsDate.AddDays(1);
                    continue;
                }

                dtTOConline.Rows.Add();
                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["number"] = emplNumber;

                // The code comes from the parameters reached through TimeTrackLogic, while the
                // schedule switch above reads ParametersDto.
                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["code"] = TimeTrackLogic.Logic.Parameters.ParametersDto.VacationsCode;


                var time = new TimeSpan(defaultTime.Hour, defaultTime.Minute, defaultTime.Second);
                var hours = time.TotalHours;

                // A vacation within one day that starts after the midnight hour exports its own
                // span: 14:00–18:00 gives 4. A start at 00:30 has Hour 0, so the default 8 is
                // kept.
                if (startVacationsDate.Date == endVacationsDate.Date && startVacationsDate.Hour > 0)
                {
                    var justVacationsTime = new TimeSpan(startVacationsDate.Hour, startVacationsDate.Minute, startVacationsDate.Second);

                    time = new TimeSpan(endVacationsDate.Hour, endVacationsDate.Minute, endVacationsDate.Second) - justVacationsTime;
                    hours = (time).TotalHours;
                }

                hours = Math.Round(hours, 2);

                // A zero span, such as equal start and end times, falls back to 8 hours.
                if (hours == 0.0)
                    hours = 8.0;

                if (ASPxCheckBoxVacationsOnDays.Checked)
                {
                    // numberDays is normalized to a comma before the compare, so both 0.5 and 0,5
                    // export as a half day. Every other count exports as 1 per day.
                    if (resF.Rows[i]["numberDays"].ToString().Replace('.', ',') == "0,5")
                    {
                        dtTOConline.Rows[dtTOConline.Rows.Count - 1]["value"] = "0,5";
                    }
                    else
                    {
                        dtTOConline.Rows[dtTOConline.Rows.Count - 1]["value"] = "1";
                    }
                    dtTOConline.Rows[dtTOConline.Rows.Count - 1]["unit"] = "d";
                }
                else
                {
                    dtTOConline.Rows[dtTOConline.Rows.Count - 1]["value"] = hours.ToString().Replace('.', ',');
                    dtTOConline.Rows[dtTOConline.Rows.Count - 1]["unit"] = "h";
                }

                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["year"] = DateTime.Now.Year;
                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["month"] = DateTime.Now.Month;
                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["yearRef"] = startVacationsDate.Year;
                dtTOConline.Rows[dtTOConline.Rows.Count - 1]["monthRef"] = startVacationsDate.Month;

                startVacationsDate = startVacationsDate.AddDays(1);
            }
        }


        /// <summary>
        /// Export needs the uploaded workbook as a template, and it writes whatever dtTOConline
        /// currently holds.
        /// </summary>
        protected void ASPxButtonExport_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(fullPathTocExport))
            {
                ShowAlertBox(Resx.PleaseSelectTheDestinationFile, "Error");
                return;
            }

            // Ler todos os dados da GridView e escrever no ficheiro indicado
            BuildExcelFile();
        }

        /// <summary>
        /// Copies the uploaded workbook into a new random folder under the downloads path and reads
        /// four lookup sheets. Each row of dtTOConline that finds all six labels is appended to the
        /// first worksheet. The copy is then saved and opened in a new browser window.
        /// </summary>
        private void BuildExcelFile()
        {
            try
            {
                var uniqueFolder = StringHelper.RandomString(8);
                // Copy file to response directory
                var localDownloadsPath = Path.Combine(TimeTrackLogic.DownloadsPath, uniqueFolder, filenameTocExport);

                FileHelper.EnsureDirectoryExists(localDownloadsPath);

                // Only the copy is edited. The file at fullPathTocExport stays as uploaded, so a
                // later export starts from the same template.
                File.Copy(fullPathTocExport, localDownloadsPath);

                // efetuar Export
                var fi = new FileInfo(localDownloadsPath);


                using (var excel = new ExcelPackage(fi))
                {
                    var workbook = excel.Workbook;

                    var ItemsColNames = new List<string>();
                    var TypesColNames = new List<string>();
                    var YearNames = new List<string>();
                    var MonthNames = new List<string>();

                    // The lists are filled crosswise to their names. TypesColNames takes the
                    // "items" sheet and ItemsColNames the "employees" sheet. Each list gets column
                    // 1 from row 1 down to the first empty cell.
                    foreach (var worksheet in workbook.Worksheets)
                    {
                        if (worksheet.Name == "items")
                        {
                            for (var i = 1; worksheet.Cells[i, 1].Value != null; i++)
                            {
                                TypesColNames.Add(worksheet.Cells[i, 1].Value.ToString());
                            }

                        }
                        else if (worksheet.Name == "employees")
                        {
                            for (var i = 1; worksheet.Cells[i, 1].Value != null; i++)
                            {
                                ItemsColNames.Add(worksheet.Cells[i, 1].Value.ToString());
                            }
                        }
                        else if (worksheet.Name == "years")
                        {
                            for (var i = 1; worksheet.Cells[i, 1].Value != null; i++)
                            {
                                YearNames.Add(worksheet.Cells[i, 1].Value.ToString());
                            }

                        }
                        else if (worksheet.Name == "months")
                        {
                            for (var i = 1; worksheet.Cells[i, 1].Value != null; i++)
                            {
                                MonthNames.Add(worksheet.Cells[i, 1].Value.ToString());
                            }

                        }
                    }

                    // The first worksheet is the target. A workbook with no sheets makes the next
                    // access throw, which the catch logs.
                    var firstSheetImport = workbook.Worksheets.FirstOrDefault();

                    // Writing starts at row 5, moved below any filled rows, so existing entries in
                    // column 1 are kept.
                    var currLinE = 5;
                    // colocar o indice na ultima linha
                    while (firstSheetImport.Cells[currLinE, 1].Value != null)
                    {
                        currLinE++;
                    }

                    for (var i = 0; i < dtTOConline.Rows.Count; i++)
                    {
                        // TypeName e EmployeeName
                        var typeName = ItemsColNames.Find(x => x.StartsWith($"{dtTOConline.Rows[i]["number"]} -"));
                        var nameEmployee = TypesColNames.Find(x => x.StartsWith($"{dtTOConline.Rows[i]["code"]} -"));

                        // Year labels match on their prefix only. When GetMonthFromInt returns
                        // null, the empty prefix matches the first month label.
                        var yearCol = YearNames.Find(x => x.StartsWith($"{dtTOConline.Rows[i]["year"]}"));
                        var yearRefCol = YearNames.Find(x => x.StartsWith($"{dtTOConline.Rows[i]["yearRef"]}"));
                        var monthCol =
                            MonthNames.Find(x => x.ToLower().StartsWith(
                                BusinessCalendarHelper
                                    .GetMonthFromInt(Convert.ToInt32(dtTOConline.Rows[i]["month"]))?.ToLower() ?? ""));
                        var monthRefCol =
                            MonthNames.Find(x => x.ToLower().StartsWith(
                                BusinessCalendarHelper
                                    .GetMonthFromInt(Convert.ToInt32(dtTOConline.Rows[i]["monthRef"]))?.ToLower() ?? ""));

                        // A row missing any of the six labels is dropped without notice.
                        if (typeName != null && nameEmployee != null &&
                            yearCol != null && yearRefCol != null && monthCol != null && monthRefCol != null)
                        {
                            firstSheetImport.Cells[currLinE, 1].Value = typeName;
                            firstSheetImport.Cells[currLinE, 2].Value = nameEmployee;
                            // Commas from the table become points again in the sheet.
                            firstSheetImport.Cells[currLinE, 3].Value = dtTOConline.Rows[i]["value"].ToString().Replace(",", ".");
                            firstSheetImport.Cells[currLinE, 4].Value = dtTOConline.Rows[i]["unit"].ToString();
                            firstSheetImport.Cells[currLinE, 5].Value = yearCol;
                            firstSheetImport.Cells[currLinE, 6].Value = monthCol;
                            firstSheetImport.Cells[currLinE, 7].Value = yearRefCol;
                            firstSheetImport.Cells[currLinE, 8].Value = monthRefCol;
                            currLinE++;
                        }
                    }


                    excel.Save();

                }

                // The download URL mirrors the folder layout under DownloadsPath, and a startup
                // script opens it in a new window.
                if (fi.Exists)
                {
                    var fullDownloadUrl = TimeTrackLogic.DownloadsUrl + uniqueFolder + "/" + fi.Name;
                    ScriptManager.RegisterStartupScript(this, GetType(), "OpenWindow", "window.open('" + fullDownloadUrl + "','_blank');", true);
                }

            }
            catch (Exception ex)
            {
                // Failures are only logged. No alert is shown and no window opens.
                AppLog.Log.Error("", ex);
            }
        }


        /// <summary>
        /// Saves the upload into tempPath under its own file name. It also sets the two fields that
        /// import and export check.
        /// </summary>
        protected void UploadControl_FileUploadComplete(object sender, FileUploadCompleteEventArgs e)
        {
            // Obter o nome do ficheiro
            filenameTocExport = Path.GetFileName(e.UploadedFile.FileName);
            fullPathTocExport = tempPath + "\\" + filenameTocExport;
            e.UploadedFile.SaveAs(fullPathTocExport);
        }

        /// <summary>
        /// Enables the import button and shows the uploaded file's name in the text box.
        /// </summary>
        protected void ASPxButtonHideConsult_Click(object sender, EventArgs e)
        {
            ButtonImport.Enabled = true;
            ASPxTextBoxFile.Text = filenameTocExport;
        }


    }
}
