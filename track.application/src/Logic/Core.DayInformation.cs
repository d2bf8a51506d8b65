/*
 * Builds the attendance picture for one day and saves daily statistics. LoadDayInformation first
 * matches holidays. When the day is not a holiday, or holidays are ignored, it collects the
 * employees on vacation, on absence and with system faults, then passes the day's profile
 * schedules to LoadDateSchedulesInfo. That method assigns each profile's employees to a schedule,
 * moves employees who have a schedule change to the change's target schedule, and attaches timed
 * operations to each schedule. Every CoreSchedules built takes its id from the shared
 * idCoreSchedulesCount counter, which is only incremented, so ids keep growing across calls;
 * addStatisticsToDB separately turns employee lists into strings and inserts or overwrites the
 * current day's statistics row.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using track.application.Dtos.Aggregates;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Models;
using track.domain;
using track.domain.Constants;
using track.domain.Entities;

#endregion

namespace track.application.Logic
{
    public partial class Core
    {
        #region Graphic Interface Variables

        /// <summary>
        /// None of these lists are read by the methods in this part; inside addStatisticsToDB,
        /// parameters with the same names hide these properties.
        /// </summary>
        public ArrayList EmployeesONBREAK { get; set; }
        public ArrayList EmployeesEXTRAHOURS { get; set; }
        public ArrayList EmployeesOthers { get; set; }
        public ArrayList EmployeesVACANCIES { get; set; }
        public ArrayList EmployeesABCENSES { get; set; }
        #endregion

        #region Core

        /// <summary>
        /// Returns a DaysInformation for the given date. On a holiday, unless IgnoreHolidays is
        /// set, only the date and HolidaysList are filled in, and no employee or schedule data is
        /// loaded.
        /// </summary>
        public DaysInformation LoadDayInformation(DateTime date)
        {
            DaysInformation res = new DaysInformation(date);

            // A holiday matches on day and month; it must also match the year unless it is Fixed,
            // in which case it recurs every year.
            res.HolidaysList = _logic.AuxiliarTables.Holidays.
                Where(x => x.Day == date.Day && x.Month == date.Month && (x.Year == date.Year || x.Fixed)).ToList();


            // Either no holiday matched, or the parameters say holidays do not block the normal
            // day processing.
            if (res.HolidaysList.Count == 0 || _logic.Parameters.ParametersDto.IgnoreHolidays)
            {
                // Every known employee id is passed to the vacation and absence queries, so the
                // lookups cover the whole staff rather than only scheduled people.
                var ids = _logic.AuxiliarTables.Employees.Select(x => x.IdEmployees).ToList();

                // vacations
                DateTime start = date.Date;
                DateTime end = AppConstants.GetEndDay(date);

                // The vacation and absence queries both use the window from the start of the date
                // to the end that AppConstants.GetEndDay returns for it.
                var vacations = _logic.VacationRepository.GetVacationListDto(ids, start, end,1);

                if (vacations != null)
                {

                    // Ids are stored as strings, and the Contains check keeps each employee once
                    // even when several vacation records overlap the day.
                    ArrayList EmployeesOnVacations = new ArrayList();
                    foreach (VacationDto vacation in vacations)
                    {
                        // ArrayList.Contains compares the strings by value, so duplicate ids are
                        // skipped whichever record they come from.
                        if (!EmployeesOnVacations.Contains(vacation.IdEmployees.ToString()))
                        {
                            EmployeesOnVacations.Add(vacation.IdEmployees.ToString());
                        }
                    }
                    res.EmployeesOnVacations = EmployeesOnVacations;
                }

                // on absences 
               
                var absences = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(ids, start, end);
                // Each absence goes into exactly one of two lists: a system-fault reason puts the
                // employee into EmployeesFault, and any other reason puts them into
                // EmployeesOnAbsences. An employee with both kinds of record can appear in both
                // lists.
                if (absences != null)
                {

                    ArrayList EmployeesOnAbsences = new ArrayList();
                    ArrayList EmployeesFAULTS = new ArrayList();

                    foreach (AbsenceWithReasonDto absence in absences)
                    {
                        // The reason id alone decides the bucket; the absence's own fields are not
                        // checked.
                        if (!DomainLogicHelper.IsSystemFault(absence.Reason.IdReasons))
                        {
                            string idString = absence.Absence.IdEmployees.ToString();
                            if (!EmployeesOnAbsences.Contains(idString))
                            {
                                EmployeesOnAbsences.Add(idString);
                            }
                        }
                        else
                        {
                            string idString = absence.Absence.IdEmployees.ToString();
                            if (!EmployeesFAULTS.Contains(idString))
                            {
                                EmployeesFAULTS.Add(idString);
                            }
                        }
                    }

                    // Both lists are assigned only when the absence query returns non-null;
                    // otherwise res keeps whatever the constructor set.
                    res.EmployeesOnAbsences = EmployeesOnAbsences;
                    res.EmployeesFault = EmployeesFAULTS;
                }

                // Schedules loading
                List<ProfileScheduleForDateDto> dateSchedulesProfiles = _logic.ScheduleRepository.GetDateIdSchedules(date);

                // With no profile schedules for the date, LoadDateSchedulesInfo is skipped and
                // res.CoreSchedules is left untouched.
                if (dateSchedulesProfiles != null && dateSchedulesProfiles.Count > 0)
                {
                    res = LoadDateSchedulesInfo(dateSchedulesProfiles, res, date);
                }
                // This runs even when no profiles were found, so in that case Employees is built
                // from whatever CoreSchedules already holds.
                res.Employees = LoadAllEmployeesOnSchedules(res.CoreSchedules);
            }
            return res;
        }

        /// <summary>
        /// Flattens the employee lists of all schedules into one list, in schedule order. An
        /// employee listed under two schedules appears twice, and an element that is not a
        /// CoreSchedules throws InvalidCastException on the cast.
        /// </summary>
        private ArrayList LoadAllEmployeesOnSchedules(ArrayList coreSchedules)
        {
            ArrayList allEmployees = new ArrayList();

            for(int i = 0; i < coreSchedules.Count; ++i) {
                CoreSchedules schedules = (CoreSchedules) coreSchedules[i]; 
                // AddRange copies the elements, so later changes to a schedule's list do not alter
                // this result.
                allEmployees.AddRange(schedules.Employees);
            }
            return allEmployees;
        }
        /// <summary>
        /// Runs in two phases. First, each profile's employees are placed on that profile's
        /// schedule, and anyone with a schedule change for the day is set aside under the change's
        /// target schedule. Second, the set-aside employees are merged into an existing
        /// CoreSchedules with the target id, or a new one is created for them. It mutates and
        /// returns the same res it is given.
        /// </summary>
        public DaysInformation LoadDateSchedulesInfo(List<ProfileScheduleForDateDto> dateSchedulesProfiles, DaysInformation res, DateTime data)
        {
            // Maps a target schedule Guid to the ArrayList of employee Guids redirected there; it
            // is filled in phase one and read in phase two.
            Hashtable employeeWithSchedule = new Hashtable();

            for (int i = 0; i < dateSchedulesProfiles.Count; i++)
            {
                Guid idSchedule = dateSchedulesProfiles[i].IdSchedule;

                // Profiles whose schedule equals AppIdentifiers.idSchedules produce no
                // CoreSchedules and no redirects.
                if (idSchedule != AppIdentifiers.idSchedules)
                {
                    bool flag = false;

                    Guid idProfile = dateSchedulesProfiles[i].IdProfile;

                    // Employees of the profile as of the given date; an empty or null result skips
                    // the profile entirely.
                    List<Guid> idEmployees = _logic.ProfileRepository.GetEmployeeIdsByProfile(idProfile, data);

                    if (idEmployees != null && idEmployees.Count > 0)
                    {
                        // retirar os funcionarios que estão de ferias ou ausentes do dia
                        ArrayList scheduleEmployees = RemoveEmployeesOnAbsencesOrOnVacations(idEmployees, res.Date, flag);

                        // retirar os funcionarios que vão noutra folga 
                        ArrayList notHereEmployees = (ArrayList) scheduleEmployees.Clone();

                        // The loop walks the clone because Remove on scheduleEmployees shifts its
                        // indices; removing while indexing the same list would skip the element
                        // after each removal.
                        for (int j = 0; j < notHereEmployees.Count; j++)
                        {
                            Guid idEmployee = (Guid) notHereEmployees[j];

                            // Looks up changes for this employee on exactly res.Date with Status
                            // 1. When several exist, the one with the highest IdSchedulesChange is
                            // used.
                            List<ScheduleChangeDto> changes = _logic.CrudService
                                .GetByFilters<ScheduleChangeDto>(
                                    CrudFilter.Equal("IdEmployee", idEmployee),
                                    CrudFilter.Equal("Day", res.Date.Day),
                                    CrudFilter.Equal("Month", res.Date.Month),
                                    CrudFilter.Equal("Year", res.Date.Year),
                                    CrudFilter.Equal("Status", 1)
                                ).OrderByDescending(x => x.IdSchedulesChange).ToList();

                            // An employee with any matching change leaves this profile's schedule,
                            // even if the change points back to the same schedule.
                            if (changes != null && changes.Count > 0)
                            {
                                scheduleEmployees.Remove(notHereEmployees[j]);

                                // IdScheduleAfter of the selected change becomes the grouping key
                                // for phase two.
                                Guid idKey = changes[0].IdScheduleAfter;

                                // A Hashtable indexer returns null for a missing key, so this
                                // tests whether the target schedule already has a group.
                                if (employeeWithSchedule[idKey] == null)
                                {
                                    ArrayList employees = new ArrayList {idEmployee};
                                    employeeWithSchedule.Add(idKey, employees);
                                }
                                else
                                {
                                    ArrayList employees = (ArrayList) employeeWithSchedule[idKey];
                                    employees.Add(idEmployee);
                                    employeeWithSchedule[idKey] = employees;
                                }
                            }
                        }

                        //Adicinar os funcionarios
                        if (scheduleEmployees.Count > 0)
                        {
                            // The counter is bumped before use, so the first CoreSchedules built
                            // gets the counter value plus one.
                            idCoreSchedulesCount++;

                            CoreSchedules schedule =
                                new CoreSchedules(idCoreSchedulesCount, res.Date, idSchedule.ToString(), scheduleEmployees);
                            // If the ScheduleDto is not found, the schedule is still added, but
                            // without ScheduleDto, breaks or operations.
                            var dto = _logic.CrudService.Get<ScheduleDto>(idSchedule);
                            if(dto != null) {
                                schedule.ScheduleDto = dto;

                                // Breaks are ordered by ExitHour so consumers see them in time
                                // order.
                                List<BreakDto> breaks = _logic.CrudService.GetByColumn<BreakDto>(idSchedule, "IdSchedules")
                                    .OrderBy(b => b.ExitHour).ToList();
                                
                                schedule.BreaksDtoList = breaks;
                                ArrayList operations = new ArrayList();

                                // Isento schedules get an empty operations list, so no alarms or
                                // time marks are generated for them.
                                if(!dto.Isento) {
                                    var entryHour = dto.EntryHour;
                                    DateTime entry = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, 
                                                entryHour.Hour, entryHour.Minute, entryHour.Second);
                                    
                                    // Six operations are built from the schedule's hour, minute
                                    // and second parts, all on res.Date. Example: EntryHour 09:00,
                                    // StartEntryHour 00:30 and StopEntryHour 00:15 give 09:00 with
                                    // Alarm, 08:30, and 09:15 with code 1.
                                    CoreOperations pickTime = new CoreOperations(entry, 0, idCoreSchedulesCount) {
                                        Alarm = true
                                    };
                                    operations.Add(pickTime);

                                    var startEntryHour = dto.StartEntryHour;

                                    // StartEntryHour is subtracted from entry as an offset;
                                    // subtracting more than the entry time moves the result to the
                                    // previous day.
                                    DateTime startEntry = new DateTime(entry.Year, entry.Month, entry.Day, entry.Hour, entry.Minute, entry.Second)
                                        .AddHours(-startEntryHour.Hour).AddMinutes(-startEntryHour.Minute).AddSeconds(-startEntryHour.Second);
                                    var checIn = new CoreOperations(startEntry, 0, idCoreSchedulesCount);
                                    operations.Add(checIn);

                                    var stopEntryHour = dto.StopEntryHour;
                                    
                                    // StopEntryHour is added as an offset after entry; adding past
                                    // midnight moves the result to the next day.
                                    DateTime stopEntry = new DateTime(entry.Year, entry.Month, entry.Day, entry.Hour, entry.Minute, entry.Second)
                                        .AddHours(stopEntryHour.Hour).AddMinutes(stopEntryHour.Minute).AddSeconds(stopEntryHour.Second);
                                    // Only the code-1 operation carries the employee list, and it
                                    // is the same ArrayList instance as the schedule's list, so
                                    // employees appended to it later show up here too.
                                    var checInLate = new CoreOperations(stopEntry, 1, idCoreSchedulesCount) {
                                        Employees = scheduleEmployees
                                    };
                                    operations.Add(checInLate);

                                    var exitHour = dto.ExitHour;
                                        
                                    // The exit is built on res.Date, like the entry. Example:
                                    // ExitHour 18:00, StartExitHour 00:10 and StopExitHour 01:00
                                    // give 18:00 with Alarm, 17:50, and 19:00 with code 2.
                                    DateTime exit = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);                    

                                    CoreOperations exitTime = new CoreOperations(exit, 0, idCoreSchedulesCount) {
                                        Alarm = true,
                                    };
                                    operations.Add(exitTime);

                                    var startExitHour = dto.StartExitHour;

                                    // The exit offsets mirror the entry ones: StartExitHour goes
                                    // before exit and StopExitHour goes after it.
                                    DateTime startExit = new DateTime(exit.Year, exit.Month, exit.Day, exit.Hour, exit.Minute, exit.Second)
                                        .AddHours(-startExitHour.Hour).AddMinutes(-startExitHour.Minute).AddSeconds(-startExitHour.Second);
                                    var pointOut = new CoreOperations(startExit, 0, idCoreSchedulesCount);
                                    operations.Add(pointOut);

                                    var stopExitHour = dto.StopExitHour;

                                        DateTime stopExit = new DateTime(exit.Year, exit.Month, exit.Day, exit.Hour, exit.Minute, exit.Second)
                                            .AddHours(stopExitHour.Hour).AddMinutes(stopExitHour.Minute).AddSeconds(stopExitHour.Second);
                                    var pointOutLate = new CoreOperations(stopExit, 2, idCoreSchedulesCount);
                                    operations.Add(pointOutLate);
                                }
                                schedule.Operations = operations;
                            }

                            res.CoreSchedules.Add(schedule);
                        }

                    }
                }
            }


            // Phase two uses only redirected employees. Their target schedule may be one already
            // built above, or one that no profile produced for this date.
            if (employeeWithSchedule.Keys.Count != 0)
            {

                foreach (var key in employeeWithSchedule.Keys)
                {
                    bool flag = false;

                    Guid idSchedule = (Guid) key;
                    ArrayList employeesChanges = (ArrayList) employeeWithSchedule[key];

                    // Matching compares the string form of the Guid with the stored IdSchedule. If
                    // several CoreSchedules share an id, only the first one receives the
                    // employees.
                    foreach (CoreSchedules scheduleAux in res.CoreSchedules)
                    {
                        if (scheduleAux.IdSchedule == idSchedule.ToString())
                        {
                            flag = true;
                            scheduleAux.Employees.AddRange(employeesChanges);
                            break;
                        }
                    }

                    // No CoreSchedules had this id, so a new one is built for the redirected
                    // employees alone, in the same way as in phase one.
                    if (!flag)
                    {
                        idCoreSchedulesCount++;


                        CoreSchedules schedule =
                            new CoreSchedules(idCoreSchedulesCount, res.Date, idSchedule.ToString(), employeesChanges);
                        // As in phase one, a missing ScheduleDto leaves the new schedule without
                        // breaks or operations, but it is still added below.
                        var dto = _logic.CrudService.Get<ScheduleDto>(idSchedule);
                        if(dto != null) {
                            schedule.ScheduleDto = dto;

                            List<BreakDto> breaks = _logic.CrudService.GetByColumn<BreakDto>(idSchedule, "IdSchedules")
                                .OrderBy(b => b.ExitHour).ToList();

                            schedule.BreaksDtoList = breaks;

                            ArrayList operations = new ArrayList();

                            // Same six-operation construction as in phase one, except that the
                            // code-1 operation carries employeesChanges.
                            if(!dto.Isento) {
                                var entryHour = dto.EntryHour;
                                DateTime entry = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);

                                CoreOperations pickTime = new CoreOperations(entry, 0, idCoreSchedulesCount) {
                                    Alarm = true
                                };

                                operations.Add(pickTime);

                                var startEntryHour = dto.StartEntryHour;

                                DateTime startEntry = new DateTime(entry.Year, entry.Month, entry.Day, entry.Hour, entry.Minute, entry.Second)
                                    .AddHours(-startEntryHour.Hour).AddMinutes(-startEntryHour.Minute).AddSeconds(-startEntryHour.Second);
                                var checIn = new CoreOperations(startEntry, 0, idCoreSchedulesCount);
                                operations.Add(checIn);

                                var stopEntryHour = dto.StopEntryHour;

                                DateTime stopEntry = new DateTime(entry.Year, entry.Month, entry.Day, entry.Hour, entry.Minute, entry.Second)
                                    .AddHours(stopEntryHour.Hour).AddMinutes(stopEntryHour.Minute).AddSeconds(stopEntryHour.Second); ;
                                var checInLate = new CoreOperations(stopEntry, 1, idCoreSchedulesCount) {
                                    Employees = employeesChanges
                                };
                                operations.Add(checInLate);

                                var exitHour = dto.ExitHour;
                                    
                                DateTime exit = new DateTime(res.Date.Year, res.Date.Month, res.Date.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);                    

                                CoreOperations exitTime = new CoreOperations(exit, 0, idCoreSchedulesCount) {
                                    Alarm = true,
                                };
                                operations.Add(exitTime);

                                var startExitHour = dto.StartExitHour;

                                DateTime startExit = new DateTime(exit.Year, exit.Month, exit.Day, exit.Hour, exit.Minute, exit.Second)
                                    .AddHours(-startExitHour.Hour).AddMinutes(-startExitHour.Minute).AddSeconds(-startExitHour.Second);
                                var pointOut = new CoreOperations(startExit, 0, idCoreSchedulesCount);
                                operations.Add(pointOut);

                                var stopExitHour = dto.StopExitHour;

                                    DateTime stopExit = new DateTime(exit.Year, exit.Month, exit.Day, exit.Hour, exit.Minute, exit.Second)
                                        .AddHours(stopExitHour.Hour).AddMinutes(stopExitHour.Minute).AddSeconds(stopExitHour.Second);
                                var pointOutLate = new CoreOperations(stopExit, 2, idCoreSchedulesCount);
                                operations.Add(pointOutLate);
                            }


                            schedule.Operations = operations;
                        }

                        // Each new schedule is added while the Hashtable is being enumerated; this
                        // is allowed because only res.CoreSchedules is modified, not the
                        // Hashtable.
                        res.CoreSchedules.Add(schedule);
                    }
                }
            }
            return res;
        }

        #endregion

        /// <summary>
        /// The parameters, not the class properties with the same names, are what get stored. Each
        /// list is turned into one string by StringHelper.PutIdEmployeesOnString, and
        /// strConnectedDevices is stored as given.
        /// </summary>
        public void addStatisticsToDB(ArrayList EmployeesIN, ArrayList EmployeesLATE, ArrayList EmployeesLATEOUT,
            ArrayList EmployeesFAULTS, ArrayList EmployeesONBREAK, ArrayList EmployeesVACANCIES, ArrayList EmployeesABCENSES,
            ArrayList EmployeesEXTRAHOURS, String strConnectedDevices, ArrayList EmployeesOthers)
        {

            string strEmployeesIN = StringHelper.PutIdEmployeesOnString(EmployeesIN);
            string strEmployeesLATE = StringHelper.PutIdEmployeesOnString(EmployeesLATE);
            string strEmployeesLATEOUT = StringHelper.PutIdEmployeesOnString(EmployeesLATEOUT);
            string strEmployeesFAULTS = StringHelper.PutIdEmployeesOnString(EmployeesFAULTS);
            string strEmployeesONBREAK = StringHelper.PutIdEmployeesOnString(EmployeesONBREAK);
            string strEmployeesVACANCIES = StringHelper.PutIdEmployeesOnString(EmployeesVACANCIES);
            string strEmployeesΑBΣΕΝCES = StringHelper.PutIdEmployeesOnString(EmployeesABCENSES);
            string strEmployeesEXTRAHOURS = StringHelper.PutIdEmployeesOnString(EmployeesEXTRAHOURS);
            string strEmployeesOthers = StringHelper.PutIdEmployeesOnString(EmployeesOthers);

            
            // The row is keyed on the current local clock, not on any date passed to
            // LoadDayInformation.
            DateTime thisDay = DateTime.Now;

            // The search window runs from 00:00:00 to 23:59:59 of today.
            var start = new DateTime(thisDay.Year, thisDay.Month, thisDay.Day, 00, 00, 00);
            var end = new DateTime(thisDay.Year, thisDay.Month, thisDay.Day, 23, 59, 59);


            // If several rows fall within today, the one with the latest Date is taken and any
            // others are left as they are.
            StatisticDto stat = _logic.CrudService.GetByFilters<StatisticDto>(
                    CrudFilter.Between("Date", start, end))
                    .OrderByDescending(x => x.Date).ToList().FirstOrDefault();

            // On the first call of the day a row is inserted; later calls that day overwrite that
            // same row.
            if (stat == null)
            {

                _logic.CrudService.Add(new StatisticDto()
                {
                    Date = thisDay,
                    EmployeesIn = strEmployeesIN,
                    EmployeesLate = strEmployeesLATE,
                    EmployeesLateOut = strEmployeesLATEOUT,
                    EmployeesOnBreak = strEmployeesONBREAK,
                    EmployeesFault = strEmployeesFAULTS,
                    EmployeesVacation = strEmployeesVACANCIES,
                    EmployeesAbsences = strEmployeesΑBΣΕΝCES,
                    EmployeesExtraHours = strEmployeesEXTRAHOURS,
                    ConnectedDevices = strConnectedDevices,
                    EmployeesOthers = strEmployeesOthers
                });
            }
            else
            {
                // Every field is replaced, including Date, which moves to the time of this call,
                // so the row always reflects the latest snapshot.
                stat.Date = thisDay;
                stat.EmployeesIn = strEmployeesIN;
                stat.EmployeesLate = strEmployeesLATE;
                stat.EmployeesLateOut = strEmployeesLATEOUT;
                stat.EmployeesOnBreak = strEmployeesONBREAK;
                stat.EmployeesFault = strEmployeesFAULTS;
                stat.EmployeesVacation = strEmployeesVACANCIES;
                stat.EmployeesAbsences = strEmployeesΑBΣΕΝCES;
                stat.EmployeesExtraHours = strEmployeesEXTRAHOURS;
                stat.ConnectedDevices = strConnectedDevices;
                stat.EmployeesOthers = strEmployeesOthers;

                _logic.CrudService.Update<StatisticDto>(stat);
            }


        }
    }
}
