/*
 * Each test builds a new database through DatabaseTests, seeds it with SQL through
 * GenericRepository.ExecuteCustom, runs one of Logic's Core calculations and reads the results
 * back through CrudService, MovementRepository or EmployeeRepository. EmployeesOnThePlan is the
 * shared setup. It creates one schedule with a lunch break, places it on the 4th of the month
 * through MonthSchedules and ProfileMonthSchedules, and puts every requested employee number on
 * that profile for the whole year. Rows in Parameters are changed with SQL and only count after
 * LoadParameters, so each test updates them before that call and recalculates after it. The checks
 * cover movement types, work resumes, extra hours, contingent balances, the day's schedule
 * operations, automatic schedules and which absences are deleted.
 */
using System;
using System.Linq;
using track.application.Models;
using track.domain;
using track.domain.Entities;
using Xunit;

namespace Data.Tests
{
    /// <summary>
    /// Core.RecalcData through Logic on the SQL Server stand-in: an employee whose profile gives a
    /// 09:00-18:00 plan (8 hours, lunch 13:00-14:00) on a Monday, and the four clockings of that day.
    /// </summary>
    public class RecalcDataTests
    {
        /// <summary>
        /// Day is the 4th, the only date that MonthSchedules' day4 column gives the schedule. Tests
        /// add hours to it to make clocking instants, so Day.AddHours(26) is 02:00 on the 5th.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2024, 3, 4);
        /// <summary>
        /// Builds a time of day on a fixed 1900 date, the form the Schedules and Breaks columns are
        /// written in here; only hour and minute matter. Durations use the same form, so Time(8) as
        /// minWorkHours means 8 hours. Time(0, 30) is half an hour, used for window widths.
        /// </summary>
        private static DateTime Time(int hour, int minute = 0) => new DateTime(1900, 1, 1, hour, minute, 0);

        /// <summary>A new database with the employees of these numbers on the plan; their ids and the schedule's.</summary>
        private static (track.composition.Logic Logic, Guid[] Employees, Guid Schedule) EmployeesOnThePlan(params int[] numbers)
        {
            // A new connection string per call gives every test its own database, so rows from one
            // test never reach another.
            var logic = DatabaseTests.CreateLogic(DatabaseTests.NewConnectionString());
            var repository = logic.GenericRepository;
            Guid schedule = Guid.NewGuid(), profile = Guid.NewGuid(), month = Guid.NewGuid();
            // One id per number, in the same order, so employees[i] carries numbers[i]; the number
            // is what NewMoviment uses to find the employee.
            var employees = numbers.Select(number => Guid.NewGuid()).ToArray();

            // Entry 09:00, exit 18:00 and 8 hours of work; every window column and hourToChangeDay
            // start at zero. Later tests widen startEntryHour or the exit window, or move
            // hourToChangeDay, by updating this row.
            repository.ExecuteCustom(@"INSERT INTO Schedules (idSchedules, name, abbreviation, entryHour, exitHour, minWorkHours, startEntryHour, stopEntryHour,
                    startExitHour, stopExitHour, hourToChangeDay, enabled)
                VALUES (@Id, 'Normal', 'N', @Entry, @Exit, @Work, @Zero, @Zero, @Zero, @Zero, @Zero, 1)",
                new { Id = schedule, Entry = Time(9), Exit = Time(18), Work = Time(8), Zero = Time(0) });
            // One lunch break, 13:00-14:00, lasting 1 hour, typed with
            // AppIdentifiers.idBreakTypeLunch; the first test reads it back as the day's only
            // break.
            repository.ExecuteCustom(@"INSERT INTO Breaks (idBreaks, idSchedules, breakType, entryHour, exitHour, duration, startEntryHour, stopEntryHour,
                    startExitHour, stopExitHour)
                VALUES (NEWID(), @Schedule, @Lunch, @Start, @End, @Duration, @Zero, @Zero, @Zero, @Zero)",
                new { Schedule = schedule, Lunch = AppIdentifiers.idBreakTypeLunch, Start = Time(13), End = Time(14), Duration = Time(1), Zero = Time(0) });
            repository.ExecuteCustom("INSERT INTO Profile (idProfile, name, createdAt) VALUES (@Id, 'Office', @Now)", new { Id = profile, Now = DateTime.Now });
            // Only day4 is set, so the schedule covers just the 4th and the other days of the
            // month have no plan; the night-hours test relies on the 5th being one of them.
            repository.ExecuteCustom("INSERT INTO MonthSchedules (idMonthSchedules, year, month, day4) VALUES (@Id, 2024, 3, @Schedule)",
                new { Id = month, Schedule = schedule });
            // Links the profile to that month row for the same year and month, which is how an
            // employee on the profile reaches the schedule.
            repository.ExecuteCustom("INSERT INTO ProfileMonthSchedules (idProfileMonthSchedules, idProfile, idMonthSchedules, year, month) VALUES (NEWID(), @Profile, @Month, 2024, 3)",
                new { Profile = profile, Month = month });
            for (int i = 0; i < numbers.Length; i++)
            {
                repository.ExecuteCustom("INSERT INTO Employees (idEmployees, number, name, enable, createdAt) VALUES (@Id, @Number, 'Ana Silva', 1, @Now)",
                    new { Id = employees[i], Number = numbers[i], Now = DateTime.Now });
                // The profile assignment runs from the start to the end of the year, so Day falls
                // inside it. Deleting this row, as the night-hours test does, leaves an employee
                // with no plan.
                repository.ExecuteCustom("INSERT INTO EmployeeProfile (idEmployeeProfile, idEmployee, idProfile, dataInit, dataEnd) VALUES (NEWID(), @Employee, @Profile, @Start, @End)",
                    new { Employee = employees[i], Profile = profile, Start = new DateTime(2024, 1, 1), End = new DateTime(2024, 12, 31) });
            }
            return (logic, employees, schedule);
        }

        [Fact]
        public void RecalcData_turns_the_plan_and_four_clockings_of_a_day_into_its_work_resume_and_extra_hours()
        {
            // A single employee; employees[0] is the only id returned.
            var (logic, employees, schedule) = EmployeesOnThePlan(1);
            var employee = employees[0];
            var repository = logic.GenericRepository;
            // Only the direction of each clocking is stored and no movement type; the types are
            // set by the recalculation because AutomaticAnalyseMovs is switched on below.
            foreach (var (clocking, direction) in new[] { (Time(9), AppIdentifiers.idMovimentsDirectionEntry), (Time(13), AppIdentifiers.idMovimentsDirectionExit),
                (Time(14), AppIdentifiers.idMovimentsDirectionEntry), (Time(19), AppIdentifiers.idMovimentsDirectionExit) })
            {
                // Moves the 1900 time onto Day: Time(13).TimeOfDay added to Day gives 13:00 on the
                // 4th.
                var date = Day.Add(clocking.TimeOfDay);
                // The day, month and year columns are filled from the same instant, and each row
                // is approved by employee and superior and not ignored, so the recalculation has
                // all four clockings to work with.
                repository.ExecuteCustom(@"INSERT INTO Moviments (idMoviments, idEmployee, date, day, month, year, idMovimentsDirection, device, isTimeMoviment,
                        approved, approvedBySuperior, ignored, createdAt)
                    VALUES (NEWID(), @Employee, @Date, @DayOfMonth, @Month, @Year, @Direction, @Device, 1, 1, 1, 0, @Now)",
                    new { Employee = employee, Date = date, DayOfMonth = date.Day, Month = date.Month, Year = date.Year, Direction = direction, Device = AppIdentifiers.idDevices, Now = DateTime.Now });
            }
            // Clockings are classified as entries and exits by the system (the setting's page does this update).
            repository.ExecuteCustom("UPDATE [Parameters] SET value = 'True' WHERE name = @Name", new { Name = "AutomaticAnalyseMovs" });
            // Reloads the parameters so the update just made takes effect. It has to come after
            // the UPDATE and before RecalcData, or the clockings are not classified.
            logic.LoadParameters("", false);
            // The extra hours of the month count towards her monthly contingent; the 5th was closed 3 hours short.
            Guid contingent = Guid.NewGuid();
            // The contingent is stored with calcValues 4 and period 1, and the employee's link
            // below uses the same values, starting on the 1st of the month.
            repository.ExecuteCustom("INSERT INTO Contingent (idContingent, name, calcValues, period) VALUES (@Id, 'Hours bank', 4, 1)", new { Id = contingent });
            repository.ExecuteCustom(@"INSERT INTO EmployeesContingent (idEmployeesContingent, idContingent, idEmployees, CalcValues, Period, startDate, EndDate)
                VALUES (NEWID(), @Contingent, @Employee, 4, 1, @Start, @End)", new { Contingent = contingent, Employee = employee, Start = new DateTime(2024, 3, 1), End = new DateTime(2024, 12, 31) });
            // A resume for the 5th with -3 hours of extra time. RecalcData of the 4th does not
            // touch it, so the month's balance must add both days.
            Assert.True(logic.CrudService.Add(new WorkResumeDto { IdWorkResume = Guid.NewGuid(), IdEmployee = employee, Date = Day.AddDays(1), ExtraHoursTimeSpan = TimeSpan.FromHours(-3) }));

            logic.Core.RecalcData(employee, Day, true);

            // The day's lunch break runs from its entry, 13:00, to its exit, 14:00.
            var lunch = logic.Core.GetScheduleFromDate(employee, Day).BreaksList.Single();
            // EntryHourDate is put on Day's date: 13:00 on the 4th, not the 1900 date stored in
            // Breaks.
            Assert.Equal(Day.AddHours(13), lunch.EntryHourDate);
            Assert.Equal(TimeSpan.FromHours(1), lunch.TsInterval);
            // The clockings, in order: entry, exit for the break, entry after the break, exit.
            var types = logic.MovementRepository.GetList(new System.Collections.Generic.List<Guid> { employee }, Day, Day.AddDays(1)).Select(x => x.MovimentType);
            // The expected types, in the order the four clockings were inserted: 09:00, 13:00,
            // 14:00 and 19:00.
            Assert.Equal(new[] { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitForBreak, AppIdentifiers.idMovimentsTypeEntryAfterBreak,
                AppIdentifiers.idMovimentsTypeExitWork }, types);
            // Worked 09:00-13:00 and 14:00-19:00: 9 hours, the 8 the plan expects and 1 extra hour, 18:00-19:00.
            var resume = logic.CrudService.GetByFilters<WorkResumeDto>(new[] { CrudFilter.Equal("IdEmployee", employee), CrudFilter.Equal("Date", Day) }).Single();
            // The resume records the schedule it was worked against, the one EmployeesOnThePlan
            // created.
            Assert.Equal(schedule, resume.IdSchedule);
            // 09:00-13:00 gives 4 hours and 14:00-19:00 gives 5, so 9 in all; the resume's values
            // are DateTimes, so only their time of day is compared.
            Assert.Equal(TimeSpan.FromHours(9), resume.FullEfectiveWorkHours.TimeOfDay);
            // Capped at the 8 hours of minWorkHours; the ninth hour goes to ExtraHours, 9 - 8 = 1.
            Assert.Equal(TimeSpan.FromHours(8), resume.EfectiveWorkHours.TimeOfDay);
            Assert.Equal(TimeSpan.FromHours(1), resume.ExtraHours.TimeOfDay);
            // The 09:00 entry equals the plan's entry, so it is not late, and all four clockings
            // are present, so there is no fault.
            Assert.False(resume.Late);
            Assert.False(resume.Fault);
            // Extra-hour detail rows hang from the resume by IdWorkResume; one interval,
            // 18:00-19:00, is expected.
            var extra = logic.CrudService.GetByColumn<WorkResumeExtraHourDto>(resume.IdWorkResume, "IdWorkResume").Single();
            Assert.Equal(Day.AddHours(18), extra.ExtraStart);
            Assert.Equal(Day.AddHours(19), extra.ExtraEnd);
            Assert.Equal(TimeSpan.FromHours(1), extra.ExtraHours.TimeOfDay);
            // The month's balance in hours: the 4th's extra hour less the 5th's 3 hours.
            Assert.Equal(-2f, logic.CrudService.GetByFilters<EmployeeContingentValueDto>(new[] { CrudFilter.Equal("IdEmployees", employee) }).Single().BalanceHours);
        }

        /// <summary>
        /// Clockings here come in through NewMoviment, which types each one as it arrives, and are
        /// then recalculated twice. Identical checks after both runs show that a second
        /// recalculation neither retypes the clockings nor changes the figures.
        /// </summary>
        [Fact]
        public void Days_whose_clockings_the_import_typed_keep_their_figures_through_two_recalculations_of_their_employees()
        {
            // Numbers 7 and 8 give employees[0] and employees[1]; the punches below name the
            // employees by these numbers.
            var (logic, employees, _) = EmployeesOnThePlan(7, 8);
            logic.GenericRepository.ExecuteCustom("UPDATE [Parameters] SET value = 'True' WHERE name = @Name", new { Name = "AutomaticAnalyseMovs" });
            logic.LoadParameters("", false);
            // Loads the employee details under the AppIdentifiers.idUsers user before any punch is
            // imported.
            logic.LoadEmployeeDetails("Service", null, AppIdentifiers.idUsers);
            // The terminal import: each punch of a time terminal through NewMoviment, which types it as it comes.
            Guid terminal = Guid.NewGuid();
            // An enabled time device; its id, as a string, is the terminal each NewMoviment call
            // names.
            logic.GenericRepository.ExecuteCustom("INSERT INTO Devices (idDevices, name, Enable, IsTimeDevice) VALUES (@Id, 'Entrance', 1, 1)", new { Id = terminal });
            // Employee 7 punches like the first test. Employee 8 arrives at 09:30 and leaves at
            // 18:00, which makes her half an hour late with no extra time.
            foreach (var (number, time) in new[] { (7, "09:00"), (7, "13:00"), (7, "14:00"), (7, "19:00"), (8, "09:30"), (8, "13:00"), (8, "14:00"), (8, "18:00") })
                Assert.True(logic.Core.NewMoviment(terminal.ToString(), 0, Day.Add(TimeSpan.Parse(time)), number, 0, true, "", false, -1));

            // Two runs of the same recalculation and the same checks.
            for (int run = 0; run < 2; run++)
            {
                // The service's job: the employees recalculated together.
                logic.Core.RecalcData(employees.ToList(), Day, true);

                foreach (var employee in employees)
                    Assert.Equal(new[] { AppIdentifiers.idMovimentsTypeEntryWork, AppIdentifiers.idMovimentsTypeExitForBreak, AppIdentifiers.idMovimentsTypeEntryAfterBreak,
                        AppIdentifiers.idMovimentsTypeExitWork }, logic.MovementRepository.GetList(new System.Collections.Generic.List<Guid> { employee }, Day, Day.AddDays(1)).Select(x => x.MovimentType));
                // Resumes are taken in the order of employees, so resumes[0] is employee 7 and
                // resumes[1] is employee 8.
                var resumes = employees.Select(employee => logic.CrudService.GetByFilters<WorkResumeDto>(new[] { CrudFilter.Equal("IdEmployee", employee), CrudFilter.Equal("Date", Day) }).Single()).ToArray();
                // Employee 7: 4 + 5 = 9 hours worked, 1 of them extra.
                Assert.Equal(TimeSpan.FromHours(9), resumes[0].FullEfectiveWorkHours.TimeOfDay);
                Assert.Equal(TimeSpan.FromHours(1), resumes[0].ExtraHours.TimeOfDay);
                // Employee 8: her 09:30 entry against the 09:00 plan gives 30 minutes of lateness.
                Assert.True(resumes[1].Late);
                Assert.Equal(TimeSpan.FromMinutes(30), resumes[1].LateTime.TimeOfDay);
            }

            // Typed by the punch's In/Out (no automatic analysis, fixed hours off), an In at 18:15 in the exit window
            // 17:30-18:30, after employee 8's 18:00 exit in that window, is kept as an extra-hours entry.
            logic.GenericRepository.ExecuteCustom("UPDATE Schedules SET startExitHour = @Half, stopExitHour = @Half", new { Half = Time(0, 30) });
            // With AutomaticAnalyseMovs off, the type comes from the punch's own In/Out value
            // instead of the analysis.
            logic.GenericRepository.ExecuteCustom("UPDATE [Parameters] SET value = 'False' WHERE name = @Name", new { Name = "AutomaticAnalyseMovs" });
            logic.LoadParameters("", false);
            // Day.AddHours(18.25) is 18:15; ClockingType.In goes in as its int value, marking the
            // punch as an entry.
            Assert.True(logic.Core.NewMoviment(terminal.ToString(), 0, Day.AddHours(18.25), 8, (int)track.domain.Global.ClockingType.In, true, "", false, -1));
            // Ordered by date, the last clocking of employee 8 that day is the 18:15 one just
            // imported.
            Assert.Equal(AppIdentifiers.idMovimentsTypeEntryExtraHours, logic.MovementRepository.GetList(new System.Collections.Generic.List<Guid> { employees[1] }, Day, Day.AddDays(1))
                .OrderBy(x => x.Date).Last().MovimentType);
        }

        /// <summary>
        /// Employee 1's plan day is stretched past midnight, and employee 2 has no plan at all. The
        /// test checks how the extra hours are split between the night day-off type and the default
        /// type.
        /// </summary>
        [Fact]
        public void On_a_day_without_plan_the_night_day_off_type_takes_the_night_hours_and_the_day_hours_go_on_to_the_other_types()
        {
            // Employee 1's plan day runs from 06:00 to 06:00 and she works on past midnight into the 5th, which has no plan;
            // employee 2 has no plan at all. The clockings come typed.
            var (logic, employees, schedule) = EmployeesOnThePlan(1, 2);
            var repository = logic.GenericRepository;
            // With the day changing at 06:00, the exit at Day.AddHours(26), 02:00 on the 5th,
            // still belongs to the 4th's plan day.
            repository.ExecuteCustom("UPDATE Schedules SET hourToChangeDay = @Six WHERE idSchedules = @Id", new { Six = Time(6), Id = schedule });
            // Without an EmployeeProfile row, employee 2 reaches no schedule, so her 18:00-23:00
            // on the 4th is worked on a day without a plan.
            repository.ExecuteCustom("DELETE FROM EmployeeProfile WHERE idEmployee = @Employee", new { Employee = employees[1] });
            // These rows set movimentType directly and give no direction, so nothing needs
            // classifying before the calculation.
            foreach (var (employee, date, type) in new[] { (employees[0], Day.AddHours(9), AppIdentifiers.idMovimentsTypeEntryWork),
                (employees[0], Day.AddHours(13), AppIdentifiers.idMovimentsTypeExitForBreak), (employees[0], Day.AddHours(14), AppIdentifiers.idMovimentsTypeEntryAfterBreak),
                (employees[0], Day.AddHours(26), AppIdentifiers.idMovimentsTypeExitWork),
                (employees[1], Day.AddHours(18), AppIdentifiers.idMovimentsTypeEntryWork), (employees[1], Day.AddHours(23), AppIdentifiers.idMovimentsTypeExitWork) })
                repository.ExecuteCustom(@"INSERT INTO Moviments (idMoviments, idEmployee, date, day, month, year, movimentType, device, isTimeMoviment,
                        approved, approvedBySuperior, ignored, createdAt)
                    VALUES (NEWID(), @Employee, @Date, @DayOfMonth, @Month, @Year, @Type, @Device, 1, 1, 1, 0, @Now)",
                    new { Employee = employee, Date = date, DayOfMonth = date.Day, Month = date.Month, Year = date.Year, Type = type, Device = AppIdentifiers.idDevices, Now = DateTime.Now });
            // The night runs from 22:00 to 01:00, past midnight; the date part of the stored
            // values only carries the time. ClassifyExtraHoursByCalendarDay makes the calendar
            // date, not the plan day, decide how the hours are classified.
            foreach (var (name, value) in new[] { ("ClassifyExtraHoursByCalendarDay", "True"), ("initHourNightShift", "0001-01-01 22:00:00"), ("endHourNightShift", "0001-01-01 01:00:00") })
                repository.ExecuteCustom("UPDATE [Parameters] SET value = @Value WHERE name = @Name", new { Name = name, Value = value });
            // Of the two day-off types only the night one is in use; the default type takes what no other type does.
            repository.ExecuteCustom("UPDATE TypeExtraHours SET factor = 1.5 WHERE idTypeExtraHours IN (@Night, @Default)",
                new { Night = AppIdentifiers.idTypeExtraHoursOnDayOffNight, Default = AppIdentifiers.idTypeExtraHoursDefault });
            logic.LoadParameters("", false);

            // Both employees are recalculated for Day in one call, here with the flag false.
            logic.Core.RecalcData(employees.ToList(), Day, false);

            // Sums Quantity over one employee's ExtraHourDto rows of one type; a type with no rows
            // sums to 0.
            decimal Hours(Guid employee, Guid type) => logic.CrudService.GetByFilters<ExtraHourDto>(new[] { CrudFilter.Equal("IdEmployees", employee) })
                .Where(x => x.IdTypeExtraHours == type).Sum(x => x.Quantity);
            // Employee 1: 18:00-24:00 on her plan day; on the 5th, 00:00-01:00 is night and 01:00-02:00 day on a day off.
            Assert.Equal(1, Hours(employees[0], AppIdentifiers.idTypeExtraHoursOnDayOffNight));
            // Her 18:00-24:00 on the 4th is 6 hours, and 01:00-02:00 on the 5th adds 1, so the
            // default type gets 7. Her 22:00-24:00 falls on a day with a plan, so it is not night
            // day-off time.
            Assert.Equal(7, Hours(employees[0], AppIdentifiers.idTypeExtraHoursDefault));
            // Employee 2: 18:00-23:00, of it 22:00-23:00 night.
            Assert.Equal(1, Hours(employees[1], AppIdentifiers.idTypeExtraHoursOnDayOffNight));
            // Of the 5 hours from 18:00 to 23:00, 22:00-23:00 is night, so 1 is night and the
            // other 4 go to the default type.
            Assert.Equal(4, Hours(employees[1], AppIdentifiers.idTypeExtraHoursDefault));
        }

        [Fact]
        public void The_day_information_gives_the_plans_early_check_in_the_type_a_swapped_schedule_gives_it()
        {
            // The plan's entry window opens half an hour before its 09:00 entry.
            var (logic, _, schedule) = EmployeesOnThePlan(1);
            logic.GenericRepository.ExecuteCustom("UPDATE Schedules SET startEntryHour = @Half WHERE idSchedules = @Id", new { Half = Time(0, 30), Id = schedule });

            var day = logic.Core.LoadDayInformation(Day);

            // Exactly one schedule is loaded for the day, the plan's; its operations are cast to
            // CoreOperations to read their times and types.
            var operations = day.CoreSchedules.Cast<track.application.Logic.CoreSchedules>().Single().Operations.Cast<track.application.Logic.CoreOperations>();
            // 09:00 less the half-hour startEntryHour gives 08:30, written as Day.AddHours(8.5);
            // the operation at that instant is expected to have type 0.
            Assert.Equal(0, operations.Single(o => o.OperationTime == Day.AddHours(8.5)).OperationType);
        }

        [Fact]
        public void The_automatic_schedules_of_a_day_take_no_vacation_of_another_employee_in_the_list_given()
        {
            // Employee 1's automatic scales allow only Sundays (a Monday is a rest day), the plan's schedule their base;
            // the list given holds employee 2's vacation on that Monday.
            var (logic, employees, schedule) = EmployeesOnThePlan(1, 2);
            // Employee 1's only allowed automatic schedule is the plan's, marked as base, valid
            // from ten days before Day.
            var allowed = new System.Collections.Generic.List<AiEmployeeAllowedScheduleDto> { new AiEmployeeAllowedScheduleDto { Id = Guid.NewGuid(), IdEmployee = employees[0], IdSchedule = schedule, IsBaseSchedule = true, StartDate = Day.AddDays(-10) } };
            // Her parameters restrict the allowed days through AllowedDays, also valid from ten
            // days before Day.
            var parameters = new System.Collections.Generic.List<AiEmployeeParameterDto> { new AiEmployeeParameterDto { Id = Guid.NewGuid(), IdEmployee = employees[0], AllowedDays = "1", StartDate = Day.AddDays(-10) } };
            // The vacation in the list belongs to employees[1], not to the employee whose
            // schedules are computed, and covers Day only.
            var vacations = new System.Collections.Generic.List<VacationDto> { new VacationDto { IdVacations = Guid.NewGuid(), IdEmployees = employees[1], IdLicenseTypes = 7, IdMovementReason = 2, StartDate = Day, EndDate = Day, DateOfProccess = Day } };

            // The range is Day from 00:00 to 23:59:59; with recalcAi true, the automatic schedules
            // worked out for it are saved as AiScheduleDto rows.
            logic.Core.GetSchedulesDictionary(employees[0], Day, Day.AddDays(1).AddSeconds(-1), employeeVacations: vacations,
                aiEmployeeAllowedSchedule: allowed, aiEmployeeParameter: parameters, recalcAi: true);

            // The Monday is saved as the rest day it is, not as a vacation day on the base schedule.
            Assert.Equal(AppIdentifiers.idSchedules, logic.CrudService.GetByFilters<AiScheduleDto>(new[] { CrudFilter.Equal("IdEmployee", employees[0]) }).Single().IdSchedule);
        }

        [Fact]
        public void Before_a_recalculation_the_system_absences_of_the_period_go_and_the_commented_or_other_ones_stay()
        {
            // A bare database with no plan: the employee is only an id and no Employees row is
            // inserted.
            var logic = DatabaseTests.CreateLogic(DatabaseTests.NewConnectionString());
            Guid employee = Guid.NewGuid(), medical = Guid.NewGuid();
            // A reason outside AppIdentifiers, so its absence is not one the system creates.
            logic.GenericRepository.ExecuteCustom("INSERT INTO Reasons (idReasons, name) VALUES (@Id, 'Medical')", new { Id = medical });
            // All four absences share the same 09:00-10:00 slot on Day and the same processing
            // time, so only their reason and comments tell them apart.
            AbsenceDto Absence(Guid reason, string comments)
            {
                var absence = new AbsenceDto { IdAbsences = Guid.NewGuid(), IdEmployees = employee, Reason = reason, Comments = comments,
                    StartDate = Day.AddHours(9), EndDate = Day.AddHours(10), DateOfProccess = Day.AddHours(12) };
                Assert.True(logic.CrudService.Add(absence));
                return absence;
            }
            // A fault the recalculation re-tagged as taken from the hours balance is the system's too.
            var balance = Absence(AppIdentifiers.idReasonsHoursBalance, null);
            // An empty comment counts as no comment, the same as null, so this absence is removed
            // like the balance one.
            var late = Absence(AppIdentifiers.idReasonsLate, "");
            // A fault reason with text in its comments is kept despite being a system reason.
            var commented = Absence(AppIdentifiers.idReasonsFault, "Justified by phone");
            var medicalAbsence = Absence(medical, null);

            // The period is all of Day, 00:00 to 23:59:59, which contains the 09:00-10:00 slot.
            Assert.True(logic.EmployeeRepository.DeleteSystemFaults(new System.Collections.Generic.List<Guid> { employee }, Day, Day.AddDays(1).AddSeconds(-1)));

            Assert.Null(logic.CrudService.Get<AbsenceDto>(balance.IdAbsences));
            Assert.Null(logic.CrudService.Get<AbsenceDto>(late.IdAbsences));
            Assert.NotNull(logic.CrudService.Get<AbsenceDto>(commented.IdAbsences));
            Assert.NotNull(logic.CrudService.Get<AbsenceDto>(medicalAbsence.IdAbsences));
        }
    }
}
