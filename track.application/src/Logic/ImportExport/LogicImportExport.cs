/*
 * Builds export rows of absences, vacations and extra hours for employees over a date range into a
 * DataTable with one ten-column schema, then writes those rows out as a fixed-width text file or a
 * spreadsheet. GetData reads the employee, day summaries and records through the shared logic
 * context and adds one row per exported record; GetMergedDataTable calls it per employee and joins
 * the results. Both Generate methods read a table in the GetData schema by column name, so
 * renaming a column there breaks them. Absence rows carry type "F", extra-hour rows "R" and
 * vacation rows an empty type.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Interfaces;
using track.application.Models;
using track.domain.Entities;
using track.domain.Helpers;
using AppLog = track.infrastructure.logging.AppLog;

namespace track.application.Logic.ImportExport
{
    /// <summary>
    /// All data access goes through the injected context; the class keeps no other state, so
    /// separate calls do not affect each other.
    /// </summary>
    public class LogicImportExport
    {
        /// <summary>
        /// Supplies repositories, lookup tables, parameters and core rules; it is stored as passed,
        /// with no null check.
        /// </summary>
        private readonly ILogicContext _logic;

        public LogicImportExport(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Record kinds are added in a fixed order (absences, then vacations, then extra hours), so
        /// rows are grouped by kind and not sorted by date across the whole table. The start and
        /// end dates go unchanged to every query.
        /// </summary>
        public DataTable GetData(string idEmployee, DateTime startDate, DateTime endDate, bool absences, bool vacations, bool extraHours)
        {
            DataTable dtData = new DataTable();
            // Quantity is text with a decimal comma, while hours and minutes are integers;
            // allowanceDiscount is 0 for absences and vacations and 1 for extra hours.
            dtData.Columns.Add("rhEmployeeNumber", typeof(string));
            dtData.Columns.Add("name", typeof(string));
            dtData.Columns.Add("date", typeof(DateTime));
            dtData.Columns.Add("type", typeof(string));
            dtData.Columns.Add("code", typeof(string));
            dtData.Columns.Add("quantity", typeof(string));
            dtData.Columns.Add("hours", typeof(int));
            dtData.Columns.Add("minutes", typeof(int));
            dtData.Columns.Add("companyNumber", typeof(string));
            dtData.Columns.Add("allowanceDiscount", typeof(int));

            // Throws FormatException if idEmployee is not a Guid; an unknown employee returns an
            // empty table with the full column schema.
            Guid id = Guid.Parse(idEmployee);
            // The repository and filter calls take a list of ids, so the single id is wrapped in a
            // one-element list.
            var ids = new System.Collections.Generic.List<Guid> { id };

            EmployeeDto e = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == id);
            if (e == null)
                return dtData;

            // Day summaries are loaded once, whatever the flags, and are reused by both the
            // vacation lookup and the extra-hour approval check below.
            System.Collections.Generic.List<WorkResumeAggregateDto> wraList = _logic.WorkResumeRepository.GetWorkResumeAggregate(
                ids, startDate, endDate, false, false, false, false, false, false, false);

            if (absences)
            {
                System.Collections.Generic.List<AbsenceWithReasonDto> absencList =
                    _logic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, startDate, endDate, null, 0, 1, true);
                // A null list adds no rows and does not stop the other record kinds.
                if (absencList != null)
                {
                    foreach (AbsenceWithReasonDto ab in absencList)
                    {
                        // The absence hours and minutes become decimal hours, for example 2 h 30
                        // min gives 2.5, written as "2,5".
                        TimeSpan time = new TimeSpan(Convert.ToInt32(ab.Hours), Convert.ToInt32(ab.Minutes), 0);
                        // ToString uses the current culture, so the Replace below only changes a
                        // dot; under a culture that already writes a comma the text is unchanged.
                        double quantity = Math.Round(time.TotalHours, 2);
                        // Hours and minutes come from the normalised TimeSpan, so 0 hours with 90
                        // minutes is written as 1 h 30 min and quantity "1,5".
                        dtData.Rows.Add(
                            e.RhEmployeeNumber,
                            e.Name,
                            ab.StartDate,
                            "F",
                            ab.Reason.Code,
                            quantity.ToString().Replace('.', ','),
                            time.Hours,
                            time.Minutes,
                            e.CompanyNumber,
                            0);
                    }
                }
            }

            if (vacations)
            {
                System.Collections.Generic.List<VacationDto> vacList =
                    _logic.VacationRepository.GetVacationListDto(ids, startDate, endDate, 1);
                if (vacList != null)
                {
                    foreach (VacationDto vacation in vacList)
                    {
                        int vacationHoursValue = 0;
                        int vacationMinutesValue = 0;
                        // The row date is the vacation's StartDate, while the day-summary lookup
                        // below matches on DateOfProccess, so the two dates can differ.
                        DateTime dateAux = vacation.StartDate;
                        // Vacation hours come from the employee's minimum work hours on that day;
                        // if there is no summary for the day, they are 0.
                        WorkResumeAggregateDto wrDto = wraList.FirstOrDefault(wr =>
                            wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == vacation.DateOfProccess.Date);
                        if (wrDto != null)
                        {
                            TimeSpan vacationDayTimeSpan = wrDto.WorkResume.MinWorkHoursTimeSpan;
                            // Half days (NumberDays < 1) export half the daily time, for example
                            // 7:30 becomes 3:45.
                            if (vacation.NumberDays < 1)
                                vacationDayTimeSpan = TimeSpan.FromTicks(vacationDayTimeSpan.Ticks / 2);
                            // TimeSpan.Hours drops whole days, so only the hours within one day
                            // are written.
                            vacationHoursValue = vacationDayTimeSpan.Hours;
                            vacationMinutesValue = vacationDayTimeSpan.Minutes;
                        }

                        // Every vacation row has an empty type; full days have quantity "1" and
                        // half days their day fraction.
                        dtData.Rows.Add(
                            e.RhEmployeeNumber,
                            e.Name,
                            dateAux,
                            "",
                            _logic.Parameters.ParametersDto.VacationsCode,
                            vacation.NumberDays < 1 ? vacation.NumberDays.ToString().Replace('.', ',') : "1",
                            vacationHoursValue,
                            vacationMinutesValue,
                            e.CompanyNumber,
                            0);
                    }
                }
            }

            if (extraHours)
            {
                // Extra hours are filtered by employee id and by Date within the range, then
                // sorted by Date, so rows for this kind come out in date order.
                System.Collections.Generic.List<ExtraHourDto> exHourList = _logic.CrudService.GetByFilters<ExtraHourDto>(new[]
                {
                    CrudFilter.In("IdEmployees", ids),
                    CrudFilter.Between("Date", startDate, endDate)
                }).OrderBy(x => x.Date).ToList();

                if (exHourList != null && exHourList.Count > 0)
                {
                    // The minimum is taken once per employee, before the loop, and applies to
                    // every extra-hour record.
                    int minExHoursToExport = _logic.Core.GetMinExtraHoursToExport(e);
                    foreach (ExtraHourDto exHour in exHourList)
                    {
                        // When approval is required, only extra hours on days that are approved
                        // and show a positive time are exported.
                        if (_logic.Parameters.ParametersDto.ApprovalExtraHoursRequired)
                        {
                            // The approval check matches the day summary on DateOfProccess, the
                            // same date used as the row date.
                            WorkResumeAggregateDto wrDto = wraList.FirstOrDefault(wr =>
                                wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == exHour.DateOfProccess.Date);
                            if (wrDto == null || !wrDto.WorkResume.ExtraHoursAproved)
                                continue;
                            if (wrDto.WorkResume.ExtraHoursToDisplayTimeSpan.TotalMinutes <= 0)
                                continue;
                        }

                        // With no minimum (0 or less) this unadjusted text is parsed below;
                        // ToString follows the current culture.
                        string quantityString = exHour.Quantity.ToString();
                        if (minExHoursToExport > 0)
                        {
                            try
                            {
                                // The employee's minimum is deducted, for example 3.5 with a
                                // minimum of 2 exports "1.50"; quantities at or below the minimum
                                // are skipped.
                                if (minExHoursToExport > exHour.Quantity)
                                    continue;
                                decimal newTime = (exHour.Quantity - minExHoursToExport);
                                if (newTime > decimal.Zero)
                                    quantityString = string.Format("{0:0.00}", newTime);
                                else
                                    continue;
                            }
                            catch (Exception ex)
                            {
                                // On an error the record is not skipped; the unadjusted quantity
                                // text is kept and parsed below.
                                AppLog.Log.Error("", ex);
                            }
                        }

                        double quantity = 0;
                        try
                        {
                            // If parsing throws, quantity stays 0 and the check below drops the
                            // record.
                            quantity = Math.Round(Conversions.GetDouble(quantityString), 2);
                        }
                        catch (Exception ex)
                        {
                            AppLog.Log.Error("", ex);
                        }

                        // Only a positive quantity produces a row, so zero or negative extra hours
                        // are never exported.
                        if (quantity > 0)
                        {
                            // Decimal hours become hours and minutes, for example 1.5 gives 1 h 30
                            // min; TimeSpan.Hours drops whole days, so 24 hours or more would lose
                            // the days.
                            TimeSpan newTime = TimeSpan.FromHours(quantity);
                            int hours = newTime.Hours;
                            int minutes = newTime.Minutes;
                            // The code comes from the extra-hour type table and is empty when the
                            // type is not found.
                            dtData.Rows.Add(
                                e.RhEmployeeNumber,
                                e.Name,
                                exHour.DateOfProccess,
                                "R",
                                _logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == exHour.IdTypeExtraHours)?.Code ?? string.Empty,
                                quantity.ToString().Replace('.', ','),
                                hours,
                                minutes,
                                e.CompanyNumber,
                                1);
                        }
                    }
                }
            }

            return dtData;
        }

        /// <summary>Une todas as linhas de exportação para os funcionários indicados (mesmo esquema que <see cref="GetData"/>).</summary>
        public DataTable GetMergedDataTable(System.Collections.Generic.IEnumerable<Guid> employeeIds, DateTime startDate, DateTime endDate, bool absences, bool vacations, bool extraHours)
        {
            // Stays null until the first table is seen, so its schema can be cloned from that
            // table.
            DataTable merged = null;
            foreach (Guid idEmp in employeeIds)
            {
                // The Guid goes round through text because GetData takes a string id; an id with
                // no employee gives the schema but no rows.
                DataTable dt = GetData(idEmp.ToString(), startDate, endDate, absences, vacations, extraHours);
                if (dt == null || dt.Columns.Count == 0)
                    continue;
                // The schema is cloned from the first table, so every table returned by GetData
                // must share the same columns.
                if (merged == null)
                    merged = dt.Clone();
                foreach (DataRow row in dt.Rows)
                    merged.Rows.Add(row.ItemArray);
            }

            // If there are no employees, the result is an empty table with no columns.
            return merged ?? new DataTable();
        }

        /// <summary>
        /// File.CreateText creates or overwrites the file and writes UTF-8; one line is written per
        /// row in table order, with no header, so an empty table gives an empty file.
        /// </summary>
        public void GenerateFilePowerGest(string fileName, DataTable dtData)
        {
            StreamWriter file = File.CreateText(fileName);
            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                String strLine = "";
                String strEmp = dtData.Rows[i]["rhEmployeeNumber"].ToString();
                // Fixed-width record: employee number padded left with spaces to 6, date yyyyMMdd,
                // type, code padded to 3, 14 zeros, hours padded with zeros to 4, minutes to 2.
                // Values longer than their width are not truncated and shift the fields after
                // them.
                while (strEmp.Length < 6)
                    strEmp = " " + strEmp;
                strLine += strEmp;
                // The date goes through Convert.ToDateTime and is written with no time part, for
                // example 2024-03-05 becomes 20240305.
                strLine += Convert.ToDateTime(dtData.Rows[i]["date"]).ToString("yyyyMMdd");
                // The type is written as it stands, with no padding, so a vacation row's empty
                // type makes that line one character shorter than absence or extra-hour lines.
                strLine += dtData.Rows[i]["type"].ToString();
                String strCode = dtData.Rows[i]["code"].ToString();
                while (strCode.Length < 3)
                    strCode = " " + strCode;
                strLine += strCode;
                // Fourteen fixed zeros fill the field between the code and the hours.
                strLine += "00000000000000";
                String strHours = dtData.Rows[i]["hours"].ToString();
                // Hours are padded with zeros, for example 7 becomes "0007"; minutes 5 become
                // "05".
                while (strHours.Length < 4)
                    strHours = "0" + strHours;
                strLine += strHours;
                String strMinutes = dtData.Rows[i]["minutes"].ToString();
                while (strMinutes.Length < 2)
                    strMinutes = "0" + strMinutes;
                strLine += strMinutes;
                file.WriteLine(strLine);
            }

            // The writer is closed only if every row is written; an exception before this leaves
            // the file open.
            if (file != null)
                file.Close();
        }

        /// <summary>
        /// Maps each row into eight columns and passes them to UtilsHelper.GenerateExcelFile. A
        /// null or empty table writes no file, and any exception is logged and swallowed, so the
        /// caller cannot tell a failure from success.
        /// </summary>
        public void GenerateFileCentralGest(string fileName, DataTable dtData)
        {
            try
            {
                if (dtData != null && dtData.Rows.Count > 0)
                {
                    AppLog.Log.Debug("FileName: " + fileName);
                    // Columns are added in the order the spreadsheet needs, which differs from the
                    // GetData schema; row values must be passed in this same order.
                    DataTable dt = new DataTable();
                    dt.Columns.Add("RESERVADO", typeof(string));
                    dt.Columns.Add("ABONODESC", typeof(int));
                    dt.Columns.Add("CODABDESC", typeof(string));
                    dt.Columns.Add("CODEMP", typeof(string));
                    dt.Columns.Add("DATAREMUN", typeof(DateTime));
                    dt.Columns.Add("Quantidade", typeof(string));
                    // TipoProcessamento is always 1; DATAREMUN keeps only the date part.
                    dt.Columns.Add("TipoProcessamento", typeof(int));
                    dt.Columns.Add("NEMPRESA", typeof(string));
                    for (int i = 0; i < dtData.Rows.Count; i++)
                    {
                        // RESERVADO is always empty; ABONODESC takes allowanceDiscount, CODEMP the
                        // employee number, and Quantidade the comma-decimal quantity text
                        // unchanged.
                        dt.Rows.Add(
                            "",
                            Conversions.GetInt(dtData.Rows[i]["allowanceDiscount"]),
                            dtData.Rows[i]["code"].ToString(),
                            dtData.Rows[i]["rhEmployeeNumber"].ToString(),
                            Conversions.GetDateTime(dtData.Rows[i]["date"], false).Date,
                            dtData.Rows[i]["quantity"].ToString(),
                            1,
                            dtData.Rows[i]["companyNumber"].ToString());
                    }

                    // The logic context is passed along with the file name and the mapped table.
                    UtilsHelper.GenerateExcelFile(_logic, fileName, dt);
                }
            }
            catch (Exception ex)
            {
                // The error is logged with an empty message and not rethrown.
                AppLog.Log.Error("", ex);
            }
        }
    }
}
