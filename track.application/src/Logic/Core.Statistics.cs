/*
 * Recomputes today's attendance classification for every active employee and saves it.
 * calcStatistics resets the shared Employees* lists and DateToday, then loads the day's schedules
 * and merges their operations into the persistent Operations list. Operations already due are
 * dropped, and future ones mark schedules as not started. The remaining schedules go to
 * LoadEmployeesInfoBasedOnTheLastMovs, which sorts each eligible employee into a list from their
 * latest non-task movement and the schedule's entry window. A fixed precedence then leaves each
 * employee in the highest-ranked lists before addStatisticsToDB stores the result. The holiday
 * helpers resolve a date against the employee's work city and cache the answer on work-resume
 * rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using track.domain.Entities;
using track.application.Dtos;
using track.application.Dtos.Aggregates;
using track.application.Enums;
using track.application.Helpers;
using track.application.Interfaces;
using track.application.Logic.Objects;
using track.domain;
using track.domain.Enums;
using track.infrastructure.logging;
using track.resources;

namespace track.application.Logic
{
  public partial class Core
  {
    /// <summary>
    /// Fills the passed lists in place with employee Guid strings. It removes from
    /// schedulesUnfinished, which belongs to the caller, every schedule whose Id is in
    /// notStartedSchedulesCoreId. An employee is classified by the first schedule that reaches
    /// them, and employees no evaluated schedule reaches are handled by the final loop using only
    /// today's movements. An employee can end up in both IN and LATE.
    /// </summary>
    public void LoadEmployeesInfoBasedOnTheLastMovs(ArrayList schedulesUnfinished, ArrayList notStartedSchedulesCoreId, DateTime dateToday, ref ArrayList employeesIN, ref ArrayList employeesLATE, ref ArrayList employeesLATEOUT, ref ArrayList employeesONBREAK, ref ArrayList employeesFAULTS, ref ArrayList employeesVACANCIES, ref ArrayList employeesABCENSES, ref ArrayList employeesEXTRAHOURS, ref ArrayList employeesOthers)
    {
      var employee = _logic.AuxiliarTables.Employees;
      // Eligible employees are those enabled with one of three approval types. The list also
      // tracks who is still unprocessed: each id is removed when a schedule handles it, and
      // whatever remains goes to the last loop.
      var listIdEmployees = employee.Where(x => x.Enable && (x.TypeOfApproval == (int)EmployeeTypeOfApproval.WithoutApproval || x.TypeOfApproval == (int)EmployeeTypeOfApproval.Mandatory || x.TypeOfApproval == (int)EmployeeTypeOfApproval.HourBankAndByRequest)).Select(x => x.IdEmployees).ToList();

      //retirar os que nao iniciaram os horarios
      ArrayList schedulesUnfinishedBegan = new ArrayList();
      // Iterates a copy because removing from an ArrayList while enumerating that same list makes
      // the enumerator throw.
      schedulesUnfinishedBegan.AddRange(schedulesUnfinished);
      foreach (CoreSchedules cs in schedulesUnfinishedBegan)
      {
        foreach (int csID in notStartedSchedulesCoreId)
        {
          if (cs.Id == csID)
          {
            schedulesUnfinished.Remove(cs);
            break;
          }
        }
      }

      foreach (CoreSchedules cs in schedulesUnfinished)
      {
        if (cs.ScheduleDto != null)
        {
          // The movement window starts at midnight of the schedule date unless the schedule gives
          // a day-change hour. If reading that hour throws, the error is logged and midnight is
          // kept.
          var compareDate = new DateTime(cs.Date.Year, cs.Date.Month, cs.Date.Day, 0, 0, 0);
          try
          {
            compareDate = cs.ScheduleDto.HourToChangeDay;
          }
          catch (Exception ex)
          {
            AppLog.Log.Error("", ex);
          }

          // Only the time of day of HourToChangeDay is used, combined with the schedule date.
          // Example: schedule date 10 Mar and change hour 04:00 give a window starting 10 Mar
          // 04:00.
          compareDate = new DateTime(cs.Date.Year, cs.Date.Month, cs.Date.Day, compareDate.Hour, compareDate.Minute, compareDate.Second);
          // Exempt schedules have no entry window. An employee is IN only if their latest movement
          // is an entry dated today, and otherwise goes to Others.
          if (cs.ScheduleDto.Isento)
          {
            foreach (Guid idEmployee in cs.Employees)
            {
              if (listIdEmployees.Contains(idEmployee))
              {
                listIdEmployees.Remove(idEmployee);
                bool addWithoutFault = true;

                List<MovementDto> movListDto = _logic.MovementRepository.GetList(new List<Guid>() { idEmployee }, compareDate, DateTime.Now, true, false, (int)TypeSearchInCore.UntilNow, false);
                // Task movements are excluded, and the rest are sorted ascending so that Last() is
                // the most recent movement.
                List<MovementDto> mvsWithoutBreake = movListDto.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).OrderBy(m => m.Date).ToList();

                if (mvsWithoutBreake != null && mvsWithoutBreake.Count > 0)
                {
                  MovementDto lrm = mvsWithoutBreake.Last();
                  Guid lastTypeOfMov = lrm.MovimentType;
                  DateTime lastMov = lrm.Date;
                  if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryWork || lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                  {
                    if (lastMov.Date == dateToday.Date)
                    {
                      employeesIN!.Add(idEmployee.ToString());
                      addWithoutFault = false;
                    }
                  }
                }

                if (addWithoutFault == true)
                {
                  employeesOthers!.Add(idEmployee.ToString());
                }
              }
            }
          }
          else
          {
            DateTime entryHour = cs.ScheduleDto.EntryHour;
            // The entry window is built around EntryHour on the schedule date, using the
            // time-of-day parts of StartEntryHour and StopEntryHour as offsets before and after
            // it. Example: EntryHour 09:00, StartEntryHour 01:00 and StopEntryHour 00:30 give a
            // window from 08:00 to 09:30.
            DateTime entryHourWithDate = new DateTime(cs.Date.Year, cs.Date.Month, cs.Date.Day, entryHour.Hour, entryHour.Minute, entryHour.Second);

            DateTime startEntryHour = cs.ScheduleDto.StartEntryHour;
            DateTime startEntryHourWithDate = entryHourWithDate;
            startEntryHourWithDate = startEntryHourWithDate.AddHours(-startEntryHour.Hour);
            startEntryHourWithDate = startEntryHourWithDate.AddMinutes(-startEntryHour.Minute);
            startEntryHourWithDate = startEntryHourWithDate.AddSeconds(-startEntryHour.Second);


            DateTime stopEntryHour = cs.ScheduleDto.StopEntryHour;
            DateTime stopEntryHourWithDate = entryHourWithDate;
            stopEntryHourWithDate = stopEntryHourWithDate.AddHours(stopEntryHour.Hour);
            stopEntryHourWithDate = stopEntryHourWithDate.AddMinutes(stopEntryHour.Minute);
            stopEntryHourWithDate = stopEntryHourWithDate.AddSeconds(stopEntryHour.Second);

            DateTime exitHour = cs.ScheduleDto.ExitHour;
            DateTime exitHourWithDate = new DateTime(cs.Date.Year, cs.Date.Month, cs.Date.Day, exitHour.Hour, exitHour.Minute, exitHour.Second);

            DateTime startExitHour = cs.ScheduleDto.StartExitHour;
            DateTime startExitHourWithDate = exitHourWithDate;
            startExitHourWithDate = startExitHourWithDate.AddHours(-startExitHour.Hour);
            startExitHourWithDate = startExitHourWithDate.AddMinutes(-startExitHour.Minute);
            startExitHourWithDate = startExitHourWithDate.AddSeconds(-startExitHour.Second);


            DateTime stopExitHour = cs.ScheduleDto.StopExitHour;
            DateTime stopExitHourWithDate = exitHourWithDate;
            stopExitHourWithDate = stopExitHourWithDate.AddHours(stopExitHour.Hour);
            stopExitHourWithDate = stopExitHourWithDate.AddMinutes(stopExitHour.Minute);
            stopExitHourWithDate = stopExitHourWithDate.AddSeconds(stopExitHour.Second);


            // Only schedules whose entry window has opened are evaluated. Employees of later
            // schedules stay in listIdEmployees and are classified by the final loop.
            if (startEntryHourWithDate < dateToday)
            {
              foreach (Guid idEmployee in cs.Employees)
              {
                if (listIdEmployees.Contains(idEmployee))
                {
                  listIdEmployees.Remove(idEmployee);
                  string sidEmployee = idEmployee.ToString();

                  List<MovementDto> movListDto = _logic.MovementRepository.GetList(new List<Guid>() { idEmployee }, compareDate, DateTime.Now, true, false, (int)TypeSearchInCore.UntilNow, false);
                  List<MovementDto> mvsWithoutBreake = movListDto.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).OrderBy(m => m.Date).ToList();

                  bool addedIn = false;
                  bool addedExtraHours = false;
                  bool addedOut = false;
                  bool addWithoutFault = true;
                  if (mvsWithoutBreake != null && mvsWithoutBreake.Count > 0)
                  {
                    MovementDto lrm = mvsWithoutBreake.Last();
                    Guid lastTypeOfMov = lrm.MovimentType;
                    DateTime lastMov = lrm.Date;
                    // The cutoff is midnight of the previous day. Example: at 10 Mar 14:00 the
                    // cutoff is 9 Mar 00:00, so a last movement on 8 Mar counts as stale.
                    DateTime ultimoDiaComAfetacao = DateTime.Now;
                    ultimoDiaComAfetacao = new DateTime(ultimoDiaComAfetacao.Year, ultimoDiaComAfetacao.Month, ultimoDiaComAfetacao.Day, 0, 0, 0);
                    ultimoDiaComAfetacao = ultimoDiaComAfetacao.AddDays(-1); //dormir 1 dia para ativar a faltas 
                    if (lastMov < ultimoDiaComAfetacao)
                    {
                      // A stale employee already recorded as absent or at fault is skipped
                      // completely and lands in no list. Any other stale employee keeps all flags
                      // false and reaches the late checks below.
                      if (employeesABCENSES!.Contains(sidEmployee))
                      {
                        continue;
                      }
                      else if (employeesFAULTS!.Contains(sidEmployee))
                      {
                        continue;
                      }
                    }
                    else
                    {
                      // A current entry, break exit or extra-hours entry overrides a fault
                      // generated for the day, so the employee is taken out of FAULTS. A break
                      // also sets addedIn, so the late-arrival check applies to it as well.
                      if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryWork || lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
                      {
                        employeesIN!.Add(sidEmployee);
                        addedIn = true;
                        addWithoutFault = false;
                        if (employeesFAULTS!.Contains(sidEmployee))
                        {
                          employeesFAULTS.Remove(sidEmployee);
                        }
                      }
                      else if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeExitForBreak)
                      {
                        employeesONBREAK!.Add(sidEmployee);
                        addedIn = true;
                        addWithoutFault = false;
                        if (employeesFAULTS!.Contains(sidEmployee))
                        {
                          employeesFAULTS.Remove(sidEmployee);
                        }
                      }
                      else if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
                      {
                        addedExtraHours = true;
                        employeesEXTRAHOURS!.Add(sidEmployee);
                        addWithoutFault = false;
                        if (employeesFAULTS!.Contains(sidEmployee))
                        {
                          employeesFAULTS.Remove(sidEmployee);
                        }
                      }
                      else if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeExitWork ||
                               lastTypeOfMov == AppIdentifiers.idMovimentsTypeExitExtraHours)
                      {
                        // A last exit stops the employee from going to LATEOUT, but it does not
                        // clear addWithoutFault, so they fall through to Others.
                        addedOut = true;
                      }
                    }
                  }

                  // These checks run only after the entry tolerance has ended.
                  if (stopEntryHourWithDate < dateToday)
                  {
                    if (addedIn)
                    {
                      // The range ends at stopEntryHourWithDate. If no non-task movement falls
                      // between the window start and the end of the tolerance, the employee is
                      // present but arrived after it, so they are marked LATE.
                      List<MovementDto> movListDtoIn = _logic.MovementRepository.GetList(new List<Guid>() { idEmployee }, compareDate, stopEntryHourWithDate, true, false, (int)TypeSearchInCore.UntilNow, false);
                      List<MovementDto> mvsInWithoutBreake = movListDtoIn.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).ToList();

                      if (mvsInWithoutBreake == null || mvsInWithoutBreake.Count == 0)
                      {
                        employeesLATE!.Add(sidEmployee);
                        addWithoutFault = false;
                      }
                    }
                    else
                    {
                      // No entry, no extra hours and no exit after the tolerance ended sends the
                      // employee to LATEOUT. This includes employees with no movements at all and
                      // stale ones not already absent or at fault.
                      if (addedExtraHours == false && addedOut == false)
                      {
                        employeesLATEOUT!.Add(sidEmployee);
                        addWithoutFault = false;
                      }
                    }
                  }

                  // Others receives only employees that no list above took.
                  if (addWithoutFault)
                    employeesOthers!.Add(sidEmployee);
                }
              }
            }
          }
        }
      }

      foreach (Guid idEmployee in listIdEmployees)
      {

        // These employees have no evaluated schedule, so only movements since today's midnight are
        // considered.
        List<MovementDto> movListDto = _logic.MovementRepository.GetList(new List<Guid>() { idEmployee }, DateTime.Now.Date, DateTime.Now, true, false, (int)TypeSearchInCore.UntilNow, false);
        List<MovementDto> movListDtoSortedByDate = movListDto.Where(m => !DomainLogicHelper.IsTaskMovement(m.MovimentType)).OrderBy(m => m.Date).ToList();

        if (movListDtoSortedByDate != null && movListDtoSortedByDate.Count > 0)
        {
          MovementDto lrm = movListDtoSortedByDate.Last();
          Guid lastTypeOfMov = lrm.MovimentType;
          DateTime lastMov = lrm.Date;
          DateTime ultimoDiaComAfetacao = DateTime.Now; ;
          ultimoDiaComAfetacao = new DateTime(ultimoDiaComAfetacao.Year, ultimoDiaComAfetacao.Month, ultimoDiaComAfetacao.Day, 0, 0, 0);
          ultimoDiaComAfetacao = ultimoDiaComAfetacao.AddDays(-1); //dormir 1 dia para ativar a faltas 
          if (lastMov < ultimoDiaComAfetacao)
          {
            employeesOthers!.Add(idEmployee.ToString());
          }
          else
          {
            if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryWork ||
                lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryAfterBreak)
            {
              employeesIN!.Add(idEmployee.ToString());
              if (employeesFAULTS!.Contains(idEmployee))
              {
                employeesFAULTS.Remove(idEmployee.ToString());
              }
            }
            else if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeExitForBreak)
            {
              employeesONBREAK!.Add(idEmployee.ToString());
            }
            else if (lastTypeOfMov == AppIdentifiers.idMovimentsTypeEntryExtraHours)
            {
              employeesEXTRAHOURS!.Add(idEmployee.ToString());
              if (employeesFAULTS!.Contains(idEmployee))
              {
                employeesFAULTS.Remove(idEmployee.ToString());
              }
            }
            else
            {
              // A last exit, or any other movement type, counts as Others.
              employeesOthers!.Add(idEmployee.ToString());
            }
          }
        }
        else
        {
          // No movements today means Others.
          employeesOthers!.Add(idEmployee.ToString());
        }
      }
    }

    /// <summary>
    /// Returns the employee Guids, not strings, that have neither an absence nor a vacation on the
    /// date. The absence check covers 00:00 to 23:59:59 of that day, and the vacation lookup runs
    /// only when there is no absence.
    /// </summary>
    private ArrayList RemoveEmployeesOnAbsencesOrOnVacations(List<Guid> employeeIds, DateTime date, bool isento)
    {
      ArrayList result = new ArrayList();
      foreach (Guid employee in employeeIds)
      {
        int timeOfVacationBlock2;
        TimeSpan timeOfAsbsenceBlock;
        bool isOnAbsences = isEmployeeOnAbcence(employee.ToString(), date, out timeOfAsbsenceBlock, new DateTime(date.Year, date.Month, date.Day, 0, 0, 0), new DateTime(date.Year, date.Month, date.Day, 23, 59, 59), isento);
        if (isOnAbsences == false)
        {
          bool isOnVacations = IsEmployeeOnVacations(employee.ToString(), date, out timeOfVacationBlock2);
          if (isOnVacations == false)
          {
            result.Add(employee);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Fetches the employee's absences within start..stop and keeps those processed on the same
    /// calendar day as date. Absences with a system-fault reason are ignored. It returns true when
    /// date, including its time, lies within an absence's StartDate..EndDate. Example: an absence
    /// from 09:00 to 13:00 with date 10:00 gives true and a 4h block, while date at 00:00 gives
    /// false. timeOfAbsenceBlock holds the length of the last matching absence, or zero. Guid.Parse
    /// throws on a malformed id.
    /// </summary>
    public bool isEmployeeOnAbcence(string idEmployee, DateTime date, out TimeSpan timeOfAbsenceBlock, DateTime start, DateTime stop, bool isento)
    {
      DateTime startDay = start;
      DateTime stopDay = stop;
      timeOfAbsenceBlock = new TimeSpan(0, 0, 0);
      List<AbsenceWithReasonDto> absencesDto = _logic.AbsenceRepository.GetAbsencesWithReasonListDto(new List<Guid>() { Guid.Parse(idEmployee) }, startDay, stopDay, null, 0, 0, false).Where(x => x.Absence.DateOfProccess.Date == date.Date).ToList();
      if (absencesDto != null && absencesDto.Count > 0)
      {
        if (absencesDto.Count == 0) return false;
        bool result = false;
        for (int i = 0; i < absencesDto.Count; i++)
        {
          if (DomainLogicHelper.IsSystemFault(absencesDto[i].Reason.IdReasons) == false)
          {
            var absenceDto = absencesDto[i];
            startDay = absenceDto.Absence.StartDate;
            stopDay = absenceDto.Absence.EndDate;

            if (date >= startDay && date <= stopDay)
            {
              timeOfAbsenceBlock = stopDay.Subtract(startDay);
              result = true;
            }
          }
        }
        return result;
      }

      return false;
    }

    /// <summary>
    /// Errors are logged and swallowed, so a failed run leaves the Employees* properties partly
    /// rebuilt. The finally block logs the finish time in every case.
    /// </summary>
    public void calcStatistics()
    {
      try
      {
        AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId + " " : "") + " Start Recalc statistics " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

        // Operations survives between runs, and each run appends the operations of the newly
        // loaded schedules to it.
        if (Operations == null)
        {
          Operations = new ArrayList();
        }

        EmployeesIN = new ArrayList();
        EmployeesLATE = new ArrayList();
        EmployeesONBREAK = new ArrayList();
        EmployeesLATEOUT = new ArrayList();
        EmployeesFAULTS = new ArrayList();
        EmployeesEXTRAHOURS = new ArrayList();
        EmployeesVACANCIES = new ArrayList();
        EmployeesABCENSES = new ArrayList();
        EmployeesOthers = new ArrayList();
        // Captured once so that every comparison in this run uses the same instant.
        DateToday = DateTime.Now;
        ArrayList removedGoHomeFollowingAlerts = new ArrayList();
        ArrayList exempts = new ArrayList();

        DaysInformation newDay = LoadDayInformation(DateToday);
        AddNewOperations(newDay);
        // The ascending comparer puts the earliest operation at index 0, which the loop below
        // relies on.
        Operations.Sort(new OperationComparer(SortDirection.Asc));
        if (Operations.Count != 0)
        {
          CoreOperations operation = (CoreOperations)Operations[0];
          // Drops every operation that is already due. Example: with operations at 08:00, 12:00
          // and 18:00 at 13:00, the first two are removed. For due AddNewScheduleWork operations
          // the schedule id is recorded, and those schedules are removed from evaluation below.
          while (DateToday > operation.OperationTime)
          {
            if (operation.OperationType == (int)track.domain.Enums.CoreOperation.AddNewScheduleWork)
            {
              removedGoHomeFollowingAlerts.Add(operation.IdCoreSchedule);
            }
            Operations.Remove(Operations[0]);
            if (Operations.Count <= 0)
            {
              break;
            }

            operation = (CoreOperations)Operations[0];
          }
          // Pending ExecuteAddNewScheduleWork operations mark their schedules as not yet started,
          // and the classifier removes those schedules.
          for (int i = 0; i < Operations.Count; i++)
          {
            CoreOperations operation2 = (CoreOperations)Operations[i];
            if (operation2.OperationType == (int)CoreOperation.ExecuteAddNewScheduleWork)
            {
              exempts.Add(operation2.IdCoreSchedule);
            }
          }
        }

        // The lists are seeded from the day information before classification so that the
        // classifier can check absences and faults.
        EmployeesVACANCIES.AddRange(newDay.EmployeesOnVacations);
        EmployeesABCENSES.AddRange(newDay.EmployeesOnAbsences);
        EmployeesFAULTS.AddRange(newDay.EmployeesFault);

        ArrayList schedulesUnfinished = new ArrayList();
        schedulesUnfinished.AddRange(newDay.CoreSchedules);

        ArrayList finalSchedulesUnfinished = new ArrayList();
        // Copy so that schedules can be removed while iterating the original.
        finalSchedulesUnfinished.AddRange(schedulesUnfinished);

        foreach (CoreSchedules cs in schedulesUnfinished)
        {
          // Exempt schedules compare only the day of the month. An earlier day skips the removal
          // check below, and a later day is excluded through exempts.
          if (cs.ScheduleDto != null && cs.ScheduleDto.Isento)
          {
            if (cs.Date.Day < DateToday.Day)
            {
              continue;
            }

            if (cs.Date.Day > DateToday.Day)
            {
              exempts.Add(cs.Id);
            }
          }

          foreach (int idSchedulesUnfinished in removedGoHomeFollowingAlerts)
          {
            if (cs.Id == idSchedulesUnfinished)
            {
              finalSchedulesUnfinished.Remove(cs);
              break;
            }
          }
        }

        // The locals refer to the same ArrayList objects as the properties, so the classifier's
        // additions are visible through both.
        ArrayList employeesIN = EmployeesIN;
        ArrayList employeesLATE = EmployeesLATE;
        ArrayList employeesLATEOUT = EmployeesLATEOUT;
        ArrayList employeesONBREAK = EmployeesONBREAK;
        ArrayList employeesFAULTS = EmployeesFAULTS;
        ArrayList employeesVACANCIES = EmployeesVACANCIES;
        ArrayList employeesABCENSES = EmployeesABCENSES;
        ArrayList employeesEXTRAHOURS = EmployeesEXTRAHOURS;
        ArrayList employeesOthers = EmployeesOthers;

        //recalcular utilizando as operações 
        LoadEmployeesInfoBasedOnTheLastMovs(finalSchedulesUnfinished, exempts, this.DateToday, ref employeesIN, ref employeesLATE, ref employeesLATEOUT, ref employeesONBREAK, ref employeesFAULTS, ref employeesVACANCIES, ref employeesABCENSES, ref employeesEXTRAHOURS, ref employeesOthers);

        // Applies precedence. Each stage removes its employees from lower-ranked lists, in the
        // order IN, ONBREAK, EXTRAHOURS, VACANCIES, ABCENSES, FAULTS, LATE, LATEOUT, Others. IN
        // never removes from LATE, so a late arrival stays in both lists. Example: an employee in
        // IN and FAULTS ends up only in IN.
        foreach (string empregado in employeesIN)
        {
          if (employeesLATEOUT.Contains(empregado))
          {
            employeesLATEOUT.Remove(empregado);
          }

          if (employeesONBREAK.Contains(empregado))
          {
            employeesONBREAK.Remove(empregado);
          }

          if (employeesFAULTS.Contains(empregado))
          {
            employeesFAULTS.Remove(empregado);
          }

          if (employeesVACANCIES.Contains(empregado))
          {
            employeesVACANCIES.Remove(empregado);
          }

          if (employeesABCENSES.Contains(empregado))
          {
            employeesABCENSES.Remove(empregado);
          }

          if (employeesEXTRAHOURS.Contains(empregado))
          {
            employeesEXTRAHOURS.Remove(empregado);
          }

          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        // ONBREAK does not remove from IN or LATE.
        foreach (string empregado in employeesONBREAK)
        {
          if (employeesLATEOUT.Contains(empregado))
          {
            employeesLATEOUT.Remove(empregado);
          }

          if (employeesFAULTS.Contains(empregado))
          {
            employeesFAULTS.Remove(empregado);
          }

          if (employeesVACANCIES.Contains(empregado))
          {
            employeesVACANCIES.Remove(empregado);
          }

          if (employeesABCENSES.Contains(empregado))
          {
            employeesABCENSES.Remove(empregado);
          }

          if (employeesEXTRAHOURS.Contains(empregado))
          {
            employeesEXTRAHOURS.Remove(empregado);
          }

          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        foreach (string empregado in employeesEXTRAHOURS)
        {
          if (employeesLATEOUT.Contains(empregado))
          {
            employeesLATEOUT.Remove(empregado);
          }

          if (employeesFAULTS.Contains(empregado))
          {
            employeesFAULTS.Remove(empregado);
          }

          if (employeesVACANCIES.Contains(empregado))
          {
            employeesVACANCIES.Remove(empregado);
          }

          if (employeesABCENSES.Contains(empregado))
          {
            employeesABCENSES.Remove(empregado);
          }

          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        // Vacation outranks absence and fault, so someone on vacation with a generated fault keeps
        // only the vacation.
        foreach (string empregado in employeesVACANCIES)
        {
          //atrasados
          if (employeesLATE.Contains(empregado))
          {
            employeesLATE.Remove(empregado);
          }

          //saida antecipada
          if (employeesLATEOUT.Contains(empregado))
          {
            employeesLATEOUT.Remove(empregado);
          }

          if (employeesFAULTS.Contains(empregado))
          {
            employeesFAULTS.Remove(empregado);
          }

          if (employeesABCENSES.Contains(empregado))
          {
            employeesABCENSES.Remove(empregado);
          }

          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        // Absence clears lateness, LATEOUT, faults and Others but leaves the presence lists.
        foreach (string empregado in employeesABCENSES)
        {
          //atrasados
          if (employeesLATE.Contains(empregado))
          {
            employeesLATE.Remove(empregado);
          }

          //saida antecipada
          if (employeesLATEOUT.Contains(empregado))
          {
            employeesLATEOUT.Remove(empregado);
          }

          if (employeesFAULTS.Contains(empregado))
          {
            employeesFAULTS.Remove(empregado);
          }

          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        //problemas
        foreach (string empregado in employeesFAULTS)
        {
          //atrasados
          if (employeesLATE.Contains(empregado))
          {
            employeesLATE.Remove(empregado);
          }

          //saida antecipada
          if (employeesLATEOUT.Contains(empregado))
          {
            employeesLATEOUT.Remove(empregado);
          }

          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        //atrasados
        foreach (string empregado in employeesLATE)
        {
          //saida antecipada
          if (employeesLATEOUT.Contains(empregado))
          {
            employeesLATEOUT.Remove(empregado);
          }

          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        //saida antecipada
        foreach (string empregado in employeesLATEOUT)
        {
          if (employeesOthers.Contains(empregado))
          {
            employeesOthers.Remove(empregado);
          }
        }

        EmployeesIN = employeesIN;
        EmployeesLATE = employeesLATE;
        EmployeesLATEOUT = employeesLATEOUT;
        EmployeesONBREAK = employeesONBREAK;
        EmployeesFAULTS = employeesFAULTS;
        EmployeesVACANCIES = employeesVACANCIES;
        EmployeesABCENSES = employeesABCENSES;
        EmployeesEXTRAHOURS = employeesEXTRAHOURS;
        EmployeesOthers = employeesOthers;

        // addStatisticsToDB always receives an empty string for this argument.
        string updateGoHome = string.Empty;

        addStatisticsToDB(EmployeesIN, EmployeesLATE, EmployeesLATEOUT, EmployeesFAULTS, EmployeesONBREAK, EmployeesVACANCIES, EmployeesABCENSES, EmployeesEXTRAHOURS, updateGoHome, EmployeesOthers);
        return;
      }
      catch (Exception ex)
      {
        AppLog.Log.Error("", ex);
        return;
      }
      finally
      {
        AppLog.Log.Info((_logic.UseCloud ? _logic.ClientId : "") + " Finish Recalc statistics " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
      }

    }

    /// <summary>
    /// Appends each schedule's operations to Operations and skips schedules whose Operations is
    /// null. Operations must be non-null, which calcStatistics ensures before calling this.
    /// </summary>
    public void AddNewOperations(DaysInformation newDay)
    {
      for (int i = 0; i < newDay.CoreSchedules.Count; i++)
      {
        CoreSchedules cs = (CoreSchedules)newDay.CoreSchedules[i];
        if (cs.Operations != null)
        {
          Operations!.AddRange(cs.Operations);
        }
      }
    }

    /// <summary>
    /// Uses the isHoliday column of the row when it parses as a bool. Otherwise, including a DBNull
    /// value, whose ToString is empty, it computes the holiday and writes it back to the work
    /// resume, so the next call reads the stored value.
    /// </summary>
    public bool GetHolidayFromWorkResume(DataRow? drWorkResume, DateTime date, string idEmployee)
    {
      if (drWorkResume != null && Boolean.TryParse(drWorkResume["isHoliday"].ToString(), out var isHolidayBD))
      {
        return isHolidayBD;
      }
      else
      {
        bool hoilday = VerifyHolidays(date, idEmployee);
        if (drWorkResume != null)
        {
          var wrd = _logic.CrudService.Get<WorkResumeDto>(Guid.Parse(drWorkResume["idWorkResume"].ToString()!));
          if (wrd != null)
          {
            wrd.IsHoliday = hoilday;
            _logic.CrudService.Update<WorkResumeDto>(wrd);
          }
        }

        return hoilday;
      }
    }
    /// <summary>
    /// Guid.Parse runs outside the try in VerifyHolidaysWithHalfDay, so a malformed id throws to
    /// the caller.
    /// </summary>
    public bool VerifyHolidays(DateTime date, string idEmployee)
    {
      return VerifyHolidaysWithHalfDay(date, Guid.Parse(idEmployee)).IsHoliday;
    }
    public bool VerifyHolidays(DateTime date, Guid idEmployees)
    {
      return VerifyHolidaysWithHalfDay(date, idEmployees).IsHoliday;
    }

    /// <summary>
    /// The global IgnoreHolidays parameter applies unless the employee is found, in which case the
    /// employee's own flag replaces it. The city defaults to AppIdentifiers.idCity, and the
    /// employee's work city replaces it when present. A holiday row matches if it is tagged with
    /// AppIdentifiers.idCity or with the employee's city, and the first match returns its HalfDay.
    /// Any exception, including a null flag at .Value, is logged and returns (false, false).
    /// </summary>
    public (bool IsHoliday, bool IsHalfDay) VerifyHolidaysWithHalfDay(DateTime date, Guid idEmployees)
    {
      try
      {
        bool? isIgnoreHolidays = _logic.Parameters.ParametersDto.IgnoreHolidays;
        Guid isCity = AppIdentifiers.idCity;
        var employee = _logic.AuxiliarTables.Employees.FirstOrDefault(crm => crm.IdEmployees == idEmployees);
        if (employee != null)
        {
          isIgnoreHolidays = employee.IgnoreHolidays;
          var employeeWorkCity = _logic.AuxiliarTables.EmployeeWorkCities.FirstOrDefault(crn => crn.IdEmployees == idEmployees);

          if (employeeWorkCity != null)
          {
            isCity = employeeWorkCity.IdCity;
          }
        }

        if (isIgnoreHolidays.Value == false)
        {
          var holidays = _logic.AuxiliarTables.Holidays.Where(cro => cro.Date == date.Date).ToList();
          foreach (var row in holidays)
          {
            if (row.HolidayCity == AppIdentifiers.idCity || row.HolidayCity == isCity)
            {
              return (true, row.HalfDay);
            }
          }
        }
      }
      catch (Exception ex)
      {
        AppLog.Log.Error("", ex);
      }

      return (false, false);
    }

    /// <summary>
    /// A HashSet gives constant-time membership tests against these alert-type ids.
    /// </summary>
    private static readonly HashSet<Guid> LegacyMailBoxAlertTypes = new()
    {
      AppIdentifiers.idAlertsTypeApproveAbences,
      AppIdentifiers.idAlertsTypeApproveMoviments,
      AppIdentifiers.idAlertsTypeApproveVacations,
      AppIdentifiers.idAlertsTypeApprovePackageHours,
      AppIdentifiers.idAlertsTypeMarkAbsences,
      AppIdentifiers.idAlertsTypeMarkMoviments,
      AppIdentifiers.idAlertsTypeMarkVacations,
      AppIdentifiers.idAlertsTypeUnmarkVacations,
      Guid.Empty
    };

    /// <summary>
    /// Pairs one calendar day with an hour total and its start/end intervals. Intervals is get-only
    /// but created for each instance, so callers add to it rather than replace it.
    /// </summary>
    private sealed class CalendarDayExtraAllocation
    {
      public DateTime Day { get; set; }
      public decimal Hours { get; set; }
      public List<(DateTime start, DateTime end)> Intervals { get; } = new();
    }
  }
}
