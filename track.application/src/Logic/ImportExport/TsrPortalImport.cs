/*
 * Reads two XML exports into staging DataTables and then commits those rows through the CRUD
 * service as schedules, breaks, profiles and month rosters. A caller creates a table with
 * CreateDailyPlansTable or CreateWorkPlansTable, fills it with the matching Parse method, and
 * passes it to CommitDailyPlans or CommitWorkPlans. ParseWorkPlansXml looks up each schedule name
 * when it parses, so a schedule added by CommitDailyPlans after that parse is not seen by the rows
 * already read, and those rows keep "0". CommitWorkPlans rejects such rows. AddOrUpdateSchedule
 * and ApplyDays are shared helpers, and each commit that gets to its end writes one system audit
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Xml;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using track.infrastructure.logging;
using track.resources.Resources.Localization;


using track.application.Interfaces;
namespace track.application.Logic.ImportExport
{
    // ========================================================================
    // TsrPortalImport — Port puro da camada TSR (sem System.Windows.Forms)
    //
    // Regras de negócio implementadas aqui:
    //
    // PlanosDiário (HorárioTrabalho.xml):
    //   - Lê XML e extrai horários de entrada/saída por turno
    //   - Filtra turnos sem horas definidas (todos = data de referência)
    //   - Se turno sem intervalo (h3=h4=data de referência): usa h1→h2 como entry/exit
    //   - Caso contrário: calcula horas trabalhadas entre h1→h2 + h3→h4
    //   - Deleta intervalos do schedule antes de criar o novo
    //
    // PlanosTrabalho (PlanosTrabalho.xml):
    //   - Lê XML e resolve funcionário pelo número
    //   - Se funcionário não existe → erro, não importa
    //   - Se funcionário tem o perfil normal → cria perfil custom
    //   - Para cada funcionário: acumula dias por mês/ano
    //   - Cria/atualiza MonthScheduleDto + ProfileMonthScheduleDto
    //
    // Nota: parsing de XML é compatível .NET Standard 2.0 (sem frameworkDependency
    //       para estes namespaces — System.Xml e System.Data já são standard)
    // ========================================================================
    public static class TsrPortalImport
    {
        /// <summary>
        /// Day slot used for every day the work-plan rows don't set. ApplyDays passes each slot to
        /// Guid.Parse, so this string must be a valid Guid.
        /// </summary>
        private static readonly string DefaultDayScheduleId = AppIdentifiers.idSchedules.ToString(); // ID do schedule "normal" — fallback para dias sem plano

        // =====================================================================
        // DailyPlans (Horário de trabalho)
        // =====================================================================

        // cria a o DataTable dos importados dos horarios
        public static DataTable CreateDailyPlansTable()
        {
            // ParseDailyPlansXml adds rows by position in the order id, name, h1, h2, h3, h4, and
            // CommitDailyPlans reads them back by column name, so any change to the names or order
            // must be made in both places.
            return new DataTable
            {
                Columns =
                {
                    { "id",    typeof(int) },
                    { "name",  typeof(string) },
                    { "h1",    typeof(DateTime) },
                    { "h2",    typeof(DateTime) },
                    { "h3",    typeof(DateTime) },
                    { "h4",    typeof(DateTime) },
                }
            };
        }

        /// <summary>
        /// The employee column holds the employee number as an invariant-culture string, and
        /// CommitWorkPlans converts it back with Convert.ToInt32. The idSchedule column holds a
        /// schedule Guid string, or "0" when no schedule with that name was found.
        /// </summary>
        public static DataTable CreateWorkPlansTable()
        {
            return new DataTable
            {
                Columns =
               {
                    { "id",    typeof(int) },
                    { "year",  typeof(int) },
                    { "month",  typeof(int) },
                    { "day",  typeof(int) },
                    { "employee",  typeof(string) },
                    { "emplName",  typeof(string) },
                    { "schedule",  typeof(string) },
                    { "idSchedule",  typeof(string) },
                }
            };
        }

        // Lê ficheiro de dailyplans HorarioTrabalho.xml
        public static void ParseDailyPlansXml(string path, DataTable target)
        {
            // Clearing the table first means each parse replaces what the table held instead of
            // adding to it.
            target.Rows.Clear();

            // The reader keeps the file open until the using block ends, including after an
            // exception that is caught inside the loop.
            using (XmlTextReader reader = new XmlTextReader(path))
            {
                // A null resolver stops the reader from fetching external DTDs or entities that
                // the file refers to.
                reader.XmlResolver = null;
                // Shift names are compared without regard to case and only the first occurrence is
                // kept, so with "M1" followed by "m1" only the first row is stored.
                HashSet<string> schedulesNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // id goes up for every record whose four times parse, including records later
                // dropped as empty or duplicate, so the ids in the table can have gaps.
                int id = 0;
                while (reader.Read())
                {
                    // Only a start tag named "Chorários" begins a record. The outer loop skips
                    // every other node.
                    if (reader.NodeType != XmlNodeType.Element || reader.Name != "Chorários") continue;

                    try
                    {
                        // The two reads move from the record's start tag past one node in between,
                        // normally indentation whitespace, onto the first child. If the layout
                        // differs, the name check below drops the record.
                        reader.Read(); reader.Read(); // read Tag and Value
                        // Each mismatch leaves the reader where it stands and goes back to the
                        // outer loop, which then searches forward for the next record start tag.
                        if (reader.Name != "CódigoSectTurno") continue;
                        // ReadElementContentAs* leaves the reader on the node after the end tag,
                        // so the single Read() before each later check steps over the whitespace
                        // to the next sibling element.
                        string name = reader.ReadElementContentAsString();
                        DateTime h1 = new DateTime();
                        DateTime h2 = new DateTime();
                        DateTime h3 = new DateTime();
                        DateTime h4 = new DateTime();

                        reader.Read();
                        if (reader.Name != "Expr1") continue;
                        // The Expr elements must hold text that ReadElementContentAsDateTime
                        // accepts. Any other value throws, and the catch below logs the error and
                        // skips the record.
                        h1 = reader.ReadElementContentAsDateTime();

                        reader.Read();
                        if (reader.Name != "Expr2") continue;
                        h2 = reader.ReadElementContentAsDateTime();

                        reader.Read();
                        if (reader.Name != "Expr3") continue;
                        h3 = reader.ReadElementContentAsDateTime();

                        reader.Read();
                        if (reader.Name != "Expr4") continue;
                        h4 = reader.ReadElementContentAsDateTime();
                        id++;
                        // Midnight of h4's own date counts as "no time". A record whose four
                        // values all equal that midnight carries no hours and is not stored.
                        DateTime todayDate = new DateTime(h4.Year, h4.Month, h4.Day);
                        if (h1 == todayDate && h2 == todayDate && h3 == todayDate && h4 == todayDate) continue;
                        // HashSet.Add returns false for a name already seen, so later duplicates
                        // are dropped after their id has been counted.
                        if (!schedulesNames.Add(name)) continue;
                        target.Rows.Add(id, name, h1, h2, h3, h4);
                    }
                    catch (Exception e)
                    {
                        // An error in one record is logged and the loop goes on with the next
                        // node, so one bad record doesn't stop the whole file.
                        AppLog.Log.Error($"TsrPortalImport.ParseDailyPlansXml", e);
                    }
                }
            }
        }

        // lê ficheiro de PlanosTrabalho.xml
        public static void ParseWorkPlansXml(string path, DataTable target, ILogicContext logic)
        {
            target.Rows.Clear();
            using (XmlTextReader reader = new XmlTextReader(path))
            {
                reader.XmlResolver = null;
                int id = 0;
                while (reader.Read())
                {
                    // Work-plan records begin at "Consulta2" start tags. They are read with the
                    // same fixed sibling order and skip-on-mismatch pattern as the daily plans.
                    if (reader.NodeType != XmlNodeType.Element || reader.Name != "Consulta2") continue;

                    try
                    {
                        reader.Read(); reader.Read(); // read Tag and Value
                        if (reader.Name != "Ano") continue;
                        int year = reader.ReadElementContentAsInt();

                        int month = 0;
                        int day = 0;
                        int empNumber = 0;
                        string scheduleName = string.Empty;

                        reader.Read();
                        if (reader.Name != "Mês") continue;
                        month = reader.ReadElementContentAsInt();

                        reader.Read();
                        if (reader.Name != "Dia") continue;
                        day = reader.ReadElementContentAsInt();

                        // Five reads step over a fixed number of nodes between Dia and CódigoFunc.
                        // Any extra or missing node there makes the name check fail and the record
                        // is skipped.
                        reader.Read(); reader.Read(); reader.Read(); reader.Read(); reader.Read();
                        if (reader.Name != "CódigoFunc") continue;
                        empNumber = reader.ReadElementContentAsInt();

                        reader.Read();
                        if (reader.Name != "CódigoSectTurno") continue;
                        scheduleName = reader.ReadElementContentAsString();

                        DateTime h1 = new DateTime();
                        DateTime h2 = new DateTime();
                        DateTime h3 = new DateTime();
                        DateTime h4 = new DateTime();

                        reader.Read();
                        if (reader.Name != "Expr1") continue;
                        h1 = reader.ReadElementContentAsDateTime();

                        reader.Read();
                        if (reader.Name != "Expr2") continue;
                        h2 = reader.ReadElementContentAsDateTime();

                        reader.Read();
                        if (reader.Name != "Expr3") continue;
                        h3 = reader.ReadElementContentAsDateTime();

                        reader.Read();
                        if (reader.Name != "Expr4") continue;
                        h4 = reader.ReadElementContentAsDateTime();
                        id++;

                        // Fallback values kept when a lookup fails: the resource placeholder for
                        // the name, and "0" for the schedule, which CommitWorkPlans treats as an
                        // unresolved plan.
                        string emplName = Resx.NotFoundF;
                        string scheduleId = "0";
                        // The employee is matched by Number among records without DeletedAt, and
                        // the first match is used. The schedule below is matched by Name in the
                        // same way.
                        EmployeeDto empl = logic.CrudService.GetByColumn<EmployeeDto>(empNumber.ToString(CultureInfo.InvariantCulture), "Number")
                                                            .Where(e => !e.DeletedAt.HasValue).FirstOrDefault();
                        if (empl != null) emplName = empl.Name ?? string.Empty;
                        ScheduleDto schedule = logic.CrudService.GetByColumn<ScheduleDto>(scheduleName, "Name").FirstOrDefault();
                        if (schedule != null) scheduleId = schedule.IdSchedules.ToString();

                        // The empty-time check runs after both lookups, so records that are
                        // skipped still cost two queries.
                        DateTime todayDate = new DateTime(h4.Year, h4.Month, h4.Day);
                        if (h1 == todayDate && h2 == todayDate && h3 == todayDate && h4 == todayDate) continue;

                        target.Rows.Add(id, year, month, day, empNumber.ToString(CultureInfo.InvariantCulture), emplName, scheduleName, scheduleId);
                    }
                    catch (Exception e)
                    {
                        AppLog.Log.Error($"TsrPortalImport.ParseWorkPlansXml", e);
                    }
                }
            }
        }

        // =====================================================================
        // COMMIT — DailyPlans
        // =====================================================================

        public static void CommitDailyPlans(ILogicContext logic, DataTable dt)
        {
            // A null or empty table returns at once, and no audit entry is written.
            if (dt == null || dt.Rows.Count == 0) return;

            // default(DateTime) fills the start/stop window fields and the duration of the break.
            DateTime nullDate = new DateTime();

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string name = dt.Rows[i]["name"].ToString() ?? string.Empty;
                DateTime h1 = Convert.ToDateTime(dt.Rows[i]["h1"]);
                DateTime h2 = Convert.ToDateTime(dt.Rows[i]["h2"]);
                DateTime h3 = Convert.ToDateTime(dt.Rows[i]["h3"]);
                DateTime h4 = Convert.ToDateTime(dt.Rows[i]["h4"]);

                // Here the "no time" marker is midnight of h1's date, and h3 and h4 are compared
                // against it to spot a shift without a break.
                DateTime todayDate = new DateTime(h1.Year, h1.Month, h1.Day, 0, 0, 0);
                if (h1 == todayDate && h2 == todayDate && h3 == todayDate && h4 == todayDate) continue; // todos vazios

                if (h3 == todayDate && h4 == todayDate)
                {
                    // Apenas entrada/saída — sem intervalo
                    if (h1 > h2) h1 = h1.AddDays(-1); // saída no dia seguinte
                    // Overnight example: h1 22:00 and h2 06:00 on the same date; h1 > h2, so h1
                    // moves back one day and h2 - h1 gives 8 hours.
                    TimeSpan horasTrabalho = h2 - h1;

                    // Only the time of day carries the duration, on the fixed date 1800-01-01.
                    // TimeSpan.Hours leaves out whole days, so a total of 24 hours or more keeps
                    // only the remainder.
                    AddOrUpdateSchedule(logic, name, new DateTime(1800, 1, 1, horasTrabalho.Hours, horasTrabalho.Minutes, horasTrabalho.Seconds),
                        h1, h2, nullDate, nullDate, nullDate, nullDate, false);
                }
                else
                {
                    // Com intervalo
                    if (h1 > h2) h1 = h1.AddDays(-1);
                    // Example: 08:00–12:00 and 13:00–17:00 give d1 = 4h and d2 = 4h, a total of
                    // 8h. The schedule gets entry 08:00 and exit 17:00, and the 12:00–13:00 gap
                    // becomes the break below.
                    TimeSpan d1 = h2 - h1;

                    if (h3 > h4) h3 = h3.AddDays(-1);
                    TimeSpan d2 = h4 - h3;

                    TimeSpan totalTrabalho = d1 + d2;

                    // The returned ID is a Guid string, and the Guid.Parse calls below depend on
                    // that.
                    string scheduleId = AddOrUpdateSchedule(logic, name,
                        new DateTime(1800, 1, 1, totalTrabalho.Hours, totalTrabalho.Minutes, totalTrabalho.Seconds),
                        h1, h4, nullDate, nullDate, nullDate, nullDate, false);

                    // criar intervalo entre h2 e h3
                    List<BreakDto> breaks = logic.CrudService.GetByColumn<BreakDto>(Guid.Parse(scheduleId), "IdSchedules").OrderBy<BreakDto, DateTime>(b => b.ExitHour).ToList();
                    // Existing breaks of this schedule are removed before the new one is added, so
                    // importing the same file again leaves one break. The link rows are deleted by
                    // IdSchedules first, then each break is deleted by its own ID.
                    if (breaks.Count != 0)
                    {
                        logic.CrudService.DeleteByColumn<ScheduleBreakDto>(Guid.Parse(scheduleId), "IdSchedules");
                        foreach (BreakDto sb in breaks) // deletar Breacks
                            logic.CrudService.Delete<BreakDto>(sb.IdBreaks);
                    }
                    // The break stores h2 as EntryHour and h3 as ExitHour, the gap between the two
                    // worked spans. After Add, its IdBreaks is used to create the link row.
                    BreakDto br = new BreakDto
                    {
                        IdSchedules = Guid.Parse(scheduleId),
                        BreakType = AppIdentifiers.idBreakType,
                        Duration = nullDate,
                        EntryHour = h2,
                        ExitHour = h3,
                        StartExitHour = nullDate,
                        StopExitHour = nullDate,
                        StartEntryHour = nullDate,
                        StopEntryHour = nullDate,
                        CountToRemoveLunchHour = true,
                        ProccessTimeAndMovs = false,
                    };
                    logic.CrudService.Add(br);
                    logic.CrudService.Add(new ScheduleBreakDto { IdSchedules = Guid.Parse(scheduleId), IdBreaks = br.IdBreaks });
                }
            }

            // The audit text lists every row's name, including rows skipped above as empty, joined
            // by " ; " with a trailing separator: rows "A" and "B" give "A ; B ; ".
            string names = string.Join(" ; ", dt.Rows.Cast<DataRow>()
                                                      .Select(r => r["name"]?.ToString())
                                                      .Where(s => !string.IsNullOrEmpty(s))) + " ; ";
            string desc = string.Format(Resx.ImportDailyPlans, names);
            // The audit entry is credited to the current logged-in user, with the source "Portal".
            logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, desc, desc, desc, desc, logic.EmployeeDetails.User.IdUsers, "Portal");
        }

        // =====================================================================
        // COMMIT — PlanosTrabalho
        // =====================================================================

        public static (bool Sucess, string Message) CommitWorkPlans(ILogicContext logic, DataTable dt)
        {
            if (dt == null || dt.Rows.Count == 0)
                return (false, Resx.ThereAreNoPlansToImportWorkPleaseViewTheFirst);

            // Agrupar as linhas por funcionário
            Dictionary<int, DataTable> employeeGroups = new Dictionary<int, DataTable>();
            // For each employee number seen for the first time, the whole table is scanned and the
            // matching rows are copied into a clone with the same columns. Later rows of that
            // employee find the key already present and are not copied again.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int empNum = Convert.ToInt32(dt.Rows[i]["employee"]);
                if (!employeeGroups.ContainsKey(empNum))
                {
                    DataTable group = dt.Clone();
                    foreach (DataRow dr in dt.Rows)
                        if (Convert.ToInt32(dr["employee"]) == empNum)
                            group.ImportRow(dr);
                    employeeGroups[empNum] = group;
                }
            }

            // Verificar perfis
            string defProfile = AppIdentifiers.idProfile.ToString(); // Perfil normal

            // This first pass checks every employee and sets up profiles before any day is
            // written. It returns at the first missing employee, and profiles already created for
            // earlier employees stay in place.
            foreach (KeyValuePair<int, DataTable> kv in employeeGroups)
            {
                int empNum = kv.Key;
                EmployeeDto empl = logic.CrudService.GetByColumn<EmployeeDto>(empNum.ToString(CultureInfo.InvariantCulture), "Number")
                                                      .Where(e => !e.DeletedAt.HasValue).FirstOrDefault();

                if (empl == null)
                    return (false, Resx.ThereAreNotAddedToTheEmployeeApplicationAddThemOrElemineThemFromTheList);

                Guid idEmpl = empl.IdEmployees;
                // The current assignment is the first one whose DataInit is on or before now and
                // whose DataEnd is on or after now.
                EmployeeProfileDto profileDto = logic.CrudService.GetByFilters<EmployeeProfileDto>(new[] { CrudFilter.Equal("IdEmployee", idEmpl), CrudFilter.LessThanOrEqual("DataInit", DateTime.Now), CrudFilter.GreaterThanOrEqual("DataEnd", DateTime.Now) }).FirstOrDefault();

                // "-1" means no current assignment. The condition below treats it the same as the
                // shared default profile.
                string profileID = profileDto == null ? "-1" : profileDto.IdProfile.ToString();

                // Employees whose current profile is the default one, or who have none ("-1"), get
                // a new profile named after their employee number. The month rosters written below
                // are then tied to that profile and not to the shared default one.
                if (string.Equals(profileID, defProfile, StringComparison.OrdinalIgnoreCase) || profileID == "-1")
                {
                    // Criar perfil custom
                    profileID = logic.Core.AddProfileDto(empNum.ToString(CultureInfo.InvariantCulture), "TSR Import", "", "", true, true).IdProfile.ToString();

                    // The new profile's ID string is compared with these sentinel strings, and a
                    // match stops the commit with a generic error.
                    if ((profileID == "1") || (profileID == "0") || (profileID == "-1"))
                        return (false, Resx.ErrorFoundPleaseContactTheAdministrator);

                    // failId stays -1 when the employee cannot be loaded again. The assignment row
                    // below is still added before the method returns the error.
                    int failId = -1;

                    EmployeeDto employeeDto = logic.CrudService.Get<EmployeeDto>(idEmpl);
                    if (employeeDto != null)
                    {
                        employeeDto.IdProfile = Guid.Parse(profileID); // alterar o id de perfil no employee
                        logic.CrudService.Update(employeeDto);
                        failId = 1;
                    }

                    // The assignment runs from 1900 to 2100, so the second pass's profile lookup
                    // for any imported month falls inside its range.
                    EmployeeProfileDto epDto = new EmployeeProfileDto
                    {
                        IdEmployee = idEmpl,
                        IdProfile = Guid.Parse(profileID),
                        DataInit = new DateTime(1900, 1, 1),
                        DataEnd = new DateTime(2100, 1, 1)
                    };
                    logic.CrudService.Add(epDto);

                    if (failId == -1)
                        return (false, Resx.ErrorFoundPleaseContactTheAdministrator);
                }
            }

            // Importar dias de trabalho
            foreach (KeyValuePair<int, DataTable> kv in employeeGroups)
            {
                int empNum = kv.Key;
                DataTable empRows = kv.Value;

                // The second pass loads each employee again and skips one that is no longer found.
                EmployeeDto empl = logic.CrudService.GetByColumn<EmployeeDto>(empNum.ToString(CultureInfo.InvariantCulture), "Number").Where(e => !e.DeletedAt.HasValue).FirstOrDefault();
                if (empl == null) continue;

                Guid idEmployee = empl.IdEmployees;

                // Mês/ano deste funcionário e schedule por dia (1..31)
                int month = 0;
                // Zero means "not fixed yet". The first accepted row sets the year and month for
                // this employee's roster.
                int year = 0;
                Dictionary<int, string> daySchedule = new Dictionary<int, string>();
                // Days 1 to 31 are filled in first so that ApplyDays always finds 31 keys. Days
                // without a row, including days 29–31 of shorter months, get the default schedule.
                for (int d = 1; d <= 31; d++)
                {
                    daySchedule[d] = DefaultDayScheduleId;
                }

                for (int i = 0; i < empRows.Rows.Count; i++)
                {
                    int rowEmployee = Convert.ToInt32(empRows.Rows[i]["employee"]);
                    int rowYear = Convert.ToInt32(empRows.Rows[i]["year"]);
                    int rowMonth = Convert.ToInt32(empRows.Rows[i]["month"]);
                    int day = Convert.ToInt32(empRows.Rows[i]["day"]);
                    string idSchedule = empRows.Rows[i]["idSchedule"].ToString() ?? "0";

                    // An unresolved schedule stops the whole commit with a message that names it.
                    // Rosters already written for earlier employees in this loop remain.
                    if (idSchedule == "0")
                    {
                        string scheduleId = empRows.Rows[i]["schedule"]?.ToString() ?? string.Empty;
                        return (false, $"{Resx.TheDailyPlanWithTheName} {scheduleId} {Resx.OtFoundPleaseAddIt}");
                    }

                    // Every row in a group has the group's employee number, so this check always
                    // passes.
                    if (empNum != rowEmployee) continue;

                    // Only the first row's year and month are imported, and rows for any other
                    // month are ignored. With March rows followed by April rows, only March is
                    // written.
                    if (year == 0) year = rowYear;
                    else if (year != rowYear) continue;

                    if (month == 0) month = rowMonth;
                    else if (month != rowMonth) continue;

                    // When a day appears twice, the later row's schedule wins.
                    daySchedule[day] = idSchedule;
                }

                // Verificar perfil e criar no banco de dados
                EmployeeProfileDto profileDto = logic.CrudService.GetByFilters<EmployeeProfileDto>(new[] { CrudFilter.Equal("IdEmployee", idEmployee), CrudFilter.LessThanOrEqual("DataInit", new DateTime(year, month, 1)), CrudFilter.GreaterThanOrEqual("DataEnd", new DateTime(year, month, 1)) }).FirstOrDefault();

                // The profile is the one valid on the first day of the imported month. "-1" is not
                // a Guid, so TryParse fails and the commit stops.
                string profileID = profileDto == null ? "-1" : profileDto.IdProfile.ToString();

                if (!Guid.TryParse(profileID, out Guid idProfile))
                    return (false, Resx.ErrorFoundPleaseContactTheAdministrator);

                // Verificar se existe o MonthSchedule
                string monthScheduleID = "0";

                // An existing roster link for this profile, month and year is reused, and all 31
                // day slots of the linked MonthScheduleDto are overwritten.
                ProfileMonthScheduleDto pms = logic.CrudService.GetByFilters<ProfileMonthScheduleDto>(new[] { CrudFilter.Equal("IdProfile", idProfile), CrudFilter.Equal("Month", month), CrudFilter.Equal("Year", year) }).FirstOrDefault();
                if (pms != null)
                {
                    monthScheduleID = pms.IdMonthSchedules.ToString();
                    MonthScheduleDto msDtoEx = logic.CrudService.Get<MonthScheduleDto>(Guid.Parse(monthScheduleID));
                    if (msDtoEx != null)
                    {
                        ApplyDays(msDtoEx, daySchedule);
                        logic.CrudService.Update(msDtoEx);
                    }
                }

                // "0" means no link was found. If a link exists but its MonthScheduleDto cannot be
                // loaded, the ID is already set and no new roster is created.
                if (monthScheduleID == "0")
                {
                    MonthScheduleDto msDtoNew = new MonthScheduleDto();
                    ApplyDays(msDtoNew, daySchedule);
                    logic.CrudService.Add(msDtoNew);
                    // The new roster's ID is read after Add and then stored in the link row below.
                    monthScheduleID = msDtoNew.IdMonthSchedules.ToString();

                    if (monthScheduleID == "0" || monthScheduleID == "-1")
                        return (false, Resx.ErrorInsertingDataInTheDatabasePleaseContactTheAdministrator);

                    // The link row ties the new roster to the profile for this year and month, and
                    // a later import of the same month finds it through this link.
                    ProfileMonthScheduleDto newPmsDto = new ProfileMonthScheduleDto
                    {
                        Year = year,
                        Month = month,
                        IdProfile = idProfile,
                        IdMonthSchedules = Guid.Parse(monthScheduleID)
                    };
                    logic.CrudService.Add(newPmsDto);
                }
            }

            // Auditoria
            string empNums = string.Join(" ; ", dt.Rows.Cast<DataRow>()
                                                        .Select(r => r["employee"]?.ToString())
                                                        .Where(s => !string.IsNullOrEmpty(s))) + " ; ";
            // The employee list has one entry per imported row, so two rows for 12 and one for 15
            // give "12 ; 12 ; 15 ; ".
            string desc = string.Format(Resx.ImportDailyWorks, empNums);
            logic.Core.addSystemAudit(AppIdentifiers.idSystemAuditTypeAction, desc, desc, desc, desc, logic.EmployeeDetails.User.IdUsers, "Portal");

            // Success is returned only after every employee's roster and the audit entry have been
            // written.
            return (true, string.Empty);
        }

        // =====================================================================
        // Métodos private helpers
        // =====================================================================

        // Atualiza a MonthSchedule com os IDs de DailySchedule por dia
        private static void ApplyDays(MonthScheduleDto ms, Dictionary<int, string> daySchedules)
        {
            // Guid.Parse throws on any value that is not a Guid. CommitWorkPlans rejects "0"
            // before calling this, so each slot holds the default ID or a resolved schedule ID.
            ms.Day1 = Guid.Parse(daySchedules[1]);
            ms.Day2 = Guid.Parse(daySchedules[2]);
            ms.Day3 = Guid.Parse(daySchedules[3]);
            ms.Day4 = Guid.Parse(daySchedules[4]);
            ms.Day5 = Guid.Parse(daySchedules[5]);
            ms.Day6 = Guid.Parse(daySchedules[6]);
            ms.Day7 = Guid.Parse(daySchedules[7]);
            ms.Day8 = Guid.Parse(daySchedules[8]);
            ms.Day9 = Guid.Parse(daySchedules[9]);
            ms.Day10 = Guid.Parse(daySchedules[10]);
            ms.Day11 = Guid.Parse(daySchedules[11]);
            ms.Day12 = Guid.Parse(daySchedules[12]);
            ms.Day13 = Guid.Parse(daySchedules[13]);
            ms.Day14 = Guid.Parse(daySchedules[14]);
            ms.Day15 = Guid.Parse(daySchedules[15]);
            ms.Day16 = Guid.Parse(daySchedules[16]);
            ms.Day17 = Guid.Parse(daySchedules[17]);
            ms.Day18 = Guid.Parse(daySchedules[18]);
            ms.Day19 = Guid.Parse(daySchedules[19]);
            ms.Day20 = Guid.Parse(daySchedules[20]);
            ms.Day21 = Guid.Parse(daySchedules[21]);
            ms.Day22 = Guid.Parse(daySchedules[22]);
            ms.Day23 = Guid.Parse(daySchedules[23]);
            ms.Day24 = Guid.Parse(daySchedules[24]);
            ms.Day25 = Guid.Parse(daySchedules[25]);
            ms.Day26 = Guid.Parse(daySchedules[26]);
            ms.Day27 = Guid.Parse(daySchedules[27]);
            ms.Day28 = Guid.Parse(daySchedules[28]);
            ms.Day29 = Guid.Parse(daySchedules[29]);
            ms.Day30 = Guid.Parse(daySchedules[30]);
            ms.Day31 = Guid.Parse(daySchedules[31]);
        }

        // Adiciona ou atualiza um ScheduleDto diretamente por CRUD
        // Devolve o ID do schedule
        private static string AddOrUpdateSchedule(ILogicContext logic, string scheduleName, DateTime workHours,
            DateTime entryHour, DateTime exitHour,
            DateTime startEntryHour, DateTime stopEntryHour,
            DateTime startExitHour, DateTime stopExitHour,
            bool isIsento)
        {
            // Unlike CommitDailyPlans, nullDate here is today's midnight, and it fills the
            // fixed-period, tolerance and minimum-month fields.
            DateTime nullDate = DateTime.Now.Date;
            // The schedule is matched by exact Name and the first match is used. This is the same
            // lookup ParseWorkPlansXml uses to resolve IDs.
            ScheduleDto? other = logic.CrudService.GetByColumn<ScheduleDto>(scheduleName, "Name").FirstOrDefault();

            if (other != null)
            {
                // The update path overwrites every field, including colors, flags and tolerances,
                // so changes made by hand to an imported schedule are reset on the next import.
                string scheduleId = other.IdSchedules.ToString();
                // Atualizar
                ScheduleDto? sDto = logic.CrudService.Get<ScheduleDto>(Guid.Parse(scheduleId));
                if (sDto != null)
                {
                    sDto.Name = scheduleName;
                    sDto.MinWorkHours = workHours;
                    sDto.EntryHour = entryHour;
                    sDto.ExitHour = exitHour;
                    sDto.StartEntryHour = startEntryHour;
                    sDto.StopEntryHour = stopEntryHour;
                    sDto.StartExitHour = startExitHour;
                    sDto.StopExitHour = stopExitHour;
                    sDto.Isento = isIsento;
                    sDto.Color = "White";
                    sDto.MinEmpQuant = 1;
                    sDto.MaxEmpQuant = 1;
                    sDto.Abbreviation = string.Empty;
                    sDto.TextColor = "Black";
                    sDto.IgnoreBreakHours = false;
                    sDto.WeekSchedule = false;
                    sDto.MinWeekWorkHours = new DateTime();
                    // HourToChangeDay and IsentoBreakTime are set to midnight of the day the
                    // import runs.
                    sDto.HourToChangeDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                    sDto.StartPreviousDay = false;
                    sDto.Code = string.Empty;
                    sDto.IsentoBreakTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                    sDto.Fixed1 = false;
                    sDto.FixedStart1 = nullDate;
                    sDto.FixedStop1 = nullDate;
                    sDto.Fixed2 = false;
                    sDto.FixedStart2 = nullDate;
                    sDto.FixedStop2 = nullDate;
                    sDto.NotDiscountBreakIfWorkLessThan = nullDate;
                    sDto.AvailableToAllDepartments = true;
                    sDto.Enabled = true;
                    sDto.WeeklyComplementaryBreak = false;
                    sDto.WeeklyRequiredBreak = false;
                    sDto.ToleranceWeekIsento = nullDate;
                    sDto.MonthIsento = false;
                    sDto.MinMonthWorkHours = nullDate;
                    sDto.ToleranceMonthIsento = nullDate;
                    sDto.CountAsNightHours = false;
                    logic.CrudService.Update(sDto);
                }
                // The existing ID is returned even when loading the record again fails, so
                // CommitDailyPlans still replaces the breaks of that ID.
                return scheduleId;
            }
            else
            {
                // The create path sets the same defaults as the update path, so any new default
                // must be added in both places.
                ScheduleDto dto = new ScheduleDto
                {
                    Name = scheduleName,
                    MinWorkHours = workHours,
                    EntryHour = entryHour,
                    ExitHour = exitHour,
                    StartEntryHour = startEntryHour,
                    StopEntryHour = stopEntryHour,
                    StartExitHour = startExitHour,
                    StopExitHour = stopExitHour,
                    Isento = isIsento,
                    Color = "White",
                    MinEmpQuant = 1,
                    MaxEmpQuant = 1,
                    Abbreviation = string.Empty,
                    TextColor = "Black",
                    IgnoreBreakHours = false,
                    WeekSchedule = false,
                    MinWeekWorkHours = new DateTime(),
                    HourToChangeDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0),
                    StartPreviousDay = false,
                    Code = string.Empty,
                    IsentoBreakTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0),
                    Fixed1 = false,
                    FixedStart1 = nullDate,
                    FixedStop1 = nullDate,
                    Fixed2 = false,
                    FixedStart2 = nullDate,
                    FixedStop2 = nullDate,
                    NotDiscountBreakIfWorkLessThan = nullDate,
                    AvailableToAllDepartments = true,
                    Enabled = true,
                    WeeklyComplementaryBreak = false,
                    WeeklyRequiredBreak = false,
                    ToleranceWeekIsento = nullDate,
                    MonthIsento = false,
                    MinMonthWorkHours = nullDate,
                    ToleranceMonthIsento = nullDate,
                    CountAsNightHours = false,
                };
                logic.CrudService.Add(dto);
                // The ID is read from the DTO after Add and becomes the value that
                // CommitDailyPlans parses as a Guid.
                return dto.IdSchedules.ToString();
            }
        }
    }
}
