/*
 * Builds lists of export rows for one employee from the application's repositories and writes each
 * kind of list to a text file, one line per row. Each get method reads one kind of record (clock
 * movements, extra hours, absences and vacations, profile assignments, schedule changes, employee
 * numbers, night work), and each generate method writes the matching list. Rows keep their dates
 * as strings. The generate methods parse those strings back and reformat them, so the format a
 * getter writes must stay one the matching generator can parse. Fields are joined with no
 * separators. `_logic` supplies every repository, service and lookup table, and it is the only
 * shared state.
 */
using ClosedXML.Excel;
using DocumentFormat.OpenXml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.application.Services;
using track.application.ViewModels;
using track.application.ViewModels.SapViewModel;
using track.domain.Entities;
using track.domain.Helpers;
using track.infrastructure.licensing;
using track.infrastructure.logging;

namespace track.application.Logic.ImportExport
{
    public partial class SAP
    {
        /// <summary>
        /// Context that gives access to the movement, work resume, absence, vacation, profile and
        /// schedule change repositories, the CRUD service, cached auxiliary tables, core helpers
        /// and parameters; every getter reads through it.
        /// </summary>
        private readonly ILogicContext _logic;

        public SAP(ILogicContext logic)
        {
            _logic = logic;
        }

        /// <summary>
        /// Returns one row per movement of the employee between the two dates, with an export type
        /// and a four-character device code. `Guid.Parse` throws on an id that is not a GUID, so
        /// unlike the extra hours getters this one does not return an empty list for a bad id.
        /// </summary>
        public List<SapMovement> getMoviments(string idEmployee, DateTime startDate, DateTime endDate)
        {
            List<SapMovement> retList = new List<SapMovement>();

            var _movementRepository = _logic.MovementRepository;

            // The aggregate carries the movement together with its device and employee, and the
            // loop below reads all three.
            var movements = _movementRepository.GetAggregateList(new MovementAggregateFilter
            {
                EmployeeIds = new List<Guid> { Guid.Parse(idEmployee) },
                StartDate = startDate,
                EndDate = endDate
            });

            foreach (var mov in movements)
            {
                SapMovement sapMovement = new SapMovement();

                // Entries map to P10 and exits to P20. Any other movement type also falls back to
                // P10, so every row gets a type code.
                string movimentType = mov.Movement.MovimentType.ToString();
                if (DomainLogicHelper.IsEntryMovement(movimentType))
                {
                    sapMovement.MovimentTypeSAP = "P10";
                }
                else if (DomainLogicHelper.IsExitMovement(movimentType))
                {
                    sapMovement.MovimentTypeSAP = "P20";
                }
                else
                {
                    sapMovement.MovimentTypeSAP = "P10";
                }

                // A movement without a device yields an empty string here, which the padding below
                // turns into "0000".
                string code = mov.Device?.Number.ToString() ?? "";
                // Left-pads with zeros to four characters, so device number 7 becomes "0007".
                while (code.Length < 4)
                {
                    code = "0" + code;
                }
                // Longer numbers keep their first four characters, so 12345 becomes "1234".
                if (code.Length > 4)
                {
                    code = code.Substring(0, 4);
                }
                sapMovement.CodeSAP = code;

                // get employee info

                sapMovement.RhEmployeeNumber = (mov.Employee?.RhEmployeeNumber ?? "");
                // This string format is what the grid helper and `generateFileMoviments` parse
                // back.
                sapMovement.Date = mov.Movement.Date.ToString("yyyy-MM-dd HH:mm:ss");
                // Must run after CodeSAP and Date are set, because it copies CodeSAP into Code and
                // derives the range from Date.
                ApplyMovementGridFields(sapMovement, mov.Employee?.Name);

                retList.Add(sapMovement);
            }

            return retList;
        }

        /// <summary>
        /// Same row building as `getMoviments`, but the movements are selected only by a creation
        /// time at or after `date`, not by movement date.
        /// </summary>
        public List<SapMovement> getMovimentsByCreatedDate(string idEmployee, DateTime date)
        {
            List<SapMovement> retList = new List<SapMovement>();

            var _movementRepository = _logic.MovementRepository;

            // Only CreatedAtStart is set, so the filter has no upper bound on creation time.
            var movements = _movementRepository.GetAggregateList(new MovementAggregateFilter
            {
                EmployeeIds = new List<Guid> { Guid.Parse(idEmployee) },
                CreatedAtStart = date
            });

            foreach (var mov in movements)
            {
                SapMovement sapMovement = new SapMovement();

                string movimentType = mov.Movement.MovimentType.ToString();
                if (DomainLogicHelper.IsEntryMovement(movimentType))
                {
                    sapMovement.MovimentTypeSAP = "P10";
                }
                else if (DomainLogicHelper.IsExitMovement(movimentType))
                {
                    sapMovement.MovimentTypeSAP = "P20";
                }
                else
                {
                    sapMovement.MovimentTypeSAP = "P10";
                }

                string code = mov.Device?.Number.ToString() ?? "";
                while (code.Length < 4)
                {
                    code = "0" + code;
                }
                if (code.Length > 4)
                {
                    code = code.Substring(0, 4);
                }
                sapMovement.CodeSAP = code;

                sapMovement.RhEmployeeNumber = (mov.Employee?.RhEmployeeNumber ?? "");
                sapMovement.Date = mov.Movement.Date.ToString("yyyy-MM-dd HH:mm:ss");
                ApplyMovementGridFields(sapMovement, mov.Employee?.Name);

                retList.Add(sapMovement);
            }

            return retList;
        }

        /// <summary>
        /// Same query as `getMoviments`, but it does not map entries and exits. Every row gets P10,
        /// and the raw movement type is kept in MovimentType instead.
        /// </summary>
        public List<SapMovement> getMovimentsAll(string idEmployee, DateTime startDate, DateTime endDate)
        {

            var retList = new List<SapMovement>();

            var _movementRepository = _logic.MovementRepository;

            var movements = _movementRepository.GetAggregateList(new MovementAggregateFilter
            {
                EmployeeIds = new List<Guid> { Guid.Parse(idEmployee) },
                StartDate = startDate,
                EndDate = endDate
            });

            foreach (var mov in movements)
            {
                SapMovement sapMovement = new SapMovement();

                // Fixed here regardless of the movement type. The real type is stored separately
                // below.
                sapMovement.MovimentTypeSAP = "P10";
                string code = mov.Device?.Number.ToString() ?? "";
                while (code.Length < 4)
                {
                    code = "0" + code;
                }
                if (code.Length > 4)
                {
                    code = code.Substring(0, 4);
                }
                sapMovement.CodeSAP = code;
                // This is the only movement getter that fills MovimentType.
                sapMovement.MovimentType = mov.Movement.MovimentType.ToString();

                // get employee info
                sapMovement.RhEmployeeNumber = (mov.Employee?.RhEmployeeNumber ?? "");
                sapMovement.Date = mov.Movement.Date.ToString("yyyy-MM-dd HH:mm:ss");
                ApplyMovementGridFields(sapMovement, mov.Employee?.Name);
                retList.Add(sapMovement);
            }
            return retList;
        }

        /// <summary>
        /// Fills the display fields shared by all movement rows: name, code and a start and end
        /// taken from the row's Date string. A null name or code becomes an empty string.
        /// </summary>
        private static void ApplyMovementGridFields(SapMovement sapMov, string employeeName)
        {
            sapMov.Name = employeeName ?? string.Empty;
            sapMov.Code = sapMov.CodeSAP ?? string.Empty;
            // Reads the already formatted Date string, so Date must be set before this is called.
            SapPortalGridHelper.ApplyScheduleRange(
                sapMov.Date,
                out var sd,
                out var ed);
            sapMov.StartDate = sd;
            sapMov.EndDate = ed;
        }

        /// <summary>
        /// Builds one extra hour row from its employee, its record and a type code. The quantity is
        /// rounded to two decimals and written with the invariant culture, so 1.5 becomes "1.50"
        /// with a dot whatever the current culture. The `generateFileExtraHours` method pads that
        /// string as it stands.
        /// </summary>
        private static SapExtraHour CreateSapExtraHourRow(EmployeeDto employee, ExtraHourDto extra, string code)
        {
            var dateIso = extra.Date.ToString("yyyy-MM-dd HH:mm:ss");
            SapPortalGridHelper.ApplyScheduleRange(dateIso, out var sd, out var ed);
            return new SapExtraHour
            {
                RhEmployeeNumber = employee.RhEmployeeNumber,
                Name = employee.Name ?? string.Empty,
                Date = dateIso,
                StartDate = sd,
                EndDate = ed,
                Code = code,
                Quantity = string.Format(CultureInfo.InvariantCulture, "{0:0.00}", Math.Round(Convert.ToDouble(extra.Quantity), 2)),
            };
        }

        /// <summary>
        /// Writes one line per movement: employee number, then the date as yyyyMMddHHmm, then the
        /// P10 or P20 type, then the four-character code. For example, employee "123" with code
        /// "0007" gives "123" followed by twelve date digits, then "P10" or "P20", then "0007".
        /// File.CreateText replaces any existing file.
        /// </summary>
        public void generateFileMoviments(string fileName, List<SapMovement> data)
        {
            StreamWriter writer = File.CreateText(fileName);

            foreach (SapMovement sapMov in data)
            {
                // Rows without an employee number are skipped entirely and produce no line.
                if (sapMov.RhEmployeeNumber.Length >= 1)
                {
                    string registo = "";
                    registo += sapMov.RhEmployeeNumber;
                    // Dates that do not parse are copied as they stand, so the line may then
                    // differ in length from the parsed case.
                    if (DateTime.TryParse(sapMov.Date, out var dateParsed))
                    {
                        registo += dateParsed.ToString("yyyyMMddHHmm");
                    }
                    else
                    {
                        registo += sapMov.Date;
                    }
                    // Type and code are appended with no separator. The code is always four
                    // characters after the getters' padding.
                    registo += sapMov.MovimentTypeSAP;
                    registo += sapMov.CodeSAP;

                    writer.WriteLine(registo);
                }
            }

            if (writer != null) writer.Close();
        }


        /// <summary>
        /// Returns the employee's extra hours between the dates, in ascending date order, but only
        /// those whose type exists in the extra hour type table and whose day has a closed work
        /// resume. An id that is not a GUID, or an unknown employee, gives an empty list.
        /// </summary>
        public List<SapExtraHour> getExtraHours(string idEmployee, DateTime startDate, DateTime endDate)
        {
            var retList = new List<SapExtraHour>();

            if(Guid.TryParse(idEmployee, out var employeeId) == true)
            {
                var employee = _logic.CrudService.Get<EmployeeDto>(employeeId);

                if (employee != null)
                {
                    // The filter field names are passed as strings and must match the property
                    // names the CRUD service queries.
                    var extrahours = _logic.CrudService.GetByFilters<ExtraHourDto>(
                        new[]
                        {
                            CrudFilter.Equal("IdEmployees", employeeId),
                            CrudFilter.Between("Date", startDate, endDate)
                        },
                        new[] { CrudOrderBy.Ascending("Date") }
                    );

                    // Work resumes are loaded once for the whole range and then matched per extra
                    // hour in memory.
                    var workresumes = _logic.WorkResumeRepository.GetWorkResumeAggregate(new List<Guid> { employeeId }, startDate, endDate);
                    foreach (var extra in extrahours)
                    {
                        // An extra hour whose type id is not found in the cached type table is
                        // dropped, because the type supplies the export code.
                        var type = _logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extra.IdTypeExtraHours);
                        if(type != null)
                        {
                            // Matched by calendar day only. If several resumes share a day, only
                            // the first one is considered.
                            var wr = workresumes.FirstOrDefault(wr => wr.WorkResume.Date.Date == extra.Date.Date);
                            // An extra hour on a day with no resume, or with a resume that is not
                            // closed, is left out.
                            if(wr != null && wr.WorkResume.Closed == true)
                            {
                                retList.Add(CreateSapExtraHourRow(employee, extra, type.Code));
                            }
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Identical to `getExtraHours` except for the work resume condition: a day qualifies when
        /// its extra hours are approved, whether or not the resume is closed.
        /// </summary>
        public List<SapExtraHour> getExtraHoursAO(string idEmployee, DateTime startDate, DateTime endDate)
        {
            var retList = new List<SapExtraHour>();

            if (Guid.TryParse(idEmployee, out var employeeId) == true)
            {
                var employee = _logic.CrudService.Get<EmployeeDto>(employeeId);

                if (employee != null)
                {
                    var extrahours = _logic.CrudService.GetByFilters<ExtraHourDto>(
                        new[]
                        {
                            CrudFilter.Equal("IdEmployees", employeeId),
                            CrudFilter.Between("Date", startDate, endDate)
                        },
                        new[] { CrudOrderBy.Ascending("Date") }
                    );

                    var workresumes = _logic.WorkResumeRepository.GetWorkResumeAggregate(new List<Guid> { employeeId }, startDate, endDate);
                    foreach (var extra in extrahours)
                    {
                        var type = _logic.AuxiliarTables.TypeExtraHours.FirstOrDefault(x => x.IdTypeExtraHours == extra.IdTypeExtraHours);
                        if (type != null)
                        {
                            var wr = workresumes.FirstOrDefault(wr => wr.WorkResume.Date.Date == extra.Date.Date);
                            // This check is the only difference from `getExtraHours`.
                            if (wr != null && wr.WorkResume.ExtraHoursAproved == true)
                            {
                                retList.Add(CreateSapExtraHourRow(employee, extra, type.Code));
                            }
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Writes one line per extra hour: employee number, date as yyyyMMdd, type code, then the
        /// quantity left-padded with zeros to ten characters. For example, "1.50" becomes
        /// "0000001.50". Quantities already ten or more characters long are written as they are.
        /// </summary>
        public void generateFileExtraHours(string fileName, List<SapExtraHour> data)
        {
            StreamWriter writer = File.CreateText(fileName);

            foreach (SapExtraHour sapExtra in data)
            {
                string registo = "";
                registo += sapExtra.RhEmployeeNumber;
                // The row's Date comes from `CreateSapExtraHourRow`, so it normally parses and
                // only the day part is kept.
                if (DateTime.TryParse(sapExtra.Date, out var dateParsed))
                {
                    registo += dateParsed.ToString("yyyyMMdd");
                }
                else
                {
                    // Fallback strips the separators and keeps the first eight characters, which
                    // for a yyyy-MM-dd HH:mm:ss string are the date digits.
                    registo += sapExtra.Date.Replace("-", "").Replace(":", "").Replace(" ", "").Substring(0, 8);
                }
                registo += sapExtra.Code;

                string quantity = sapExtra.Quantity;
                while (quantity.Length < 10)
                {
                    quantity = "0" + quantity;
                }

                registo += quantity;

                writer.WriteLine(registo);
            }

            if (writer != null) writer.Close();
        }

        /// <summary>
        /// Returns the employee's absences with reasons, followed by the employee's vacations, all
        /// between the dates. The employee is looked up in the cached employee table, and an
        /// unknown employee gives an empty list. `Guid.Parse` throws on an id that is not a GUID.
        /// </summary>
        public List<SapAbsence> getAbsences(string idEmployee, DateTime startDate, DateTime endDate)
        {

            var retList = new List<SapAbsence>();

            // The single-element id list is reused for both the absence and the vacation queries.
            Guid employeeId = Guid.Parse(idEmployee);
            var listEmployeesId = new List<Guid>{ employeeId };
            // Reads the cached auxiliary table rather than the CRUD service used by the other
            // getters.
            var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(e => e.IdEmployees == employeeId);
            if (employee == null)
            {
                return retList;
            }

            // A null result is tolerated and simply adds no rows.
            var absencesWithReason = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(listEmployeesId, startDate, endDate);

            if (absencesWithReason != null)
            {
                foreach (var abs in absencesWithReason)
                {
                    var sapAbsence = new SapAbsence
                    {
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        EmployeeName = employee.Name,
                        StartDate = abs.StartDate.ToString(),
                        EndDate = abs.EndDate.ToString(),
                        ReasonName = abs.Reason.Name,
                        ReasonCode = abs.Reason.Code,
                    };
                    retList.Add(sapAbsence);
                }
            }

            // Vacation rows get a fixed reason name and the fixed code "0101" instead of a reason
            // from the data. The meaning of the last argument is defined by the repository.
            var vacations = _logic.VacationRepository.GetVacationListDto(listEmployeesId, startDate, endDate, 1);
            if(vacations != null)
            {
                foreach (var vac in vacations)
                {
                    var sapAbsence = new SapAbsence
                    {
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        EmployeeName = employee.Name,
                        StartDate = vac.StartDate.ToString(),
                        EndDate = vac.EndDate.ToString(),
                        ReasonName = "Férias",
                        ReasonCode = "0101"
                    };
                    retList.Add(sapAbsence);
                }
            }

            return retList;
        }

        /// <summary>
        /// Writes one line per absence: employee number, start as yyyyMMddHHmm, end as
        /// yyyyMMddHHmm, then the reason code. The getter stores the dates with the default
        /// ToString, and `DateTime.TryParse` reads them back with the same current culture, so both
        /// must run under one culture for the parse to succeed.
        /// </summary>
        public void generateFileAbsences(string fileName, List<SapAbsence> data)
        {
            StreamWriter writer = File.CreateText(fileName);

            foreach (SapAbsence sapExtra in data)
            {

                string registo = "";
                registo += sapExtra.RhEmployeeNumber;
                // An unparsable start is copied as it stands, and so is the end below.
                if (DateTime.TryParse(sapExtra.StartDate, out var dateParsed))
                {
                    registo += dateParsed.ToString("yyyyMMddHHmm");
                }
                else
                {
                    registo += sapExtra.StartDate;
                }
                // Parsed independently of the start, so one date can fall back while the other is
                // reformatted.
                if (DateTime.TryParse(sapExtra.EndDate, out var dateParsedEnd))
                {
                    registo += dateParsedEnd.ToString("yyyyMMddHHmm");
                }
                else
                {
                    registo += sapExtra.EndDate;
                }
                registo += sapExtra.ReasonCode;
                writer.WriteLine(registo);
            }

            if (writer != null) writer.Close();
        }

        /// <summary>
        /// Returns one row per profile assignment of the employee, with the assignment's start and
        /// end and the profile's code. Assignments whose profile or employee cannot be loaded are
        /// skipped. An id that is not a GUID gives an empty list.
        /// </summary>
        public List<SapChangeScale> getChangeScale(string idEmployee)
        {
            var retList = new List<SapChangeScale>();

            if(Guid.TryParse(idEmployee, out var employeeId) == true)
            {
                var profileRepo = _logic.ProfileRepository;
                // Each assignment carries a profile id and its start and end dates.
                var employeeProfileList = profileRepo.GetEmployeeProfileListDto(new List<Guid> { employeeId });
                foreach (var employeeProfile in employeeProfileList)
                {

                    var profile = _logic.CrudService.Get<ProfileDto>(employeeProfile.IdProfile);
                    // Loaded again for each assignment, although the result is the same employee
                    // every time.
                    var employee = _logic.CrudService.Get<EmployeeDto>(employeeId);

                    if (profile != null && employee != null)
                    {
                        // Dates are stored as dd/MM/yyyy HH:mm:ss with the invariant culture.
                        // `generateFileChangeScale` parses exactly that pattern, so both places
                        // must change together.
                        retList.Add(new SapChangeScale
                        {
                            RhEmployeeNumber = employee.RhEmployeeNumber,
                            Name = employee.Name ?? string.Empty,
                            StartDate = employeeProfile.DataInit.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                            EndDate = employeeProfile.DataEnd.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                            Code = profile.Code
                        });
                    }
                }
            }
            return retList;
        }

        /// <summary>
        /// Writes one line per profile assignment: employee number, start as yyyyMMdd, end as
        /// yyyyMMdd, then the profile code.
        /// </summary>
        public void generateFileChangeScale(string fileName, List<SapChangeScale> data)
        {
            StreamWriter writer = File.CreateText(fileName);

            foreach (SapChangeScale sapsc in data)
            {
                string registo = "";
                registo += sapsc.RhEmployeeNumber;

                // `TryParseExact` with the invariant culture accepts only the pattern
                // `getChangeScale` writes. Any other string is copied as it stands.
                if (DateTime.TryParseExact(sapsc.StartDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateParsed))
                {
                    registo += dateParsed.ToString("yyyyMMdd");
                }
                else
                {
                    registo += sapsc.StartDate;
                }
                if (DateTime.TryParseExact(sapsc.EndDate, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateParsedEnd))
                {
                    registo += dateParsedEnd.ToString("yyyyMMdd");
                }
                else
                {
                    registo += sapsc.EndDate;
                }
                registo += sapsc.Code;
                writer.WriteLine(registo);
            }

            if (writer != null) writer.Close();
        }

        /// <summary>
        /// Returns one row per schedule change of the employee between the two dates. Each row
        /// carries the change date, a grid range derived from it and the code of the schedule that
        /// applies after the change. An unknown employee gives an empty list even though the
        /// changes were already queried.
        /// </summary>
        public List<SapChangeSchedule> getChangeSchedule(string idEmployee, DateTime start, DateTime stop)
        {
            var retList = new List<SapChangeSchedule>();

            if(Guid.TryParse(idEmployee, out var employeeId) == true)
            {
                var employee = _logic.CrudService.Get<EmployeeDto>(employeeId);
                // Queried before the employee null check, so the query runs even when no rows can
                // be produced.
                var scvm = _logic.ScheduleChangeRepository.GetScheduleChangeViewModel(new List<Guid> { employeeId }, start, stop);

                if (employee != null)
                {
                    foreach (var sc in scvm)
                    {
                        // The same yyyy-MM-dd HH:mm:ss string feeds both the grid range and the
                        // file writer.
                        var dateIso = sc.ScheduleChange.Date.ToString("yyyy-MM-dd HH:mm:ss");
                        SapPortalGridHelper.ApplyScheduleRange(dateIso, out var sd, out var ed);
                        retList.Add(new SapChangeSchedule
                        {
                            RhEmployeeNumber = employee.RhEmployeeNumber,
                            Name = employee.Name ?? string.Empty,
                            Date = dateIso,
                            StartDate = sd,
                            EndDate = ed,
                            Code = sc.ScheduleAfter.Code
                        });
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Writes one line per schedule change: employee number, the change date as yyyyMMdd twice
        /// (once as start and once as end), then the new schedule code.
        /// </summary>
        public void generateFileChangeSchedule(string fileName, List<SapChangeSchedule> data)
        {
            StreamWriter writer = File.CreateText(fileName);

            foreach (SapChangeSchedule sapscg in data)
            {
                string registo = "";
                registo += sapscg.RhEmployeeNumber;

                // A single-day change gives the same eight digits twice in a row. The unparsed
                // fallback also duplicates the raw string.
                if (DateTime.TryParse(sapscg.Date, out var dateParsed))
                {
                    registo += dateParsed.ToString("yyyyMMdd");
                    registo += dateParsed.ToString("yyyyMMdd");
                }
                else
                {
                    registo += sapscg.Date;
                    registo += sapscg.Date;
                }

                registo += sapscg.Code;
                writer.WriteLine(registo);
            }

            if (writer != null) writer.Close();
        }

        /// <summary>
        /// Returns at most one row, pairing the employee's HR number with the internal number. An
        /// id that is not a GUID, or a missing employee, gives an empty list.
        /// </summary>
        public List<SapEmployeeId> getIDs(string idEmployee)
        {
            var retList = new List<SapEmployeeId>();

            if(Guid.TryParse(idEmployee, out var employeeId) == true)
            {
                var employee = _logic.CrudService.Get<EmployeeDto>(employeeId);

                if (employee != null)
                {
                    retList.Add(new SapEmployeeId
                    {
                        RhEmployeeNumber = employee.RhEmployeeNumber,
                        Number = employee.Number.ToString(),
                        Name = employee.Name ?? string.Empty
                    });
                }
            }

            return retList;
        }

        /// <summary>
        /// Writes one line per row: HR number followed by the internal number left-padded with
        /// zeros to eight characters. For example, 42 becomes "00000042". Longer numbers are not
        /// cut.
        /// </summary>
        public void generateFileIDs(string fileName, List<SapEmployeeId> data)
        {
            StreamWriter writer = File.CreateText(fileName);

            foreach (SapEmployeeId sapscg in data)
            {
                string registo = "";
                registo += sapscg.RhEmployeeNumber;

                string employeeId = sapscg.Number;
                while (employeeId.Length < 8)
                {
                    employeeId = "0" + employeeId;
                }
                registo += employeeId;

                writer.WriteLine(registo);
            }

            if (writer != null) writer.Close();
        }

        /// <summary>
        /// Computes, day by day from startDate to stopDate inclusive, how much of each day's
        /// clocked time falls inside the employee's night window. Each day with at least one whole
        /// hour gets a row. Any exception ends the loop: it is logged, and the rows built so far
        /// are returned. `Guid.Parse` on the id can throw before the try block.
        /// </summary>
        public List<SapNightWork> getNightWork(string idEmployee, DateTime startDate, DateTime stopDate)
        {

            var retList = new List<SapNightWork>();
            // The employee comes from the cached table, and an unknown id returns an empty list.
            var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(x => x.IdEmployees == Guid.Parse(idEmployee));

            if (employee == null)
            {
                return retList;
            }

            // The night window's start and end times of day come from the employee's parameters.
            // Only their hour, minute and second are used below.
            var employeeParameters = _logic.Core.GetEmployeeParametersDto(employee);

            var nightIni = employeeParameters.ExtraHourNightShift;
            var nightEnd = employeeParameters.ExtraHourNightShiftEnd;

            try
            {

                // `startDate` is the loop cursor and advances one day at a time. Its time of day
                // is kept, and it ends up in the row's Date.
                while (startDate <= stopDate)
                {

                    // Default day bounds are midnight to 23:59:59 of the current day. A schedule
                    // for the day replaces them, and its bounds limit which movements are read.
                    var startDateOfDay = new DateTime(startDate.Year, startDate.Month, startDate.Day, 0, 0, 0);
                    var endDateOfDay = new DateTime(startDate.Year, startDate.Month, startDate.Day, 23, 59, 59);
                    var startPrevDay = false;
                    // A schedule may also mark that the working day starts on the previous day,
                    // which shifts the night window back below.
                    var schedule = _logic.Core.GetScheduleFromDate(idEmployee, startDate);

                    if (schedule != null)
                    {
                        startDateOfDay = schedule.StartOfDay;
                        endDateOfDay = schedule.EndOfDay;
                        startPrevDay = schedule.StartPreviousDay;
                    }

                    // The window opens on the current day at the start time and closes at the end
                    // time on the following day. For example, with 22:00 and 07:00 the window runs
                    // from 22:00 tonight to 07:00 tomorrow.
                    var nightlimitInit = new DateTime(startDate.Year, startDate.Month, startDate.Day, nightIni.Hour, nightIni.Minute, nightIni.Second);
                    var nightlimitEnd = new DateTime(startDate.Year, startDate.Month, startDate.Day, nightEnd.Hour, nightEnd.Minute, nightEnd.Second);

                    nightlimitEnd = nightlimitEnd.AddDays(1);
                    // For a working day that starts the day before, both limits move back one day,
                    // so the example window runs from 22:00 yesterday to 07:00 today.
                    if (startPrevDay)
                    {
                        nightlimitInit = nightlimitInit.AddDays(-1);
                        nightlimitEnd = nightlimitEnd.AddDays(-1);
                    }

                    // Starts at DateTime.MinValue. An exit with no earlier entry that day is
                    // therefore treated as if the entry came before the window opened, so an exit
                    // at 23:00 in the example window counts 1 hour.
                    DateTime lastEntryDt = new DateTime();

                    var movements = _logic.MovementRepository.GetAggregateList(new MovementAggregateFilter
                    {
                        EmployeeIds = new List<Guid> { Guid.Parse(idEmployee) },
                        StartDate = startDateOfDay,
                        EndDate = endDateOfDay
                    });

                    // Only movements with no work code, or with code "0", count. Sorting by time
                    // lets each exit pair with the most recent entry before it.
                    var sortedMovements = movements
                    .Where(m =>
                        string.IsNullOrEmpty(m.Movement.WorkCode) ||
                        m.Movement.WorkCode == "0"
                    )
                    .OrderBy(m => m.Movement.Date)
                    .ToList();
                    // Accumulates the night time for this day only. It is reset on every pass of
                    // the outer loop.
                    TimeSpan totalNightHours = new TimeSpan(0, 0, 0);
                    // Set when an entry falls before the morning end of the previous night window.
                    // The next exit then also counts the morning overlap, as handled further down.
                    var wasSameDayMov = false;
                    if (sortedMovements != null)
                    {
                        foreach (var mov in sortedMovements)
                        {

                            var movimentType = mov.Movement.MovimentType.ToString();
                            var movementDt = mov.Movement.Date;
                            if (DomainLogicHelper.IsEntryMovement(movimentType))
                            {
                                lastEntryDt = movementDt;
                                // The morning end of the previous night, one day before this
                                // window's end, for example 07:00 today when the window ends at
                                // 07:00 tomorrow.
                                var prevLimitEnd = nightlimitEnd.AddDays(-1);
                                if (movementDt < prevLimitEnd)
                                {
                                    wasSameDayMov = true;
                                }
                                continue;
                            }

                            if (DomainLogicHelper.IsExitMovement(movimentType))
                            {

                                // Only exits after the window opens count here. The counted span
                                // starts at whichever is later, the last entry or the window
                                // opening.
                                if (movementDt > nightlimitInit)
                                {
                                    // An exit after the window closes counts up to the close, and
                                    // only if the entry came before the close. For example, entry
                                    // 23:00 and exit 08:00 add 07:00 minus 23:00, which is 8
                                    // hours.
                                    if (movementDt > nightlimitEnd)
                                    {
                                        if (lastEntryDt < nightlimitEnd)
                                        {
                                            if (lastEntryDt < nightlimitInit)
                                            {
                                                totalNightHours += nightlimitEnd - nightlimitInit;
                                                wasSameDayMov = false;
                                            }
                                            else
                                            {
                                                totalNightHours += nightlimitEnd - lastEntryDt;
                                                wasSameDayMov = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An exit inside the window counts up to the exit. For
                                        // example, entry 20:00 and exit 02:00 add 02:00 minus
                                        // 22:00, which is 4 hours.
                                        if (lastEntryDt < nightlimitInit)
                                        {
                                            totalNightHours += movementDt - nightlimitInit;
                                            wasSameDayMov = false;
                                        }
                                        else
                                        {
                                            totalNightHours += movementDt - lastEntryDt;
                                            wasSameDayMov = false;
                                        }
                                    }
                                }
                                // This handles an entry made in the morning part of the previous
                                // night window, with an exit that did not fall after this window's
                                // opening. The span from the entry to the exit or that morning end,
                                // whichever is earlier, is added. For example, an entry at 05:00
                                // with a morning end of 07:00 adds 2 hours for an exit at 08:00 and
                                // 1 hour for an exit at 06:00.
                                if (wasSameDayMov)
                                {
                                    var prevLimitEnd = nightlimitEnd.AddDays(-1);
                                    if (lastEntryDt < prevLimitEnd)
                                    {
                                        totalNightHours += (movementDt < prevLimitEnd ? movementDt : prevLimitEnd) - lastEntryDt;
                                    }
                                    wasSameDayMov = false;
                                }
                            }
                        }
                    }

                    // When the minutes part of the total is above 55, the total is rounded up to
                    // the next full hour. For example, 1h56m becomes 2h.
                    if (totalNightHours.Minutes > 55) totalNightHours = TimeSpan.FromHours(Math.Ceiling(totalNightHours.TotalHours));
                    // Only the whole-hours component is tested. A total of 50 minutes yields no
                    // row, while 56 minutes is first rounded up to 1 hour and does.
                    if (totalNightHours.Hours > 0)
                    {
                        // Falls back to the internal number when the HR number is blank after
                        // trimming.
                        var employeeNo = employee.RhEmployeeNumber.Trim();
                        if (employeeNo == string.Empty)
                        {
                            employeeNo = employee.Number.ToString();
                        }
                        // Stored as a decimal number of hours rounded to two places. For example,
                        // 1h30m becomes 1.5.
                        double nightHours = Math.Round(totalNightHours.TotalHours, 2);
						// Uses the cursor's own time of day, which keeps whatever time the caller
						// passed in startDate.
						var dateStr = startDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
						SapPortalGridHelper.ApplyScheduleRange(dateStr, out var nwsd, out var nwed);
						retList.Add(new SapNightWork
                        {
                            RhEmployeeNumber = employeeNo,
                            Name = employee.Name,
                            Date = dateStr,
                            StartDate = nwsd,
                            EndDate = nwed,
                            Code = _logic.Parameters.ParametersDto.NightWorkCode,
                            Hours = nightHours.ToString()
                        });
                    }

                    // Advancing the cursor is the only way the loop ends. An exception earlier in
                    // the pass skips this and ends the loop through the catch.
                    startDate = startDate.AddDays(1);
                }
            }
            catch (Exception ex)
            {
                AppLog.Log.Error("", ex);
            }
            return retList;
        }

        /// <summary>
        /// Writes one line per night work row: employee number, date as yyyyMMdd, the configured
        /// night work code, then the hours as a two-decimal number left-padded with zeros to ten
        /// characters.
        /// </summary>
        public void generateFileNightWork(string fileName, List<SapNightWork> data)
        {
            StreamWriter writer = File.CreateText(fileName);

            foreach (SapNightWork sapExtra in data)
            {
                string registo = "";
                registo += sapExtra.RhEmployeeNumber;
                // The row's Date is written with the invariant culture by `getNightWork` and is
                // reduced here to its day digits.
                if (DateTime.TryParse(sapExtra.Date, out var dateParsed))
                {
                    registo += dateParsed.ToString("yyyyMMdd");
                }
                else
                {
                    registo += sapExtra.Date;
                }

                registo += sapExtra.Code;

                // Unlike the extra hour quantity, this format uses the current culture, so the
                // decimal separator follows the culture the export runs under. For example, 1.5
                // hours becomes "1.50" before padding.
                string quantity = string.Format("{0:0.00}", Math.Round(Conversions.GetDouble(sapExtra.Hours, 0), 2));
                // "1.50" becomes "0000001.50". Strings already ten characters or longer are left
                // unchanged.
                while (quantity.Length < 10)
                {
                    quantity = "0" + quantity;
                }

                registo += quantity;

                writer.WriteLine(registo);
            }

            if (writer != null) writer.Close();
        }
    }
}
