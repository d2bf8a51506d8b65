/*
 * Exchanges presence and vacation data between the application and fixed-width text files. On
 * export, getPresences pairs each opening movement with a later closing movement on the same day
 * and with the same work code, and generateFilePresences writes one line per pair; getVacations
 * builds per-year entitlement records that generateFileVacations writes. Vacation import runs in
 * two calls: importFileVacations slices lines into a DataTable, then importDataTableVacations
 * walks every day of each range and books a one-day vacation where none exists, no approved
 * absence blocks it, and the balance allows it. importFileEmployees slices a wide employee record
 * into a DataTable. All data access goes through _logic.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Transactions;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.ViewModels.SapViewModel;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

namespace track.application.Logic.ImportExport
{
    public partial class SAP
    {
        /// <summary>
        /// Guid.Parse throws FormatException when idEmployee is not a GUID. An opening movement is
        /// not cleared after it is paired, so several closing movements on its day with its work
        /// code each yield a presence from the same start. For example, a task start at 08:00 with
        /// code A, then closings at 12:00 and 13:00 with code A, give 08:00–12:00 and 08:00–13:00.
        /// </summary>
        public List<SapPresence> getPresences(string idEmployee, DateTime start, DateTime stop)
        {
            List<SapPresence> data = new List<SapPresence>();

            var movementAggregates = _logic.MovementRepository.GetAggregateList(new MovementAggregateFilter
            {
                EmployeeIds = new List<Guid> { Guid.Parse(idEmployee) },
                StartDate = start,
                EndDate = stop
            });

            // Movements with an empty work code or "0" are dropped. Pairing depends on each
            // opening being seen before its closing, which is why the list is sorted by date.
            List<MovementAggregateDto> movements = movementAggregates
                .Where(m => !String.IsNullOrEmpty(m.Movement.WorkCode) && m.Movement.WorkCode != "0")
                .OrderBy(m => m.Movement.Date)
                .ToList();

            // Seeded ten years back and with an empty code, so no closing movement can match
            // before an opening is seen. Empty codes were already filtered out.
            DateTime dataAux = DateTime.Now.AddYears(-10);
            string workCodeAux = "";
            if (movements != null)
            {
                foreach (var movement in movements)
                {
                    DateTime auxData = movement.Movement.Date;
                    string movementTypes = movement.Movement.MovimentType.ToString();
                    string workCode = movement.Movement.WorkCode;

                    // Only these two movement types open a pair; every other type is treated as a
                    // possible closing.
                    if (movementTypes == AppIdentifiers.idMovimentsTypeExitToExteriorWork.ToString() || movementTypes == AppIdentifiers.idMovimentsTypeTaskStart.ToString())
                    {
                        dataAux = auxData;
                        workCodeAux = workCode;
                    }
                    else
                    {
                        // A closing pairs only with the latest opening, and only on the same
                        // calendar day with the same code. A closing at 00:30 after an opening at
                        // 23:00 the previous day is therefore dropped.
                        if (dataAux.Date == auxData.Date && workCode == workCodeAux)
                        {
                            // Invariant culture fixes the text as "yyyy-MM-dd HH:mm:ss" whatever
                            // the server culture. generateFilePresences parses these strings back.
                            string beginDate = dataAux.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                            string endDate = auxData.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                            SapPortalGridHelper.ApplyDateTimeGridFields(beginDate, out var gridDate, out var gridBegin);
                            // The date part of the end is discarded because the check above
                            // guarantees it equals the begin date.
                            SapPortalGridHelper.ApplyDateTimeGridFields(endDate, out var _, out var gridEnd);
                            data.Add(new SapPresence
                            {
                                RhEmployeeNumber = movement.Employee?.RhEmployeeNumber ?? "",
                                Name = movement.Employee?.Name ?? "",
                                BeginDate = beginDate,
                                EndDate = endDate,
                                Code = workCode,
                                Date = gridDate,
                                StartTime = gridBegin,
                                EndTime = gridEnd
                            });
                        }
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Each line is the RH number, begin and end as yyyyMMddHHmm, and the work code,
        /// concatenated with no separator. Seconds are dropped: a begin of "… 08:30:45" is written
        /// as "…0830". File.CreateText replaces any existing file. Dates are parsed with the
        /// current culture; when parsing fails, the stored text is written as-is.
        /// </summary>
        public void generateFilePresences(string fileName, List<SapPresence> data)
        {
            StreamWriter txt = File.CreateText(fileName);
            foreach (SapPresence presence in data)
            {
                string linha = "";
                linha += presence.RhEmployeeNumber;
                if (DateTime.TryParse(presence.BeginDate, out DateTime dataInicio))
                {
                    linha += dataInicio.ToString("yyyyMMddHHmm");
                }
                else
                {
                    linha += presence.BeginDate;
                }
                if (DateTime.TryParse(presence.EndDate, out DateTime dataFim))
                {
                    linha += dataFim.ToString("yyyyMMddHHmm");
                }
                else
                {
                    linha += presence.EndDate;
                }
                linha += presence.Code;

                txt.WriteLine(linha);
            }
            if (txt != null)
            {
                txt.Close();
            }
        }

        /// <summary>
        /// Returns an empty list when idEmployee is not a GUID, when the employee is not found, or
        /// when no resume exists for the year. The filter fixes the year, so every record carries
        /// the requested year.
        /// </summary>
        public List<SapVacation> getVacations(string idEmployee, int year)
        {
            List<SapVacation> data = new List<SapVacation>();
            if (Guid.TryParse(idEmployee, out Guid idEmp))
            {
                var employee = _logic.CrudService.Get<EmployeeDto>(idEmp);
                var vacationResumes = _logic.CrudService.GetByFilters<VacationResumeDto>(
                    new[] { CrudFilter.Equal("IdEmployee", idEmp), CrudFilter.Equal("Year", year) },
                    new[] { CrudOrderBy.Ascending("Year") });

                if (employee != null && vacationResumes.Any())
                {
                    foreach (var vacationResume in vacationResumes)
                    {
                        string code = "";
                        // Code "49" applies when the employee joined in the requested year, and
                        // "50" otherwise.
                        if (string.IsNullOrEmpty(code))
                        {
                            if (employee.JoinDateDecrypt.Year == year)
                            {
                                code = "49";
                            }
                            else
                            {
                                code = "50";
                            }
                        }
                        data.Add(new SapVacation
                        {
                            RhEmployeeNumber = employee.RhEmployeeNumber,
                            Quantity = vacationResume.Total.ToString(),
                            Code = code,
                            Year = vacationResume.Year.ToString()
                        });
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Each line is the RH number, year, code and quantity with no separators. Records built
        /// without a code fall back to "50".
        /// </summary>
        public void generateFileVacations(string fileName, List<SapVacation> data)
        {
            StreamWriter txt = File.CreateText(fileName);
            foreach (SapVacation vacation in data)
            {
                string linha = "";
                string code = vacation.Code;
                if (code == "") code = "50";
                linha += vacation.RhEmployeeNumber;
                linha += vacation.Year;
                linha += code;
                linha += vacation.Quantity;

                txt.WriteLine(linha);
            }
            if (txt != null)
            {
                txt.Close();
            }
        }

        /// <summary>
        /// Expects ISO-8859-1 lines with three 8-character fields: RH number at 0–7, begin at 8–15
        /// and end at 16–23. Lines shorter than 24 characters are skipped, and anything after
        /// character 24 is ignored. Dates stay as trimmed text; importDataTableVacations reads them
        /// as yyyyMMdd.
        /// </summary>
        public DataTable importFileVacations(string path)
        {
            DataTable dtVacations = new DataTable();
            dtVacations.Columns.Add("number", typeof(string));
            dtVacations.Columns.Add("beginDate", typeof(string));
            dtVacations.Columns.Add("endDate", typeof(string));

            using (StreamReader txt = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = txt.ReadLine()) != null)
                {
                    if (linha.Length >= 24)
                    {
                        string number = linha.Substring(0, 8);
                        string beginDate = linha.Substring(8, 8);
                        string endDate = linha.Substring(16, 8);

                        dtVacations.Rows.Add(
                            number.Trim(),
                            beginDate.Trim(),
                            endDate.Trim()
                        );
                    }
                }
            }
            return dtVacations;
        }

        /// <summary>
        /// Returns the number of vacation days booked. A null or empty table returns 0. Rows are
        /// processed in order, and bookings made before a failure stay in place. A non-numeric date
        /// makes Convert.ToInt32 throw, and an impossible month or day makes the DateTime
        /// constructor throw. Either exception ends the whole import.
        /// </summary>
        public int importDataTableVacations(DataTable dtResult)
        {
            int counter = 0;

            if (dtResult == null || dtResult.Rows.Count == 0)
            {
                return 0;
            }

            for (int i = 0; i < dtResult.Rows.Count; i++)
            {
                // A DBNull cell turns into an empty string here. The length check below then skips
                // that row.
                string rhNumber = dtResult.Rows[i]["number"]?.ToString() ?? string.Empty;
                string beginDateStr = dtResult.Rows[i]["beginDate"]?.ToString() ?? string.Empty;
                string endDateStr = dtResult.Rows[i]["endDate"]?.ToString() ?? string.Empty;

                // Only the first 8 characters are used: characters 0–3 are the year, 4–5 the month
                // and 6–7 the day.
                if (beginDateStr.Length < 8 || endDateStr.Length < 8)
                {
                    continue;
                }

                DateTime rangeStart = new DateTime(
                    Convert.ToInt32(beginDateStr.Substring(0, 4), CultureInfo.InvariantCulture),
                    Convert.ToInt32(beginDateStr.Substring(4, 2), CultureInfo.InvariantCulture),
                    Convert.ToInt32(beginDateStr.Substring(6, 2), CultureInfo.InvariantCulture));

                DateTime rangeEnd = new DateTime(
                    Convert.ToInt32(endDateStr.Substring(0, 4), CultureInfo.InvariantCulture),
                    Convert.ToInt32(endDateStr.Substring(4, 2), CultureInfo.InvariantCulture),
                    Convert.ToInt32(endDateStr.Substring(6, 2), CultureInfo.InvariantCulture));

                // Unknown or ineligible RH numbers skip the row silently.
                var employee = FindEmployeeByRhNumberForSapVacationImport(rhNumber.Trim());
                if (employee == null)
                {
                    continue;
                }

                Guid idEmployee = employee.IdEmployees;
                // Both ends are inclusive, so a range whose begin and end are the same day books
                // one day. An end before the begin books nothing.
                for (DateTime day = rangeStart.Date; day <= rangeEnd.Date; day = day.AddDays(1))
                {
                    // The day runs from midnight to 23:59:59. This window is used both for the
                    // absence check and for the booked vacation.
                    DateTime dayEnd = day.AddDays(1).AddSeconds(-1);

                    // Skips days already covered by an approved vacation, so re-importing the same
                    // file does not double-book.
                    if (SapImportVacationsHasApprovedVacationOnDay(idEmployee, day))
                    {
                        continue;
                    }

                    // This check covers absences lying entirely within the current day.
                    if (SapImportVacationsHasBlockingAbsence(idEmployee, day, dayEnd))
                    {
                        continue;
                    }

                    // The resume is looked up per day, so a range that crosses a year boundary
                    // charges each day to its own year.
                    var vacationResumes = _logic.CrudService.GetByFilters<VacationResumeDto>(
                        new[] { CrudFilter.Equal("IdEmployee", idEmployee), CrudFilter.Equal("Year", day.Year) }
                    ).ToList();

                    if (vacationResumes.Count == 0)
                    {
                        // When no resume exists for that year, one is calculated and the lookup
                        // runs again. If the lookup still finds nothing, the day is skipped.
                        _logic.Core.CalcVacationsResume(idEmployee.ToString(), day.Year);
                        vacationResumes = _logic.CrudService.GetByFilters<VacationResumeDto>(
                            new[] { CrudFilter.Equal("IdEmployee", idEmployee), CrudFilter.Equal("Year", day.Year) }
                        ).ToList();
                    }

                    var vacationResume = vacationResumes.FirstOrDefault();
                    if (vacationResume == null)
                    {
                        continue;
                    }

                    // Balance = total + older − used, where older counts only when approved. For
                    // example, total 22, older 3 not approved and used 21.5 give 0.5, so the day
                    // is skipped. With older approved, the balance is 3.5 and the day is booked.
                    float total = vacationResume.Total;
                    float older = vacationResume.Older;
                    if (!vacationResume.OlderApproved)
                    {
                        older = 0;
                    }
                    float used = vacationResume.Used;
                    float balance = total + older - used;

                    if (balance < 1)
                    {
                        continue;
                    }

                    // Books one day spanning day to dayEnd. A return of "-1" means nothing was
                    // added and the day is not counted.
                    if (_logic.VacationRepository.AddVacation(
                        idEmployee,
                        day,
                        dayEnd,
                        1,
                        string.Empty,
                        true,
                        AppIdentifiers.idVacationsDay,
                        true) != "-1")
                    {
                        counter++;
                    }
                }
            }
            return counter;
        }

        /// <summary>
        /// Returns null for a blank number. Otherwise returns the first enabled employee with this
        /// RH number whose TypeOfApproval is 0, 3 or 4. Other approval types are never imported.
        /// </summary>
        private EmployeeDto FindEmployeeByRhNumberForSapVacationImport(string rhNumber)
        {
            if (string.IsNullOrWhiteSpace(rhNumber))
            {
                return null;
            }
            int[] eligibleTypes = { 0, 3, 4 };

            return _logic.CrudService.GetByFilters<EmployeeDto>(
                new[]
                {
                    CrudFilter.Equal("RhEmployeeNumber", rhNumber),
                    CrudFilter.Equal("Enable", true),
                    CrudFilter.In("TypeOfApproval", eligibleTypes.Cast<object>())
                })
                .FirstOrDefault();
        }

        /// <summary>
        /// The first branch matches vacations of at most one day that start within the day. The
        /// second matches vacations of at least one day that start on or before midnight of the day
        /// and end on or after it. A one-day vacation can satisfy both branches. SET DATEFORMAT ymd
        /// makes SQL Server read the date literals as year-month-day. TOP 1 is used because only
        /// existence matters. Both approval flags must be set.
        /// </summary>
        private bool SapImportVacationsHasApprovedVacationOnDay(Guid idEmployee, DateTime day)
        {
            string dayStart = DateTimeHelper.DateTimeToString(day.Date);
            string dayEnd = DateTimeHelper.DateTimeToString(AppConstants.GetEndDay(day.Date));

            string sql = $@"SET DATEFORMAT ymd 
SELECT TOP 1 v.idVacations AS IdVacations
FROM EmployeeVacations AS ev
INNER JOIN Vacations AS v ON ev.idVacations = v.idVacations
WHERE ev.deletedAt IS NULL
  AND v.deletedAt IS NULL
  AND ev.idEmployees = '{idEmployee}'
  AND ((v.startDate >= '{dayStart}' AND v.startDate <= '{dayEnd}' AND v.numberDays <= 1)
       OR (v.startDate <= '{dayStart}' AND v.endDate >= '{dayStart}' AND v.numberDays >= 1))
  AND v.approved = 1
  AND v.approvedBySuperior = 1";

            var rows = _logic.QueryCustom<SapImportVacationIdRow>(sql, null);
            return rows != null && rows.Any();
        }

        /// <summary>
        /// The inner join on Reasons means an absence whose reason has no matching Reasons row
        /// never blocks. Both approval flags must be set. An absence that starts before or ends
        /// after the range does not match, so multi-day absences do not block individual days here.
        /// </summary>
        private bool SapImportVacationsHasBlockingAbsence(Guid idEmployee, DateTime rangeStart, DateTime rangeEnd)
        {
            string rangeStartSql = DateTimeHelper.DateTimeToString(rangeStart);
            string rangeEndSql = DateTimeHelper.DateTimeToString(rangeEnd);

            string sql = $@"SET DATEFORMAT ymd 
SELECT TOP 1 a.idAbsences AS IdAbsences
FROM EmployeeAbsences AS ea
INNER JOIN Absences AS a ON ea.idAbsences = a.idAbsences
INNER JOIN Reasons AS r ON a.reason = r.idReasons
WHERE ea.deletedAt IS NULL
  AND a.deletedAt IS NULL
  AND ea.idEmployee = '{idEmployee}'
  AND (a.startDate >= '{rangeStartSql}' AND a.endDate <= '{rangeEndSql}')
  AND a.approved = 1
  AND a.approvedBySuperior = 1";

            var rows = _logic.QueryCustom<SapImportAbsenceIdRow>(sql, null);
            return rows != null && rows.Any();
        }

        /// <summary>
        /// Each non-empty line is sliced at fixed offsets into 37 trimmed text columns; no value is
        /// converted or validated. The layout spans 888 characters, ending with email at 648 for
        /// 240 characters. A non-empty line shorter than that makes Substring throw
        /// ArgumentOutOfRangeException, which ends the whole read.
        /// </summary>
        public DataTable importFileEmployees(string path)
        {
            DataTable dtEmployees = new DataTable();
            dtEmployees.Columns.Add("beginDate", typeof(string));
            dtEmployees.Columns.Add("endDate", typeof(string));
            dtEmployees.Columns.Add("number", typeof(string));
            dtEmployees.Columns.Add("name", typeof(string));
            dtEmployees.Columns.Add("companyNumber", typeof(string));
            dtEmployees.Columns.Add("group", typeof(string));
            dtEmployees.Columns.Add("department", typeof(string));
            dtEmployees.Columns.Add("contract", typeof(string));
            dtEmployees.Columns.Add("identity", typeof(string));
            dtEmployees.Columns.Add("nif", typeof(string));
            dtEmployees.Columns.Add("socialSecurity", typeof(string));
            dtEmployees.Columns.Add("dateBirth", typeof(string));
            dtEmployees.Columns.Add("status", typeof(string));
            dtEmployees.Columns.Add("dependence", typeof(string));
            dtEmployees.Columns.Add("workerSpouse", typeof(string));
            dtEmployees.Columns.Add("deficientSpouse", typeof(string));
            dtEmployees.Columns.Add("numberDependences", typeof(string));
            dtEmployees.Columns.Add("numberDependencesDeficients", typeof(string));
            dtEmployees.Columns.Add("enable", typeof(string));
            dtEmployees.Columns.Add("iban", typeof(string));
            dtEmployees.Columns.Add("iban2", typeof(string));
            dtEmployees.Columns.Add("iban3", typeof(string));
            dtEmployees.Columns.Add("iban4", typeof(string));
            dtEmployees.Columns.Add("contactName", typeof(string));
            dtEmployees.Columns.Add("address", typeof(string));
            dtEmployees.Columns.Add("address2", typeof(string));
            dtEmployees.Columns.Add("postalCode", typeof(string));
            dtEmployees.Columns.Add("city", typeof(string));
            dtEmployees.Columns.Add("country", typeof(string));
            dtEmployees.Columns.Add("phone", typeof(string));
            dtEmployees.Columns.Add("com1", typeof(string));
            dtEmployees.Columns.Add("num1", typeof(string));
            dtEmployees.Columns.Add("com2", typeof(string));
            dtEmployees.Columns.Add("num2", typeof(string));
            dtEmployees.Columns.Add("com3", typeof(string));
            dtEmployees.Columns.Add("num3", typeof(string));
            dtEmployees.Columns.Add("email", typeof(string));

            if (dtEmployees != null)
            {
                dtEmployees.Rows.Clear();
            }

            // Uses the same ISO-8859-1 encoding as the vacation file, so accented names are read
            // correctly.
            using (StreamReader txt = new StreamReader(path, Encoding.GetEncoding("iso-8859-1")))
            {
                string linha;
                while ((linha = txt.ReadLine()) != null)
                {
                    if (linha.Length > 0)
                    {
                        // Each field starts where the previous one ends. For example, name
                        // occupies 24–103 (80 characters), so companyNumber starts at 104.
                        string beginDate = linha.Substring(0, 8);
                        string endDate = linha.Substring(8, 8);
                        string number = linha.Substring(16, 8);
                        string name = linha.Substring(24, 80);
                        string companyNumber = linha.Substring(104, 4);
                        string group = linha.Substring(108, 1);
                        string department = linha.Substring(109, 10);
                        string contract = linha.Substring(119, 10);
                        string identity = linha.Substring(129, 30);
                        string nif = linha.Substring(159, 9);
                        string socialSecurity = linha.Substring(168, 15);
                        string dateBirth = linha.Substring(183, 8);
                        string status = linha.Substring(191, 1);
                        string dependence = linha.Substring(192, 2);
                        string workerSpouse = linha.Substring(194, 1);
                        string deficientSpouse = linha.Substring(195, 1);
                        string numberDependences = linha.Substring(196, 2);
                        string numberDependencesDeficients = linha.Substring(198, 2);
                        string enable = linha.Substring(200, 1);
                        string iban = linha.Substring(201, 42);
                        string iban2 = linha.Substring(243, 42);
                        string iban3 = linha.Substring(285, 42);
                        string iban4 = linha.Substring(327, 42);
                        string contactName = linha.Substring(369, 40);
                        string address = linha.Substring(409, 60);
                        string address2 = linha.Substring(469, 40);
                        string postalCode = linha.Substring(509, 10);
                        string city = linha.Substring(519, 40);
                        string country = linha.Substring(559, 3);
                        string phone = linha.Substring(562, 14);
                        string com1 = linha.Substring(576, 4);
                        string num1 = linha.Substring(580, 20);
                        string com2 = linha.Substring(600, 4);
                        string num2 = linha.Substring(604, 20);
                        string com3 = linha.Substring(624, 4);
                        string num3 = linha.Substring(628, 20);
                        string email = linha.Substring(648, 240);

                        // Adds an empty row and then fills the last row by column name. The names
                        // must match those declared above, or the indexer throws.
                        dtEmployees.Rows.Add();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["beginDate"] = beginDate.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["endDate"] = endDate.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["number"] = number.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["name"] = name.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["companyNumber"] = companyNumber.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["group"] = group.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["department"] = department.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["contract"] = contract.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["identity"] = identity.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["nif"] = nif.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["socialSecurity"] = socialSecurity.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["dateBirth"] = dateBirth.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["status"] = status.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["dependence"] = dependence.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["workerSpouse"] = workerSpouse.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["deficientSpouse"] = deficientSpouse.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["numberDependences"] = numberDependences.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["numberDependencesDeficients"] = numberDependencesDeficients.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["enable"] = enable.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["iban"] = iban.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["iban2"] = iban2.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["iban3"] = iban3.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["iban4"] = iban4.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["contactName"] = contactName.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["address"] = address.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["address2"] = address2.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["postalCode"] = postalCode.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["city"] = city.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["country"] = country.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["phone"] = phone.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["com1"] = com1.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["num1"] = num1.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["com2"] = com2.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["num2"] = num2.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["com3"] = com3.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["num3"] = num3.Trim();
                        dtEmployees.Rows[dtEmployees.Rows.Count - 1]["email"] = email.Trim();
                    }
                }
            }

            return dtEmployees;
        }
    }
}
