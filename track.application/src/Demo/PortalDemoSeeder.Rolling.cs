/*
 * Rebuilds the date-dependent rows of the last thirty days on every run. SeedWindow first picks
 * the overtime Saturdays, then deletes each slot's rows by id prefix, and only then calls the
 * methods that write fresh rows with plain Insert. The cleared slots include expenses, canteen
 * movements, park tickets and people counts, which SeedModules refills afterwards. Clockings and
 * access movements take their ids from two instance counters; each run builds a new seeder that
 * counts from 1 again, and the earlier delete keeps those ids free. Every date is derived from
 * DateTime.Today, so the data moves forward with the calendar.
 */
using System;
using System.Collections.Generic;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Demo
{
    // Rolling window: clock-in/out movements on weekdays and overtime Saturdays,
    // holidays, absences, vacations, schedule changes, audit and access logs,
    // cleared by slot prefix and written again on every run.
    public sealed partial class PortalDemoSeeder
    {
        /// <summary>
        /// Holds the Saturdays on which employees 1 to 4 clock. It is filled in SeedWindow and read
        /// in SeedClockings, so SeedWindow must run first.
        /// </summary>
        private readonly HashSet<DateTime> _overtimeSaturdays = new HashSet<DateTime>();
        /// <summary>
        /// Next sequence number for clocking ids in the Movement slot. It only increases during a
        /// run.
        /// </summary>
        private int _movementIndex = 1;
        /// <summary>
        /// Next sequence number for access movement ids. They live in the same Moviments table as
        /// clockings but in their own slot, so the two counters never produce the same id.
        /// </summary>
        private int _accessMovementIndex = 1;

        /// <summary>
        /// Order matters: Saturdays first, then every delete, then the inserts, which take dates
        /// from the same today value.
        /// </summary>
        private void SeedWindow()
        {
            DateTime today = DateTime.Today;
            // The window starts thirty days before today.
            DateTime start = today.AddDays(-30);
            // The movable holiday falls on the last weekday on or before a week ago. Clockings
            // skip that day.
            DateTime weekday = FindWeekday(today.AddDays(-7));

            // The two most recent Saturdays of the window get overtime.
            _overtimeSaturdays.Clear();
            // Walks back from today and stops after two Saturdays or at the window start,
            // whichever comes first.
            for (DateTime day = today; day >= start && _overtimeSaturdays.Count < 2; day = day.AddDays(-1))
            {
                // The date part is stored so that the later Contains lookup with day.Date matches.
                if (day.DayOfWeek == DayOfWeek.Saturday)
                    _overtimeSaturdays.Add(day.Date);
            }

            // Deletes run before any insert, so reused prefixed ids never hit an existing key.
            // Responses are cleared before the SMS rows they point at.
            DeleteSlot("Moviments", nameof(MovementDto.IdMoviments), PortalDemoIds.Movement);
            // Clockings and access movements share the Moviments table, so each one is cleared by
            // its own slot prefix.
            DeleteSlot("Moviments", nameof(MovementDto.IdMoviments), PortalDemoIds.AccessMovement);
            DeleteSlot("Absences", nameof(AbsenceDto.IdAbsences), PortalDemoIds.Absence);
            DeleteSlot("Vacations", nameof(VacationDto.IdVacations), PortalDemoIds.Vacation);
            DeleteSlot("Holidays", nameof(HolidayDto.IdHolidays), PortalDemoIds.Holiday);
            DeleteSlot("SchedulesChanges", nameof(ScheduleChangeDto.IdSchedulesChange), PortalDemoIds.ScheduleChange);
            DeleteSlot("AiSchedules", "Id", PortalDemoIds.AiSchedule);
            DeleteSlot("AuditLog", "Id", PortalDemoIds.Audit);
            DeleteSlot("TemperatureRecord", nameof(TemperatureRecordDto.IdTemperatureRecord), PortalDemoIds.Temperature);
            DeleteSlot("ManualSMSResponses", nameof(ManualSmsResponseDto.IdManualSMSResponses), PortalDemoIds.SmsResponse);
            DeleteSlot("ManualSMS", nameof(ManualSmsDto.IdManualSMS), PortalDemoIds.Sms);
            DeleteSlot("HoursPackage", nameof(HourPackageDto.IdHoursPackage), PortalDemoIds.HourPackage);
            DeleteSlot("TruckStation", nameof(TruckStationDto.IdTruckStation), PortalDemoIds.Truck);
            // These four slots belong to rows that SeedModules writes after this method, so they
            // are cleared here as well.
            DeleteSlot("Expenses", nameof(ExpenseDto.Id), PortalDemoIds.Expense);
            DeleteSlot("CanteenMovements", nameof(CanteenMovementDto.IdCanteenMovements), PortalDemoIds.Canteen);
            DeleteSlot("ParkTickets", nameof(ParkTicketDto.IdParkTickets), PortalDemoIds.Park);
            DeleteSlot("CountPeople", nameof(CountPeopleDto.IdCountPeople), PortalDemoIds.CountPeople);

            // The rolling holiday is passed on to SeedClockings, which writes no clockings on that
            // day.
            SeedHolidays(today, weekday);
            SeedClockings(start, today, weekday);
            SeedAccess(start, today);
            SeedAbsences(today);
            SeedVacations(today);
            SeedScheduleChanges(today);
            SeedAiSchedules(today);
            SeedAudit(today);
            SeedTemperature(today);
            SeedSms(today);
            SeedHourPackages(today);
            SeedTruck(today);
        }

        /// <summary>
        /// Walks back from a day until it is a weekday.
        /// </summary>
        private static DateTime FindWeekday(DateTime day)
        {
            // Sunday steps back two days to Friday; a weekday is returned unchanged, stripped of
            // any time.
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                day = day.AddDays(-1);
            return day.Date;
        }

        /// <summary>
        /// Writes two fixed holidays for the current year and one movable holiday that carries its
        /// own year, which can differ from today's year early in January.
        /// </summary>
        private void SeedHolidays(DateTime today, DateTime rollingHoliday)
        {
            Insert(new HolidayDto { IdHolidays = PortalDemoIds.Id(PortalDemoIds.Holiday, 1), Name = "Ano Novo", Day = 1, Month = 1, Year = today.Year, Fixed = true, HolidayCity = AppIdentifiers.idCity });
            Insert(new HolidayDto { IdHolidays = PortalDemoIds.Id(PortalDemoIds.Holiday, 2), Name = "Natal", Day = 25, Month = 12, Year = today.Year, Fixed = true, HolidayCity = AppIdentifiers.idCity });
            Insert(new HolidayDto { IdHolidays = PortalDemoIds.Id(PortalDemoIds.Holiday, 3), Name = "Feriado demo", Day = rollingHoliday.Day, Month = rollingHoliday.Month, Year = rollingHoliday.Year, Fixed = false, HolidayCity = AppIdentifiers.idCity });
        }

        /// <summary>
        /// Writes clockings for each day of the window, skipping Sundays, the holiday and Saturdays
        /// that are not overtime Saturdays, for employees 1 to 26.
        /// </summary>
        private void SeedClockings(DateTime start, DateTime today, DateTime holiday)
        {
            foreach (DateTime day in EachDay(start, today))
            {
                bool weekend = day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday;
                // Only the two Saturdays collected in SeedWindow count as overtime.
                bool overtimeSaturday = _overtimeSaturdays.Contains(day.Date);
                // Sundays are always skipped; Saturdays pass on to the per-employee filter.
                if (weekend && day.DayOfWeek != DayOfWeek.Saturday)
                    continue;

                if (day.Date == holiday.Date)
                    continue;

                for (int n = 1; n <= PortalDemoIds.EmployeeCount; n++)
                {
                    // Employees 27-30 never clock. On Saturdays only employees 1-4 do, and only on
                    // overtime Saturdays, from 08:02 to 13:00.
                    if (n >= 27 || (weekend && !overtimeSaturday) || (weekend && n > 4))
                        continue;

                    bool night = n >= 21 && n <= 24;
                    // With the night shift (21 to 24) and numbers 27 and above excluded, only
                    // employees 7 and 14 take the late 09:12 entry.
                    bool lunch = !night && !weekend && n % 7 == 0;
                    // Employees 11 and 22 leave out the exit on days divisible by 5.
                    bool unmatched = !weekend && n % 11 == 0 && day.Day % 5 == 0;   // entry without exit
                    // Employees 9 and 18 get yesterday's clockings as unapproved app entries.
                    bool pending = !weekend && n % 9 == 0 && day.Date == today.AddDays(-1);   // drive movement

                    Guid employeeId = PortalDemoIds.Id(PortalDemoIds.Employee, n);
                    // Day shift: 08:02 to 17:32; Saturday overtime: 08:02 to 13:00; night shift:
                    // 22:05 to 06:30 the next morning.
                    DateTime entry = night ? At(day, 22, 5) : At(day, lunch ? 9 : 8, lunch ? 12 : 2);
                    DateTime exit = night ? At(day.AddDays(1), 6, 30) : At(day, weekend ? 13 : 17, weekend ? 0 : 32);

                    // The entry is always written, and a pending day marks both its entry and its
                    // exit as pending.
                    AddTimeMovement(employeeId, entry, true, pending, night);
                    // A night shift started today would exit tomorrow, so that exit is skipped.
                    if (!unmatched && exit.Date <= today)
                        AddTimeMovement(employeeId, exit, false, pending, night);
                }
            }
        }

        /// <summary>
        /// Writes one time movement. Entries use device 1 and exits device 2. Employee 8 is marked
        /// as teleworking on day shifts. A pending movement is stored as an unapproved app entry
        /// with approval level 0, and any other as an approved manual entry. Night movements go to
        /// zone 2 and day movements to zone 1.
        /// </summary>
        private void AddTimeMovement(Guid employeeId, DateTime when, bool entry, bool pending, bool night)
        {
            Insert(new MovementDto
            {
                IdMoviments = PortalDemoIds.Id(PortalDemoIds.Movement, _movementIndex++),
                IdEmployee = employeeId,
                Date = when,
                Day = when.Day,
                Month = when.Month,
                Year = when.Year,
                MovimentType = entry ? AppIdentifiers.idMovimentsTypeEntryWork : AppIdentifiers.idMovimentsTypeExitWork,
                IdMovimentsDirection = entry ? AppIdentifiers.idMovimentsDirectionEntry : AppIdentifiers.idMovimentsDirectionExit,
                Device = PortalDemoIds.Id(PortalDemoIds.Device, entry ? 1 : 2),
                IdDoor = AppIdentifiers.idDoors,
                IsTimeMoviment = true,
                IsAccessMoviment = false,
                IsTelework = !night && employeeId == PortalDemoIds.Id(PortalDemoIds.Employee, 8),
                Approved = !pending,
                ApprovedBySuperior = !pending,
                AprovmentLevel = pending ? (byte)0 : (byte)TypeOfApproval.ApproveBySuperior,
                InsertType = pending ? (byte)MovimentInsertType.App : (byte)MovimentInsertType.Manual,
                DriveMovement = pending,
                IdZones = PortalDemoIds.Id(PortalDemoIds.Zone, night ? 2 : 1),
                DateAdd = when
            });
        }

        /// <summary>
        /// Writes access card movements for employees 1 to 12 on every weekday of the window.
        /// Unlike SeedClockings, this method does not skip the rolling holiday.
        /// </summary>
        private void SeedAccess(DateTime start, DateTime today)
        {
            foreach (DateTime day in EachDay(start, today))
            {
                if (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                    continue;

                for (int n = 1; n <= 12; n++)
                {
                    Guid employeeId = PortalDemoIds.Id(PortalDemoIds.Employee, n);
                    // Employee 1 has no exit today, so today's access entry stays open.
                    bool noExit = n == 1 && day.Date == today.Date;   // open card in zone for the dashboard

                    // Entry at 08:01 and exit at 17:40, both on device 3 in zone 1.
                    AddAccessMovement(employeeId, At(day, 8, 1), true);
                    if (!noExit)
                        AddAccessMovement(employeeId, At(day, 17, 40), false);
                }
            }
        }

        /// <summary>
        /// Writes one approved, manually inserted access movement with the next access id. Access
        /// movements are not time movements, so they do not count as clockings.
        /// </summary>
        private void AddAccessMovement(Guid employeeId, DateTime when, bool entry)
        {
            Insert(new MovementDto
            {
                IdMoviments = PortalDemoIds.Id(PortalDemoIds.AccessMovement, _accessMovementIndex++),
                IdEmployee = employeeId,
                Date = when,
                Day = when.Day,
                Month = when.Month,
                Year = when.Year,
                MovimentType = entry ? AppIdentifiers.idMovimentsTypeEntryWork : AppIdentifiers.idMovimentsTypeExitWork,
                IdMovimentsDirection = entry ? AppIdentifiers.idMovimentsDirectionEntry : AppIdentifiers.idMovimentsDirectionExit,
                Device = PortalDemoIds.Id(PortalDemoIds.Device, 3),
                IdDoor = AppIdentifiers.idDoors,
                IsTimeMoviment = false,
                IsAccessMoviment = true,
                Approved = true,
                ApprovedBySuperior = true,
                InsertType = (byte)MovimentInsertType.Manual,
                IdZones = PortalDemoIds.Id(PortalDemoIds.Zone, 1),
                DateAdd = when
            });
        }

        /// <summary>
        /// Writes three absences: an approved three-day sick leave, an approved unjustified day and
        /// a training day that still waits for approval.
        /// </summary>
        private void SeedAbsences(DateTime today)
        {
            // Only the start is moved onto a weekday. The end is two days later, so a Thursday
            // start ends on a Saturday.
            DateTime sick = FindWeekday(today.AddDays(-12));
            Insert(new AbsenceDto
            {
                IdAbsences = PortalDemoIds.Id(PortalDemoIds.Absence, 1),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 6),
                StartDate = sick,
                EndDate = sick.AddDays(2),
                DateOfProccess = sick,
                NumberDays = 3,
                Reason = PortalDemoIds.Id(PortalDemoIds.Reason, 1),
                Comments = "Baixa de 3 dias",
                Justify = "Atestado",
                Approved = true,
                ApprovedBySuperior = true
            });
            // Employee 7, one day: the weekday on or before four days ago. The processing date
            // keeps the unadjusted day.
            Insert(new AbsenceDto
            {
                IdAbsences = PortalDemoIds.Id(PortalDemoIds.Absence, 2),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 7),
                StartDate = FindWeekday(today.AddDays(-4)),
                EndDate = FindWeekday(today.AddDays(-4)),
                DateOfProccess = today.AddDays(-4),
                NumberDays = 1,
                Reason = PortalDemoIds.Id(PortalDemoIds.Reason, 2),
                Comments = "Falta injustificada",
                Approved = true,
                ApprovedBySuperior = true
            });
            // Employee 8, one day: the weekday on or before two days ago. The absence is not
            // approved by anyone.
            Insert(new AbsenceDto
            {
                IdAbsences = PortalDemoIds.Id(PortalDemoIds.Absence, 3),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 8),
                StartDate = FindWeekday(today.AddDays(-2)),
                EndDate = FindWeekday(today.AddDays(-2)),
                DateOfProccess = today.AddDays(-2),
                NumberDays = 1,
                Reason = PortalDemoIds.Id(PortalDemoIds.Reason, 3),
                Comments = "À espera de aprovação",
                Justify = "Formação externa",
                Approved = false,
                ApprovedBySuperior = false
            });
        }

        /// <summary>
        /// Writes an approved vacation of the current month, a pending one-day request and an old
        /// request from the previous year.
        /// </summary>
        private void SeedVacations(DateTime today)
        {
            // The first weekday of the month, capped at today. Early in a month where no weekday
            // has passed yet, it falls back to the weekday on or before five days ago.
            DateTime firstQueued = new DateTime(today.Year, today.Month, 1);
            if (firstQueued > today)
                firstQueued = today.AddDays(-5);
            // Example: today is Saturday the 1st. The 1st moves on to Monday the 3rd, which is
            // after today, so the start becomes FindWeekday(today minus 5), which is the Monday
            // before.
            while (firstQueued.DayOfWeek == DayOfWeek.Saturday || firstQueued.DayOfWeek == DayOfWeek.Sunday)
                firstQueued = firstQueued.AddDays(1);
            if (firstQueued > today)
                firstQueued = FindWeekday(today.AddDays(-5));

            // Example: today is Wednesday the 3rd and the start is Monday the 1st; the end would
            // be Friday the 5th and is cut back to the 3rd.
            DateTime firstQueuedEnd = firstQueued.AddDays(4);
            // NumberDays stays 5 even when the end date is capped at today.
            if (firstQueuedEnd > today) firstQueuedEnd = today;

            Insert(new VacationDto
            {
                IdVacations = PortalDemoIds.Id(PortalDemoIds.Vacation, 1),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 9),
                StartDate = firstQueued,
                EndDate = firstQueuedEnd,
                DateOfProccess = firstQueued,
                NumberDays = 5,
                Observations = "Férias aprovadas",
                Approved = true,
                ApprovedByAdmin = true,
                ApprovedBySuperior = true,
                TypeVacation = AppIdentifiers.idVacationsDay,
                IdVacationsType = AppIdentifiers.idVacationsDay
            });
            // Employee 10 asks for one day, the weekday on or before three days ago, and nobody
            // has approved it yet.
            Insert(new VacationDto
            {
                IdVacations = PortalDemoIds.Id(PortalDemoIds.Vacation, 2),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 10),
                StartDate = FindWeekday(today.AddDays(3)) > today ? FindWeekday(today.AddDays(-3)) : FindWeekday(today.AddDays(-3)),
                EndDate = FindWeekday(today.AddDays(-3)),
                DateOfProccess = today.AddDays(-3),
                NumberDays = 1,
                Observations = "Pedido por validar",
                Approved = false,
                ApprovedByAdmin = false,
                ApprovedBySuperior = false,
                TypeVacation = AppIdentifiers.idVacationsDay,
                IdVacationsType = AppIdentifiers.idVacationsDay
            });
            // Employee 11 has an old request for 10 to 14 August of the previous year. Only the
            // superior has approved it.
            Insert(new VacationDto
            {
                IdVacations = PortalDemoIds.Id(PortalDemoIds.Vacation, 3),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 11),
                StartDate = new DateTime(today.Year - 1, 8, 10),
                EndDate = new DateTime(today.Year - 1, 8, 14),
                DateOfProccess = new DateTime(today.Year - 1, 7, 1),
                NumberDays = 5,
                Observations = "Pedido do ano anterior",
                Old = true,
                Approved = false,
                ApprovedByAdmin = false,
                ApprovedBySuperior = true,
                TypeVacation = AppIdentifiers.idVacationsDay,
                IdVacationsType = AppIdentifiers.idVacationsDay
            });
        }

        /// <summary>
        /// Writes four schedule changes for employees 12 to 15, all starting from the morning
        /// schedule.
        /// </summary>
        private void SeedScheduleChanges(DateTime today)
        {
            Guid manhaId = PortalDemoIds.Id(PortalDemoIds.Schedule, 1);
            Guid noiteId = PortalDemoIds.Id(PortalDemoIds.Schedule, 2);

            for (int i = 1; i <= 4; i++)
            {
                // Days 2, 4, 6 and 8 back, moved onto weekdays, for employees 12 to 15.
                DateTime day = FindWeekday(today.AddDays(-i * 2));
                // Even-numbered changes switch to the night schedule and odd ones keep the morning
                // schedule. Changes 1 and 2 have status 0 and are waiting; 3 and 4 are approved
                // with status 1.
                Insert(new ScheduleChangeDto
                {
                    IdSchedulesChange = PortalDemoIds.Id(PortalDemoIds.ScheduleChange, i),
                    IdEmployee = PortalDemoIds.Id(PortalDemoIds.Employee, 11 + i),
                    Date = day,
                    Day = day.Day,
                    Month = day.Month,
                    Year = day.Year,
                    IdScheduleBefore = manhaId,
                    IdScheduleAfter = i % 2 == 0 ? noiteId : manhaId,
                    Comments = i <= 2 ? "Troca por aprovar" : "Troca aprovada",
                    Status = i <= 2 ? (byte)0 : (byte)1
                });
            }
        }

        /// <summary>
        /// Writes five rows for each of employees 1 to 6, thirty in all, with ids 1 to 30 from the
        /// running counter n. Only employee 1's rows are marked manual.
        /// </summary>
        private void SeedAiSchedules(DateTime today)
        {
            int n = 1;
            for (int emp = 1; emp <= 6; emp++)
            {
                for (int i = 1; i <= 5; i++)
                {
                    // A weekend shift moves onto Friday, so one employee can get two rows on the
                    // same date.
                    DateTime day = FindWeekday(today.AddDays(-i));
                    Insert(new AiScheduleDto
                    {
                        Id = PortalDemoIds.Id(PortalDemoIds.AiSchedule, n++),
                        IdEmployee = PortalDemoIds.Id(PortalDemoIds.Employee, emp),
                        IdSchedule = PortalDemoIds.Id(PortalDemoIds.Schedule, 1),
                        Date = day,
                        IsManual = emp == 1
                    });
                }
            }
        }

        /// <summary>
        /// Writes eight audit rows by employee 3, one for each of the eight days before today. Even
        /// rows are updates on Employees and odd rows are consultations on Moviments. RecordId is
        /// always the id of employee i, whatever the table.
        /// </summary>
        private void SeedAudit(DateTime today)
        {
            for (int i = 1; i <= 8; i++)
            {
                Insert(new AuditLogDto
                {
                    Id = PortalDemoIds.Id(PortalDemoIds.Audit, i),
                    IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 3),
                    App = "Portal",
                    IpAddress = "10.0.0.15",
                    TableName = i % 2 == 0 ? "Employees" : "Moviments",
                    RecordId = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    Action = i % 2 == 0 ? "Update" : "Consult",
                    ActionDate = today.AddDays(-i),
                    OldValues = "{}",
                    NewValues = "{}",
                    OperationType = "Demo",
                    OperationResult = "Ok",
                    PageName = i % 2 == 0 ? "Employees" : "Movements",
                    Browser = "Edge",
                    Device = "Desktop"
                });
            }
        }

        /// <summary>
        /// One reading for each of employees 1 to 6, i days back, on device 3. Employee 2 reads
        /// 38.2 and everyone else 36.4.
        /// </summary>
        private void SeedTemperature(DateTime today)
        {
            for (int i = 1; i <= 6; i++)
            {
                Insert(new TemperatureRecordDto
                {
                    IdTemperatureRecord = PortalDemoIds.Id(PortalDemoIds.Temperature, i),
                    IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    IdDevices = PortalDemoIds.Id(PortalDemoIds.Device, 3),
                    Date = today.AddDays(-i),
                    Number = 1000 + i,
                    Mask = 1,
                    Temperature = i == 2 ? 38.2 : 36.4
                });
            }
        }

        /// <summary>
        /// Employee 3 sends one message to each of employees 1 to 4, i days back. Even-numbered
        /// messages are confirmed two minutes after sending and answered ten minutes after sending.
        /// </summary>
        private void SeedSms(DateTime today)
        {
            for (int i = 1; i <= 4; i++)
            {
                Guid smsId = PortalDemoIds.Id(PortalDemoIds.Sms, i);
                Insert(new ManualSmsDto
                {
                    IdManualSMS = smsId,
                    IdEmployeesWhoSent = PortalDemoIds.Id(PortalDemoIds.Employee, 3),
                    IdEmployeesWhoReceived = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    Number = "91000000" + i,
                    Message = "Mensagem demo " + i,
                    DateSend = today.AddDays(-i),
                    DateConfirmation = i % 2 == 0 ? (DateTime?)today.AddDays(-i).AddMinutes(2) : null
                });
                if (i % 2 == 0)
                {
                    // The response takes the same number as its message in the SmsResponse slot,
                    // so only numbers 2 and 4 are used.
                    Insert(new ManualSmsResponseDto
                    {
                        IdManualSMSResponses = PortalDemoIds.Id(PortalDemoIds.SmsResponse, i),
                        IdManualSMS = smsId,
                        Number = "91000000" + i,
                        Message = "Resposta demo",
                        DateReceived = today.AddDays(-i).AddMinutes(10)
                    });
                }
            }
        }

        /// <summary>
        /// Writes one balance row for the current month for each of employees 1 to 6. (i - 3) * 60
        /// gives -120, -60, 0, 60, 120 and 180.
        /// </summary>
        private void SeedHourPackages(DateTime today)
        {
            for (int i = 1; i <= 6; i++)
            {
                Insert(new HourPackageDto
                {
                    IdHoursPackage = PortalDemoIds.Id(PortalDemoIds.HourPackage, i),
                    IdEmployee = PortalDemoIds.Id(PortalDemoIds.Employee, i),
                    Date = new DateTime(today.Year, today.Month, 1),
                    Month = today.Month,
                    Year = today.Year,
                    Balance = (i - 3) * 60f
                });
            }
        }

        /// <summary>
        /// Writes one row for the current month for each of employees 13 to 15. Row i has quantity
        /// i and 90 * i weekday minutes (90, 180 and 270). Saturday minutes are 0 for the first row
        /// and 45 for the others.
        /// </summary>
        private void SeedTruck(DateTime today)
        {
            for (int i = 1; i <= 3; i++)
            {
                Insert(new TruckStationDto
                {
                    IdTruckStation = PortalDemoIds.Id(PortalDemoIds.Truck, i),
                    IdEmployee = PortalDemoIds.Id(PortalDemoIds.Employee, 12 + i),
                    Year = today.Year,
                    Month = today.Month,
                    Quantity = i,
                    WeekdayMinutesConsumed = 90 * i,
                    SaturdayMinutesConsumed = i == 1 ? 0 : 45,
                    IdCreatedByEmployee = PortalDemoIds.Id(PortalDemoIds.Employee, 3)
                });
            }
        }
    }
}
