/*
 * Builds the SAP-side exports for one employee over a date range. One part finds runs of at least
 * 15 days with movements whose days have movements only outside the employee's cost centers.
 * Another collects absences, vacations and approved extra hours into one DataTable, which is then
 * written as a semicolon-separated file. A third shapes daily report rows that are renamed and
 * handed to the Excel generator. Each Get method returns a new table with fixed column names, and
 * the matching Generate method reads those exact names, so a renamed column on one side breaks the
 * other. All data comes through the shared _logic context, and the daily rows also come through
 * logicReportGeneral.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.Reporting;
using track.domain.Constants;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    public partial class SAP
    {
        #region SAP - BD

        /// <summary>
        /// Get the periods of 15 or more consecutive days whose movements are all outside the employee's cost centers,
        /// searching from one month before the requested period.
        /// </summary>
        public DataTable GetAllocationPelbevo(string idEmployees, DateTime startDate, DateTime endDate)
        {
            // The result has one row per qualifying run, with all five columns as strings,
            // including the day count. The table comes back empty when the employee, the cost
            // centers or the movements are missing.
            DataTable dtNewData = new DataTable();
            dtNewData.Columns.Add("number", typeof(string));
            dtNewData.Columns.Add("name", typeof(string));
            dtNewData.Columns.Add("startDate", typeof(string));
            dtNewData.Columns.Add("endDate", typeof(string));
            dtNewData.Columns.Add("quantity", typeof(string));

            // get employee and check cost centers
            var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployees));
            if (employee != null)
            {
                // The HR number is preferred. When it trims to empty, the internal employee number
                // is used instead, the same fallback the other exports in this class apply.
                string number = employee.RhEmployeeNumber.Trim();
                if (number == string.Empty)
                    number = employee.Number.ToString();

                bool fixedCostCenter = employee.FixedCostCenter;

                // get all cost centers at the correct date
                List<string> listCostCenters = new List<string>();
                // A fixed cost center contributes just one id. Otherwise every cost center the
                // repository returns for this employee is collected, with no date filter. Ids are
                // kept as strings and compared with the device's cost center in string form.
                if (fixedCostCenter)
                {
                    listCostCenters.Add(employee.IdCostCenter.ToString());
                }
                else
                {
                    List<EmployeeCostCenterDto> listEmployeeCostCenterList = _logic.EmployeeRepository.GetEmployeeCostCenterListDto(new List<Guid> { Guid.Parse(idEmployees) });

                    if (listEmployeeCostCenterList != null && listEmployeeCostCenterList.Count > 0)
                    {
                        foreach (EmployeeCostCenterDto item in listEmployeeCostCenterList)
                        {
                            listCostCenters.Add(item.IdCostCenter.ToString());
                        }
                    }
                }

                // get all movements for all employees is the list
                if (listCostCenters.Count > 0)
                {
                    // Movements are loaded from one month before startDate up to the end-day value
                    // AppConstants.GetEndDay gives for endDate. A run is only reported if it
                    // begins on or after startDate.Date, so runs that start in the extra month are
                    // counted and then dropped.
                    DateTime startDateFinal = startDate.AddMonths(-1);

                    List<track.application.Dtos.Aggregates.MovementAggregateDto> globalMovementsList = _logic.MovementRepository.GetAggregateList(new MovementAggregateFilter
                    {
                        EmployeeIds = new List<Guid> { Guid.Parse(idEmployees) },
                        StartDate = startDateFinal,
                        EndDate = AppConstants.GetEndDay(endDate),
                    });
                    if (globalMovementsList != null && globalMovementsList.Count > 0)
                    {
                        // Entries without a Movement record are discarded, and the rest are
                        // grouped per calendar day in ascending order. A day with no movements
                        // produces no group, so it neither extends nor breaks a run. The count is
                        // therefore of days with movements, not of calendar days.
                        List<IGrouping<DateTime, track.application.Dtos.Aggregates.MovementAggregateDto>> groupedMovements = globalMovementsList
                            .Where(m => m.Movement != null)
                            .GroupBy(m => m.Movement.Date.Date)
                            .OrderBy(g => g.Key)
                            .ToList();

                        // qtdeDays counts the qualifying days in the current run and startLastDate
                        // holds the run's first day. Both are reset together whenever a day breaks
                        // the run.
                        int qtdeDays = 0;
                        DateTime? startLastDate = null;

                        foreach (var group in groupedMovements)
                        {
                            DateTime currentDay = group.Key;

                            // Verificar se o funcionário participou na operação em questão
                            bool hasDevice = group.All(m =>
                                m.Device == null ||
                                !listCostCenters.Contains(m.Device.IdCostCenterAffectation.ToString()));

                            // A day qualifies only when each movement on it has no device or a
                            // device assigned outside the employee's cost centers. A single
                            // movement on one of the employee's own cost centers breaks the run.
                            if (hasDevice)
                            {
                                if (qtdeDays == 0)
                                    startLastDate = currentDay;

                                qtdeDays++;
                            }
                            else
                            {
                                // The reported end date is the day before the breaking day, not
                                // the last counted day, so a gap without movements just before the
                                // break falls inside the range. Example: qualifying days 1 to 15
                                // followed by a breaking day 16 give a row from day 1 to day 15
                                // with quantity 15.
                                if (qtdeDays >= 15 && startLastDate >= startDate.Date)
                                {
                                    dtNewData.Rows.Add(
                                        number,
                                        employee.Name,
                                        startLastDate?.ToString("yyyy-MM-dd"),
                                        currentDay.AddDays(-1).ToString("yyyy-MM-dd"),
                                        qtdeDays.ToString()
                                    );
                                }

                                qtdeDays = 0;
                                startLastDate = null;
                            }
                        }

                        // In case a series of participation ends on the last day analyzed.
                        if (qtdeDays >= 15 && startLastDate >= startDate.Date)
                        {
                            // A run still open after the last group ends on the last day that had
                            // movements, so here the end date is that day itself rather than the
                            // day before.
                            DateTime currentDay = groupedMovements.Last().Key;
                            dtNewData.Rows.Add(
                                number,
                                employee.Name,
                                startLastDate?.ToString("yyyy-MM-dd"),
                                currentDay.ToString("yyyy-MM-dd"),
                                qtdeDays.ToString()
                            );
                        }
                    }
                }
            }

            return dtNewData;
        }

        // This method adds the new data to the custom data table
        public DataTable GetAllDataToCsv(string idEmployee, DateTime startDate, DateTime endDate, int option = 0)
        {
            // The timespan column carries the running duration used when grouped absence rows are
            // merged. GenerateFileAllDataToCsv does not write it.
            DataTable dtNewData = new DataTable();
            dtNewData.Columns.Add("rhEmployeeNumber", typeof(string));
            dtNewData.Columns.Add("emplName", typeof(string));
            dtNewData.Columns.Add("codereason", typeof(string));
            dtNewData.Columns.Add("reasonName", typeof(string));
            dtNewData.Columns.Add("date", typeof(string));
            dtNewData.Columns.Add("quantity", typeof(string));
            dtNewData.Columns.Add("timespan", typeof(TimeSpan));

            Guid id = Guid.Parse(idEmployee);
            List<Guid> ids = new() { id };

            // get employee and check present
            EmployeeDto employee = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == id);

            // An unknown employee yields the empty table with its columns in place.
            if (employee == null) return dtNewData;

            #region Absences - ausente = 0 / atraso = 2

            // option selects the sections: 0 runs all three, 2 only absences, 3 only vacations and
            // 1 only extra hours. Any other value returns an empty table. Rows are appended in
            // section order, which is also the line order of the exported file.
            if (option == 0 || option == 2)
            {
                var list = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, startDate, endDate, null, 0, 1, true);
                if (list != null)
                {
                    // previousDate holds the start date of the previous absence item, whatever its
                    // reason. Starting it at the current time keeps the first item from passing
                    // the day-before test.
                    DateTime previousDate = DateTime.Now;
                    foreach (var item in list)
                    {
                        // get employee number from rh
                        string number = employee.RhEmployeeNumber.Trim();
                        if (number == string.Empty)
                            number = employee.Number.ToString();

                        var date = item.StartDate;
                        TimeSpan timespan = new TimeSpan(item.Hours, item.Minutes, 0);
                        if (item.Reason.ExportedInDays)
                        {
                            // For reasons exported in days, the recorded time is replaced by a
                            // fixed amount. More than 4 hours, or none at all, becomes one hour,
                            // and anything else becomes half an hour, so the quantity reads 1.00
                            // or 0.50. Examples: 8h gives 1.00, 3h gives 0.50 and 0h gives 1.00.
                            timespan = timespan.TotalHours > 4 || timespan.TotalHours == 0
                                ? new TimeSpan(1, 0, 0)
                                : new TimeSpan(0, 30, 0);
                        }

                        // Grouping only ever looks at the last row in the table. A grouped reason
                        // is merged into that row when the row has the same reason code and the
                        // previous absence started exactly one day before this one; otherwise a
                        // new row is added.
                        if (item.Reason.GroupOnExport && dtNewData.Rows.Count > 0)
                        {
                            DataRow lastRow = dtNewData.Rows[dtNewData.Rows.Count - 1];
                            String codereason = lastRow["codereason"].ToString();

                            if (item.Reason.Code == codereason)
                            {
                                if (previousDate.Date == date.AddDays(-1).Date)
                                {
                                    // The merged row keeps its original date, and its quantity
                                    // becomes the running total in hours. Example: three
                                    // consecutive days of a grouped reason exported in days give
                                    // one row, dated the first day, with quantity 3.00.
                                    timespan = ((TimeSpan)(lastRow["timespan"])).Add(timespan);
                                    // Update the timespan
                                    lastRow["quantity"] = string.Format("{0:0.00}", timespan.TotalHours);
                                    lastRow["timespan"] = timespan;
                                }
                                else
                                {
                                    // The reason matches but the day does not follow the previous
                                    // one, so this row starts a new group.
                                    dtNewData.Rows.Add(number, employee.Name, item.Reason.Code, item.Reason.Name, date.ToString("yyyyMMdd"),
                                                        string.Format("{0:0.00}", timespan.TotalHours), timespan);
                                }
                            }
                            else
                            {
                                dtNewData.Rows.Add(number, employee.Name, item.Reason.Code, item.Reason.Name, date.ToString("yyyyMMdd"),
                                                    string.Format("{0:0.00}", timespan.TotalHours), timespan);
                            }
                        }
                        else
                        {
                            dtNewData.Rows.Add(number, employee.Name, item.Reason.Code, item.Reason.Name, date.ToString("yyyyMMdd"),
                                                string.Format("{0:0.00}", timespan.TotalHours), timespan);
                        }

                        previousDate = date;
                    }

                }
            }

            #endregion

            #region Absences - Ferias

            if (option == 0 || option == 3)
            {
                // Vacation rows use the vacation code from the parameters and the fixed name
                // Férias. Their quantity is the number of days, not hours. Their timespan is zero
                // because they are added after the absence loop and never merged.
                var list = _logic.VacationRepository.GetVacationListDto(ids, startDate, endDate, 1);
                if (list != null)
                {
                    foreach (var item in list)
                    {
                        // get employee number from rh
                        string number = employee.RhEmployeeNumber.Trim();
                        if (number == string.Empty)
                            number = employee.Number.ToString();

                        double qtdeDias = item.NumberDays;
                        dtNewData.Rows.Add(number, employee.Name, _logic.Parameters.ParametersDto.VacationsCode, "Férias", item.StartDate.ToString("yyyyMMdd"),
                                            qtdeDias.ToString(), TimeSpan.Zero);
                    }
                }
            }

            #endregion

            #region Extra Hours - 1 / 2 / bancohoras

            if (option == 0 || option == 1)
            {
                // The work resume aggregate for the same range is loaded so that each extra-hours
                // record can be checked against its day's approval.
                var list = _logic.WorkResumeRepository.GetWorkResumeAggregate(ids, startDate, endDate, false, false, false, false, false, false, false);

                // Extra-hour records are filtered on Date between startDate and endDate and sorted
                // ascending, but they are matched to work resumes and exported by DateOfProccess.
                var extraHours = _logic.CrudService.GetByFilters<ExtraHourDto>(
                    new[]
                    {
                        CrudFilter.In(nameof(ExtraHourDto.IdEmployees), ids),
                        CrudFilter.Between(nameof(ExtraHourDto.Date), startDate, endDate)
                    },
                    new[] { CrudOrderBy.Ascending(nameof(ExtraHourDto.Date)) });

                if (extraHours != null && extraHours.Count > 0)
                {
                    foreach (var extraHour in extraHours)
                    {
                        var wr = list.FirstOrDefault(wr => wr.Employee.IdEmployees == id && wr.WorkResume.Date.Date == extraHour.DateOfProccess.Date);
                        // A record is exported when
                        // DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved returns true for its
                        // type. It is also exported when a work resume for this employee on its
                        // processing day has extra hours approved. Records that meet neither
                        // condition are left out.
                        if (DomainLogicHelper.IsTypeExtraHoursToIgnoreApproved(extraHour.IdTypeExtraHours) || (wr != null && wr.WorkResume.ExtraHoursAproved))
                        {
                            string employeeName = employee.Name;

                            // get employee number from rh
                            string employeeNumber = employee.RhEmployeeNumber.Trim();
                            if (employeeNumber == string.Empty)
                                employeeNumber = employee.Number.ToString();

                            // An unknown extra-hours type still produces a row, with an empty code
                            // and description.
                            var typeExtraHour = _logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extraHour.IdTypeExtraHours);

                            dtNewData.Rows.Add(employeeNumber, employeeName, typeExtraHour?.Code ?? string.Empty, typeExtraHour?.Description ?? string.Empty,
                                                extraHour.DateOfProccess.ToString("yyyyMMdd"), extraHour.Quantity.ToString(), TimeSpan.Zero);
                        }
                    }
                }
            }

            #endregion

            return dtNewData;
        }

        // This method generates the export file
        public void GenerateFileAllDataToCsv(string fileName, DataTable dtData)
        {
            // The file is overwritten, not appended. Encoding.UTF8 makes the writer emit a byte
            // order mark at the start.
            using var writer = new StreamWriter(fileName, false, Encoding.UTF8);

            // Write header line
            writer.WriteLine("DocEntry;U_CodFunc;U_CodMod;U_DescrMod;U_DataRef;U_Qtd;U_Percent;U_Valor");

            // DocEntry is a 1-based line counter over the exported rows and does not depend on any
            // id in the data.
            int docEntry = 1;
            foreach (DataRow row in dtData.Rows)
            {
                // Only the employee number, reason code, date and quantity come from the table.
                // The description, percent and value columns are written empty, and fields are
                // joined with semicolons without quoting.
                string[] fields = {
                docEntry.ToString(),
                row["rhEmployeeNumber"].ToString(),
                row["codereason"].ToString(),
                "",
                row["date"].ToString(),
                row["quantity"].ToString(),
                "",
                ""
            };

                string line = string.Join(";", fields);
                writer.WriteLine(line);
                docEntry++;
            }
        }

        #endregion


        #region Dralaria - Portal

        // This method adds the new data to the custom data table
        public System.Data.DataTable GetDralariaMovementsData(string idEmployee, DateTime startDate, DateTime endDate)
        {
            System.Data.DataTable dtNewData = new System.Data.DataTable();
            dtNewData.Columns.Add("number", typeof(string));
            dtNewData.Columns.Add("name", typeof(string));
            dtNewData.Columns.Add("date", typeof(DateTime));
            dtNewData.Columns.Add("mov1", typeof(string));
            dtNewData.Columns.Add("mov2", typeof(string));
            dtNewData.Columns.Add("mov3", typeof(string));
            dtNewData.Columns.Add("mov4", typeof(string));
            dtNewData.Columns.Add("state", typeof(string));
            dtNewData.Columns.Add("absence", typeof(string));
            dtNewData.Columns.Add("accessPlace", typeof(string));

            // The report helper takes an untyped ArrayList of employee ids, which here holds only
            // this employee.
            ArrayList list = new ArrayList() { Guid.Parse(idEmployee) };

            // ConsultData fills all these tables through ref parameters, but only allData is read
            // afterwards.
            DataTable allData = new DataTable();
            DataTable dtWorkNormal = new DataTable();
            DataTable dtWorkExtraNormal = new DataTable();
            DataTable dtWorkExtraDsr = new DataTable();
            DataTable dtWorkExtraHoliday = new DataTable();
            DataTable dtWorkAdditionalNormal = new DataTable();
            DataTable dtWorkAdditionalHoliday = new DataTable();
            DataTable dtWorkAdditionalDSR = new DataTable();
            DataTable dtBhNormal = new DataTable();
            DataTable dtBhDsr = new DataTable();
            DataTable dtBhHoliday = new DataTable();

            logicReportGeneral.ConsultData(_logic, list, startDate, endDate, _logic.Parameters.ParametersDto.ShowAbsencesColor, false, false, true, false, false,
                ref allData, ref dtWorkNormal, ref dtWorkExtraNormal, ref dtWorkExtraDsr, ref dtWorkExtraHoliday, ref dtWorkAdditionalNormal, ref dtWorkAdditionalHoliday, ref dtWorkAdditionalDSR,
                ref dtBhNormal, ref dtBhDsr, ref dtBhHoliday, false);

            foreach (DataRow row in allData.Rows)
            {
                // Rows whose exists flag converts to false are skipped, with true passed to
                // Conversions.GetBool as the fallback.
                if (Conversions.GetBool(row["exists"], true))
                {
                    // Number
                    string number = row["rhEmployeeNumber"].ToString().Trim();
                    if (string.IsNullOrEmpty(number))
                        number = row["number"].ToString();

                    // Name
                    string name = row["name"].ToString();

                    // Date
                    DateTime date = Convert.ToDateTime(row["date"]);

                    // The four movement columns are the day's first entry, first exit, second
                    // entry and second exit, taken as the text the report produced.
                    string mov1 = row["movEntry1"].ToString();
                    string mov2 = row["movExit1"].ToString();
                    string mov3 = row["movEntry2"].ToString();
                    string mov4 = row["movExit2"].ToString();

                    string state;
                    // State follows a fixed precedence: lateness other than "00:00" or empty wins,
                    // then absences, then vacations, and only otherwise Presença. A late day that
                    // also has an absence is reported as Atraso.
                    if (row["late"].ToString() != "00:00" && row["late"].ToString() != "")
                        state = "Atraso";
                    else if (row["hasAbsences"].ToString() == "S")
                        state = "Ausência";
                    else if (row["hasVacations"].ToString() == "S")
                        state = "Férias";
                    else
                        state = "Presença";

                    string absence = row["absenceInfo"].ToString();

                    // The access place column is always written empty.
                    string accessPlace = string.Empty;

                    dtNewData.Rows.Add(number, name, date, mov1, mov2, mov3, mov4, state, absence, accessPlace);
                }
            }

            return dtNewData;
        }

        // This method generates the new data file
        public void GenerateFileDralariaMovements(string fileName, System.Data.DataTable dtData)
        {
            // The output table carries the Portuguese sheet headers in the same order as the
            // source columns, so each row is copied field by field by name.
            System.Data.DataTable dtNewData = new System.Data.DataTable();
            dtNewData.Columns.Add("ID do Trabalhador", typeof(string));
            dtNewData.Columns.Add("Nome", typeof(string));
            dtNewData.Columns.Add("Data", typeof(DateTime));
            dtNewData.Columns.Add("Hora de Entrada", typeof(string));
            dtNewData.Columns.Add("Saída para Almoço", typeof(string));
            dtNewData.Columns.Add("Retorno do Almoço", typeof(string));
            dtNewData.Columns.Add("Hora de Saída", typeof(string));
            dtNewData.Columns.Add("Estado", typeof(string));
            dtNewData.Columns.Add("Motivo da Ausência", typeof(string));
            dtNewData.Columns.Add("Local de Acesso", typeof(string));

            for (int i = 0; i < dtData.Rows.Count; i++)
            {
                // The date goes to its string form and back through Convert.ToDateTime, and both
                // steps use the current culture.
                dtNewData.Rows.Add(
                                dtData.Rows[i]["number"].ToString(),
                                dtData.Rows[i]["name"].ToString(),
                                Convert.ToDateTime(dtData.Rows[i]["date"].ToString()),
                                dtData.Rows[i]["mov1"].ToString(),
                                dtData.Rows[i]["mov2"].ToString(),
                                dtData.Rows[i]["mov3"].ToString(),
                                dtData.Rows[i]["mov4"].ToString(),
                                dtData.Rows[i]["state"].ToString(),
                                dtData.Rows[i]["absence"].ToString(),
                                dtData.Rows[i]["accessPlace"].ToString()
                            );
            }

            // Generate file
            UtilsHelper.GenerateExcelFile(_logic, fileName, dtNewData);
        }

        #endregion

        private sealed class SapImportVacationIdRow
        {
            public Guid IdVacations { get; set; }
        }

        private sealed class SapImportAbsenceIdRow
        {
            public Guid IdAbsences { get; set; }
        }
    }
}
