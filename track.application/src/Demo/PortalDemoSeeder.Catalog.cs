/*
 * Writes the fixed reference data of the demo: departments, lookup lists, schedules and profiles
 * with their month plans, the employees with their links, two users, devices, zones, groups,
 * alerts, alarms, email templates and cloud services. Every row gets a deterministic id from
 * PortalDemoIds.Id with a slot and a number. Rows in one method point at rows from another by
 * computing the same id again, not by reading it back. Every write goes through InsertIfMissing,
 * which looks the id up first, so a repeated run adds only absent rows and leaves existing ones as
 * they are. A failed insert is counted and logged and seeding goes on, so a later row may then
 * point at an id that was never written.
 */
using System;
using System.Collections.Generic;
using track.application.Interfaces;
using track.domain;
using track.domain.Entities;
using track.domain.Enums;

namespace track.application.Demo
{
    public sealed partial class PortalDemoSeeder
    {
        /// <summary>
        /// Indexed by employee number minus one, so it must hold at least the thirty entries
        /// SeedEmployees loops over.
        /// </summary>
        private static readonly string[] EmployeeNames = new[]
        {
            "Ana Costa", "Bruno Silva", "Carla Mendes", "Diogo Pereira", "Eva Rodrigues",
            "Fábio Santos", "Gina Martins", "Hugo Ferreira", "Inês Almeida", "João Antunes",
            "Lara Sousa", "Miguel Teixeira", "Nuno Carvalho", "Olívia Ribeiro", "Paulo Gomes",
            "Rita Lopes", "Sara Pinto", "Tiago Correia", "Úrsula Dias", "Vasco Nunes",
            "Beatriz Rocha", "Carlos Vieira", "Daniela Cruz", "Eduardo Melo", "Filipa Neves",
            "Gonçalo Pires", "Helena Campos", "Ivo Barbosa", "Joana Freitas",
            "Luís Machado"
        };

        /// <summary>
        /// Departments, lists and schedules come first, because employees refer to them and users,
        /// zones and groups refer to employees.
        /// </summary>
        private void SeedCatalog()
        {
            SeedDepartments();
            SeedLists();
            SeedSchedulesAndProfiles();
            // Employees use ids from the three steps above: departments, cost centers, skills and
            // contracts from SeedLists, and profiles from SeedSchedulesAndProfiles. Those ids are
            // computed, not read, so this step still runs when an earlier insert failed.
            SeedEmployees();
            SeedUsers();
            SeedDevicesAndZones();
            // Alerts are linked to employees 1 to 3, so this step must come after SeedEmployees.
            SeedAlertsAndTemplates();
        }

        /// <summary>
        /// Three departments are created. SeedEmployees spreads employees over them with (i - 1) %
        /// 3 + 1, and the recruitment vacancies in the modules point at numbers 1 to 3 directly.
        /// </summary>
        private void SeedDepartments()
        {
            // The id is passed twice, once as the lookup key and once as the DTO key. Both must be
            // the same value, otherwise the existence check looks for a row that is never stored
            // under that id.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Department, 1), new DepartmentDto
            { IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 1), Name = "Administração", Code = "ADM", Description = "Departamento demo" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Department, 2), new DepartmentDto
            { IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 2), Name = "Produção", Code = "PRO", Description = "Departamento demo" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Department, 3), new DepartmentDto
            { IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 3), Name = "Logística", Code = "LOG", Description = "Departamento demo" });
        }

        /// <summary>
        /// Seeds the small lookup tables that employees, absences, extra hours and material
        /// requests refer to by slot and number.
        /// </summary>
        private void SeedLists()
        {
            // Slot numbers are fixed per table; changing one orphans the rows already stored under
            // the old id.
            for (int i = 1; i <= 3; i++)
            {
                Guid cityId = PortalDemoIds.Id(PortalDemoIds.City, i);
                // The nested conditional picks one name per pass of the loop; raising the loop
                // bound above 3 would give every extra entry the last branch's name.
                InsertIfMissing(cityId, new CityDto { IdCity = PortalDemoIds.Id(PortalDemoIds.City, i), Name = i == 1 ? "Lisboa" : (i == 2 ? "Porto" : "Coimbra") });

                Guid nationalityId = PortalDemoIds.Id(PortalDemoIds.Nationality, i);
                InsertIfMissing(nationalityId, new NationalityDto { IdNationality = PortalDemoIds.Id(PortalDemoIds.Nationality, i), Name = i == 1 ? "Portuguesa" : (i == 2 ? "Brasileira" : "Espanhola") });

                Guid costCenterId = PortalDemoIds.Id(PortalDemoIds.CostCenter, i);
                InsertIfMissing(costCenterId, new CostCenterDto { IdCostCenter = PortalDemoIds.Id(PortalDemoIds.CostCenter, i), Name = "Centro " + i, Code = "CC" + i, Description = "Centro de custo demo" });

                Guid contractId = PortalDemoIds.Id(PortalDemoIds.Contract, i);
                InsertIfMissing(contractId, new ContractDto { IdContract = PortalDemoIds.Id(PortalDemoIds.Contract, i), Name = i == 1 ? "Sem termo" : (i == 2 ? "Termo certo" : "Estágio"), ContractType = "Demo" });

                Guid documentTypeId = PortalDemoIds.Id(PortalDemoIds.DocumentType, i);
                InsertIfMissing(documentTypeId, new DocumentTypeDto { Id = PortalDemoIds.Id(PortalDemoIds.DocumentType, i), Name = i == 1 ? "Cartão de cidadão" : (i == 2 ? "Passaporte" : "Carta de condução") });

                Guid leaveTypeId = PortalDemoIds.Id(PortalDemoIds.LeaveType, i);
                InsertIfMissing(leaveTypeId, new LeaveTypeDto { IdLeaveType = PortalDemoIds.Id(PortalDemoIds.LeaveType, i), Name = i == 1 ? "Doença" : (i == 2 ? "Assuntos pessoais" : "Formação"), Category = "Demo" });

                Guid materialId = PortalDemoIds.Id(PortalDemoIds.MaterialOption, i);
                InsertIfMissing(materialId, new MaterialRequestOptionDto { Id = PortalDemoIds.Id(PortalDemoIds.MaterialOption, i), Name = i == 1 ? "Farda" : (i == 2 ? "Calçado" : "Capacete"), Enable = true });
            }

            // Four benefits and four skills are created. SeedEmployees assigns skill (i - 1) % 4 +
            // 1, so employee 5 gets skill 1 again.
            for (int i = 1; i <= 4; i++)
            {
                Guid benefitId = PortalDemoIds.Id(PortalDemoIds.Benefit, i);
                InsertIfMissing(benefitId, new BenefitDto { IdBenefit = PortalDemoIds.Id(PortalDemoIds.Benefit, i), Name = i == 1 ? "Seguro de saúde" : (i == 2 ? "Subsídio de refeição" : (i == 3 ? "Telemóvel" : "Viatura")), IsActive = true });

                Guid skillId = PortalDemoIds.Id(PortalDemoIds.Skill, i);
                InsertIfMissing(skillId, new SkillDto { IdSkill = PortalDemoIds.Id(PortalDemoIds.Skill, i), Name = i == 1 ? "Empilhador" : (i == 2 ? "Primeiros socorros" : (i == 3 ? "Inglês" : "Soldadura")) });
            }

            // Clock fixes the date to a constant day, so only the time of day is meaningful in
            // these fields.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.BreakType, 1), new BreakTypeDto { IdBreakType = PortalDemoIds.Id(PortalDemoIds.BreakType, 1), Name = "Almoço", Description = "Pausa de almoço", DefaultDuration = Clock(1, 0) });
            // Clock(0, 15) encodes a 15 minute default duration as a time of day on the fixed
            // date.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.BreakType, 2), new BreakTypeDto { IdBreakType = PortalDemoIds.Id(PortalDemoIds.BreakType, 2), Name = "Café", Description = "Pausa curta", DefaultDuration = Clock(0, 15) });

            // Overtime type 1 multiplies by 1.5 and applies by period, from 18:00 to 22:00.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.ExtraHourType, 1), new TypeExtraHourDto
            { IdTypeExtraHours = PortalDemoIds.Id(PortalDemoIds.ExtraHourType, 1), Code = "HE50", Description = "Hora extra 50%", Factor = 1.5m, IsByPeriod = true, StartTime = Clock(18, 0), EndTime = Clock(22, 0) });
            // Overtime type 2 doubles the hours and covers the period from midnight to 08:00.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.ExtraHourType, 2), new TypeExtraHourDto
            { IdTypeExtraHours = PortalDemoIds.Id(PortalDemoIds.ExtraHourType, 2), Code = "HE100", Description = "Hora extra 100%", Factor = 2m, IsByPeriod = true, StartTime = Clock(0, 0), EndTime = Clock(8, 0) });

            // The three reasons are used by SeedAbsences: reason 1 for the sick leave of employee
            // 6, reason 2 for employee 7 and reason 3 for the pending absence of employee 8.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Reason, 1), new ReasonDto { IdReasons = PortalDemoIds.Id(PortalDemoIds.Reason, 1), Name = "Doença", Abbreviation = "DOE", Description = "Baixa médica", Code = "DOE" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Reason, 2), new ReasonDto { IdReasons = PortalDemoIds.Id(PortalDemoIds.Reason, 2), Name = "Falta injustificada", Abbreviation = "FI", Description = "Falta sem justificação", Code = "FI" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Reason, 3), new ReasonDto { IdReasons = PortalDemoIds.Id(PortalDemoIds.Reason, 3), Name = "Formação", Abbreviation = "FOR", Description = "Ausência por formação", Code = "FOR" });
        }

        /// <summary>
        /// Creates two schedules, two profiles that match them, and for each profile a month plan
        /// for the previous and the current month.
        /// </summary>
        private void SeedSchedulesAndProfiles()
        {
            // The entry and exit windows are derived from the shift hours. Night 22:00 to 06:00
            // gives an entry window of 21:00 to 23:00 (capped at 23) and an exit window of 05:00
            // to 08:00. An exit at 22:00 or later would push StopExitHour past 23 and throw.
            ScheduleDto CreateSchedule(Guid id, string name, string code, bool night, DateTime entry, DateTime exit)
            {
                // Night schedules are drawn in black with white text and day schedules the other
                // way round.
                return new ScheduleDto
                {
                    IdSchedules = id,
                    Name = name,
                    Abbreviation = code,
                    Code = code,
                    Enabled = true,
                    CountAsNightHours = night,
                    AvailableToAllDepartments = true,
                    EntryHour = entry,
                    ExitHour = exit,
                    StartEntryHour = Clock(entry.Hour - 1, 0),
                    StopEntryHour = Clock(Math.Min(entry.Hour + 2, 23), 0),
                    StartExitHour = Clock(exit.Hour - 1, 0),
                    StopExitHour = Clock(exit.Hour + 2, 0),
                    MinWorkHours = Clock(8, 0),
                    Color = night ? "Black" : "White",
                    TextColor = night ? "White" : "Black"
                };
            }

            // Morning schedule: an entry at 08:00 gives an entry window of 07:00 to 10:00, and an
            // exit at 17:00 gives an exit window of 16:00 to 19:00.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Schedule, 1), CreateSchedule(PortalDemoIds.Id(PortalDemoIds.Schedule, 1), "Manhã demo", "MAN", false, Clock(8, 0), Clock(17, 0)));
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Schedule, 2), CreateSchedule(PortalDemoIds.Id(PortalDemoIds.Schedule, 2), "Noite demo", "NOI", true, Clock(22, 0), Clock(6, 0)));

            // Profile 1 goes to every employee outside 21 to 24 and profile 2 to the night
            // employees 21 to 24.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Profile, 1), new ProfileDto { IdProfile = PortalDemoIds.Id(PortalDemoIds.Profile, 1), Name = "Horário escritório", Description = "Perfil demo diurno", Code = "ESC", Enabled = true, AvailableToAllDepartments = true });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Profile, 2), new ProfileDto { IdProfile = PortalDemoIds.Id(PortalDemoIds.Profile, 2), Name = "Horário noturno", Description = "Perfil demo noturno", Code = "NOT", Enabled = true, AvailableToAllDepartments = true });

            // Profile index 1 and schedule 1 are paired, and index 2 with schedule 2. The index
            // only feeds the month plan ids, so it must stay different for each profile.
            SeedMonthPlan(1, PortalDemoIds.Id(PortalDemoIds.Profile, 1), PortalDemoIds.Id(PortalDemoIds.Schedule, 1));
            SeedMonthPlan(2, PortalDemoIds.Id(PortalDemoIds.Profile, 2), PortalDemoIds.Id(PortalDemoIds.Schedule, 2));
        }

        /// <summary>
        /// Builds the month plan rows for one profile. Each month gets a MonthSchedule row filled
        /// with the schedule on weekdays and a link row that ties that plan to the profile for a
        /// given year and month.
        /// </summary>
        private void SeedMonthPlan(int profileIndex, Guid profileId, Guid scheduleId)
        {
            // Plans cover the previous and the current month, starting on the first day of the
            // previous month.
            DateTime first = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(-1);
            // Offset 0 is the previous month and offset 1 the current month.
            for (int offset = 0; offset < 2; offset++)
            {
                // Adding months to a first of month keeps day 1, so a run in January gets December
                // of the year before for offset 0.
                DateTime month = first.AddMonths(offset);
                // Ids keep profile and month apart. Profile 2, offset 1 gives month 22 and link
                // 122; the link ids stay at 100 and above so they never collide with month ids.
                Guid monthId = PortalDemoIds.Id(PortalDemoIds.MonthSchedule, profileIndex * 10 + offset + 1);
                Guid linkId = PortalDemoIds.Id(PortalDemoIds.MonthSchedule, 100 + profileIndex * 10 + offset + 1);

                // The plan is filled before the insert; InsertIfMissing only writes it when the id
                // is absent.
                MonthScheduleDto monthSchedule = new MonthScheduleDto { IdMonthSchedules = monthId };
                ApplyWeekdaySchedule(monthSchedule, month.Year, month.Month, scheduleId);
                InsertIfMissing(monthId, monthSchedule);

                InsertIfMissing(linkId, new ProfileMonthScheduleDto
                {
                    IdProfileMonthSchedules = linkId,
                    Year = month.Year,
                    Month = month.Month,
                    IdProfile = profileId,
                    IdMonthSchedules = monthId
                });
            }
        }

        /// <summary>
        /// Writes each employee with a superior link, a profile period, a cost center, a skill and
        /// a contract. It then adds two data change requests and two proofs of life. Ids come from
        /// the employee number i.
        /// </summary>
        private void SeedEmployees()
        {
            // Employee 3 is the superior in every EmployeeSuperior row, the user of the manager
            // account, the head of both zones and both groups, and the sender in the SMS and audit
            // rows.
            Guid superiorId = PortalDemoIds.Id(PortalDemoIds.Employee, 3);

            // Number ranges give roles: 21-24 night profile, 25-26 old employees, 27-28 disabled,
            // 1-2 approval by a superior. The same numbers are relied on in the rolling clockings.
            for (int i = 1; i <= PortalDemoIds.EmployeeCount; i++)
            {
                Guid employeeId = PortalDemoIds.Id(PortalDemoIds.Employee, i);
                bool afternoon = i >= 21 && i <= 24;
                bool terminated = i >= 27 && i <= 28;
                bool old = i >= 25 && i <= 26;
                bool proofAlert = i <= 2;
                // Department cycle: employee 1 goes to department 1, 2 to 2, 3 to 3 and 4 back to
                // 1. Cost centers follow the same cycle below.
                Guid departmentId = PortalDemoIds.Id(PortalDemoIds.Department, (i - 1) % 3 + 1);
                // Employees 1-5 get birthdays on days 5 to 25 of the current month, which always
                // exist in every month; all the others are born on 15 January.
                int month = i <= 5 ? DateTime.Today.Month : 1;
                // Employees 1 to 5 get days 5, 10, 15, 20 and 25.
                int day = (i <= 5) ? i * 5 : 15;
                Guid profileId = afternoon ? PortalDemoIds.Id(PortalDemoIds.Profile, 2) : PortalDemoIds.Id(PortalDemoIds.Profile, 1);

                // Numbers run from 1000 upward (999 + i), and the email address is built from that
                // number. The birth year is 1980 + i % 20, so employee 19 is born in 1999 and
                // employee 20 in 1980. Only employees 1 and 2 need approval by a superior.
                EmployeeDto employee = new EmployeeDto
                {
                    IdEmployees = employeeId,
                    Number = 999 + i,
                    Name = EmployeeNames[i - 1],
                    DateBirthDecrypt = new DateTime(1980 + (i % 20), month, day),
                    IdDepartment = departmentId,
                    IdProfile = profileId,
                    Enable = !terminated,
                    PersonalEmailDecrypt = "demo" + (999 + i) + "@example.com",
                    TypeOfApproval = (int)(proofAlert ? TypeOfApproval.ApproveBySuperior : TypeOfApproval.NotApprove),
                    YearVacationDays = (byte)22,
                    HasAccess = true,
                    OldEmployee = old,
                    IdCostCenter = PortalDemoIds.Id(PortalDemoIds.CostCenter, (i - 1) % 3 + 1)
                };
                // The employee row is written before its links, so each link row points at an
                // employee that already exists when the insert succeeded.
                InsertIfMissing(employeeId, employee);

                // Employee 3 is the superior of everyone else, so it gets no superior link to
                // itself.
                if (i != 3)
                {
                    // The EmployeeLink slot holds four kinds of links, kept apart by offsets:
                    // superior i, cost center 100 + i, skill 200 + i and contract 300 + i. These
                    // ranges stay apart only while the employee count is below 100.
                    InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.EmployeeLink, i), new EmployeeSuperiorDto
                    {
                        IdEmployeeSuperior = PortalDemoIds.Id(PortalDemoIds.EmployeeLink, i),
                        IdEmployees = employeeId,
                        IdEmployeesSuperior = superiorId,
                        Level = 1,
                        TypeOfLevel = "0123"
                    });
                }

                // Employees 29 and 30 get no profile period.
                if (i < 29)
                {
                    // The period runs from one year before to two years after the day of the first
                    // run that inserts it; later runs keep those dates.
                    InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.EmployeeProfile, i), new EmployeeProfileDto
                    {
                        IdEmployeeProfile = PortalDemoIds.Id(PortalDemoIds.EmployeeProfile, i),
                        IdEmployee = employeeId,
                        IdProfile = profileId,
                        DataInit = DateTime.Today.AddYears(-1),
                        DataEnd = DateTime.Today.AddYears(2)
                    });
                }

                // The cost center link repeats the cost center set on the employee, with number 1
                // as the fallback.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.EmployeeLink, 100 + i), new EmployeeCostCenterDto
                {
                    Id = PortalDemoIds.Id(PortalDemoIds.EmployeeLink, 100 + i),
                    IdEmployees = employeeId,
                    IdCostCenter = employee.IdCostCenter ?? PortalDemoIds.Id(PortalDemoIds.CostCenter, 1)
                });

                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.EmployeeLink, 200 + i), new EmployeeSkillDto
                {
                    IdEmployeeSkill = PortalDemoIds.Id(PortalDemoIds.EmployeeLink, 200 + i),
                    IdEmployee = employeeId,
                    IdSkill = PortalDemoIds.Id(PortalDemoIds.Skill, (i - 1) % 4 + 1),
                    DateEnd = DateTime.Today.AddYears(1)
                });

                // Employees 1 and 2 get contract 2 and all others contract 1. Employee 5's
                // contract ends in 20 days, employee 6's in 45, and the others have no end date.
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.EmployeeLink, 300 + i), new EmployeeContractDto
                {
                    IdEmployeeContract = PortalDemoIds.Id(PortalDemoIds.EmployeeLink, 300 + i),
                    IdEmployee = employeeId,
                    IdContract = PortalDemoIds.Id(PortalDemoIds.Contract, i <= 2 ? 2 : 1),
                    StartDate = DateTime.Today.AddYears(-2),
                    EndDate = i == 5 ? DateTime.Today.AddDays(20) : (i == 6 ? (DateTime?)DateTime.Today.AddDays(45) : null)
                });
            }

            // Two unapproved change requests, an address for employee 4 and a mobile number for
            // employee 5. Both are recorded under the application's default user.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.DataChanged, 1), new EmployeeDataChangedDto
            {
                IdEmployeesDataChanged = PortalDemoIds.Id(PortalDemoIds.DataChanged, 1),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 4),
                Name = "Address",
                OldValue = "Rua Antiga 1",
                Value = "Rua Nova 10",
                Approved = false,
                IdUsers = AppIdentifiers.idUsers
            });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.DataChanged, 2), new EmployeeDataChangedDto
            {
                IdEmployeesDataChanged = PortalDemoIds.Id(PortalDemoIds.DataChanged, 2),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 5),
                Name = "PersonalMobilePhone",
                OldValue = "910000000",
                Value = "920000000",
                Approved = false,
                IdUsers = AppIdentifiers.idUsers
            });

            // One proof of life is current and one is two months overdue, for employees 25 and 26.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.ProofOfLife, 1), new EmployeeProofOfLifeDto
            {
                Id = PortalDemoIds.Id(PortalDemoIds.ProofOfLife, 1),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 25),
                DateProofOfLife = DateTime.Today.AddMonths(-6),
                DateNextProofOfLife = DateTime.Today.AddMonths(6),
                DateRealProofOfLife = DateTime.Today.AddMonths(-6),
                Notes = "Prova de vida em dia",
                Valid = true
            });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.ProofOfLife, 2), new EmployeeProofOfLifeDto
            {
                Id = PortalDemoIds.Id(PortalDemoIds.ProofOfLife, 2),
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 26),
                DateProofOfLife = DateTime.Today.AddYears(-2),
                DateNextProofOfLife = DateTime.Today.AddMonths(-2),
                DateRealProofOfLife = DateTime.Today.AddYears(-2),
                Notes = "Prova de vida em atraso",
                Valid = false
            });
        }

        /// <summary>
        /// Creates two portal accounts, the manager linked to employee 3 and the administrator
        /// linked to employee 1, and gives each one department.
        /// </summary>
        private void SeedUsers()
        {
            Guid userManagerId = PortalDemoIds.Id(PortalDemoIds.User, 1);
            Guid userAdminId = PortalDemoIds.Id(PortalDemoIds.User, 2);

            InsertIfMissing(userManagerId, new UserDto
            {
                IdUsers = userManagerId,
                Name = "Gestor demo",
                Username = "demo.gestor",
                Email = "demo.gestor@example.com",
                Password = "demo",
                Active = true,
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 3)
            });
            InsertIfMissing(userAdminId, new UserDto
            {
                IdUsers = userAdminId,
                Name = "Administração demo",
                Username = "demo.admin",
                Email = "demo.admin@example.com",
                Password = "demo",
                Active = true,
                IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 1)
            });

            // The user-department links take numbers 11 and 12 in the User slot. They are stored
            // in a different table from users 1 and 2, so the numbers only need to differ within
            // the slot.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.User, 11), new UserDepartmentDto
            {
                IdUsersDepartment = PortalDemoIds.Id(PortalDemoIds.User, 11),
                IdUsers = userManagerId,
                IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 1)
            });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.User, 12), new UserDepartmentDto
            {
                IdUsersDepartment = PortalDemoIds.Id(PortalDemoIds.User, 12),
                IdUsers = userAdminId,
                IdDepartment = PortalDemoIds.Id(PortalDemoIds.Department, 2)
            });
        }

        /// <summary>
        /// Creates four devices, two map zones, two access zones and two groups.
        /// </summary>
        private void SeedDevicesAndZones()
        {
            // All four devices share the application's one device type; their roles come from the
            // IsTimeDevice and IsAccessDevice flags.
            Guid deviceType = AppIdentifiers.idDevicesType;

            // Devices 1 and 2 are the time clocks: AddTimeMovement writes entries on 1 and exits
            // on 2. Device 3 is used for access movements, temperature readings and people counts,
            // and device 4 for park tickets.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Device, 1), new DeviceDto
            { IdDevices = PortalDemoIds.Id(PortalDemoIds.Device, 1), Name = "Relógio entrada", Code = "REL-IN", Type = deviceType, Enable = true, IsTimeDevice = true, IsAccessDevice = false });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Device, 2), new DeviceDto
            { IdDevices = PortalDemoIds.Id(PortalDemoIds.Device, 2), Name = "Relógio saída", Code = "REL-OUT", Type = deviceType, Enable = true, IsTimeDevice = true, IsAccessDevice = false });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Device, 3), new DeviceDto
            { IdDevices = PortalDemoIds.Id(PortalDemoIds.Device, 3), Name = "Leitor de acessos", Code = "ACC", Type = deviceType, Enable = true, IsTimeDevice = false, IsAccessDevice = true });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Device, 4), new DeviceDto
            { IdDevices = PortalDemoIds.Id(PortalDemoIds.Device, 4), Name = "Terminal parque", Code = "PARK", Type = deviceType, Enable = true, IsTimeDevice = false, IsAccessDevice = true });

            // Zone 1 is used for day clockings and access movements and zone 2 for night
            // clockings. Radius is stored as text.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Zone, 1), new ZoneDto
            { IdZones = PortalDemoIds.Id(PortalDemoIds.Zone, 1), Name = "Sede", IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 3), Active = true, Radius = "150", Coordinates = "38.7223,-9.1393", StartHour = Clock(0, 0), EndHour = Clock(23, 59) });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Zone, 2), new ZoneDto
            { IdZones = PortalDemoIds.Id(PortalDemoIds.Zone, 2), Name = "Armazém", IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, 3), Active = true, Radius = "200", Coordinates = "41.1579,-8.6291", StartHour = Clock(0, 0), EndHour = Clock(23, 59) });

            // Two access zones with capacities of 40 and 20.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.AccessZone, 1), new AccessZoneDto
            { IdAccessZones = PortalDemoIds.Id(PortalDemoIds.AccessZone, 1), Name = "Portaria", Code = "P1", Description = "Zona de acesso demo", Enable = true, MaxCapacity = 40 });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.AccessZone, 2), new AccessZoneDto
            { IdAccessZones = PortalDemoIds.Id(PortalDemoIds.AccessZone, 2), Name = "Piso produção", Code = "P2", Description = "Zona de acesso demo", Enable = true, MaxCapacity = 20 });

            // Both groups have employee 3 as the person responsible.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Group, 1), new GroupDto
            { IdGroups = PortalDemoIds.Id(PortalDemoIds.Group, 1), Name = "Colaboradores sede", Code = "G1", Description = "Grupo de acesso demo", Enable = true, IdResp = PortalDemoIds.Id(PortalDemoIds.Employee, 3) });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Group, 2), new GroupDto
            { IdGroups = PortalDemoIds.Id(PortalDemoIds.Group, 2), Name = "Turno noite", Code = "G2", Description = "Grupo de acesso demo", Enable = true, IdResp = PortalDemoIds.Id(PortalDemoIds.Employee, 3) });
        }

        /// <summary>
        /// Creates three alerts, each linked to the employee with the same number, two inactive
        /// alarms, one email template for each of two template types, and two inactive cloud
        /// services.
        /// </summary>
        private void SeedAlertsAndTemplates()
        {
            for (int i = 1; i <= 3; i++)
            {
                Guid alertId = PortalDemoIds.Id(PortalDemoIds.Alert, i);
                // Alert i belongs to employee i. The link rows take numbers 11 to 13 in the same
                // Alert slot, so they stay clear of alerts 1 to 3.
                InsertIfMissing(alertId, new AlertDto { IdAlerts = PortalDemoIds.Id(PortalDemoIds.Alert, i), Name = i == 1 ? "Atraso" : (i == 2 ? "Falta" : "Hora extra"), Time = "08:30", Date = DateTime.Today, Active = 1 });
                InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Alert, 10 + i), new EmployeeAlertDto
                { IdEmployeesAlerts = PortalDemoIds.Id(PortalDemoIds.Alert, 10 + i), IdAlerts = alertId, IdEmployees = PortalDemoIds.Id(PortalDemoIds.Employee, i), LastProcess = DateTime.Today.AddDays(-1) });
            }

            // Both alarms are stored with Active set to 0.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Alarm, 1), new AlarmDto { IdAlarm = PortalDemoIds.Id(PortalDemoIds.Alarm, 1), Name = "Alarme abertura", Time = "07:00", Date = DateTime.Today, Active = 0 });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.Alarm, 2), new AlarmDto { IdAlarm = PortalDemoIds.Id(PortalDemoIds.Alarm, 2), Name = "Alarme fecho", Time = "20:00", Date = DateTime.Today, Active = 0 });

            // Each template has its own type, so each one's active flag depends only on other
            // templates of the same type.
            InsertEmailTemplate(1, "Boas-vindas", "Generic", "Bem-vindo", "<p>Mensagem demo de boas-vindas.</p>");
            InsertEmailTemplate(2, "Credenciais", "NewUser", "Acesso ao portal", "<p>Mensagem demo de credenciais.</p>");

            // Both cloud services are stored with Active set to 0; they differ in service type and
            // time.
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.CloudService, 1), new CloudServiceDto
            { IdCloudService = PortalDemoIds.Id(PortalDemoIds.CloudService, 1), IdCloudServiceType = AppIdentifiers.idCloudServiceTypeExportFiles, Name = "Exportação demo", Time = "02:00", Date = DateTime.Today, Active = 0, DaysToRepeat = "1,2,3,4,5" });
            InsertIfMissing(PortalDemoIds.Id(PortalDemoIds.CloudService, 2), new CloudServiceDto
            { IdCloudService = PortalDemoIds.Id(PortalDemoIds.CloudService, 2), IdCloudServiceType = AppIdentifiers.idCloudServiceTypeImportMoviments, Name = "Importação demo", Time = "03:00", Date = DateTime.Today, Active = 0, DaysToRepeat = "1,2,3,4,5" });
        }

        /// <summary>
        /// A template is marked active only when no active, undeleted template of the same type
        /// exists. If that check fails it is inserted inactive.
        /// </summary>
        private void InsertEmailTemplate(int index, string name, string templateType, string subject, string bodyHtml)
        {
            // IsActive is evaluated before InsertIfMissing runs, so the template lookup happens on
            // every run, even when this template already exists and nothing is inserted.
            Guid templateId = PortalDemoIds.Id(PortalDemoIds.EmailTemplate, index);
            InsertIfMissing(templateId, new EmailTemplateDto
            {
                IdEmailTemplate = templateId,
                Name = name,
                TemplateType = templateType,
                Subject = subject,
                BodyHtml = bodyHtml,
                IsActive = !ActiveEmailTemplateExists(templateType)
            });
        }

        /// <summary>
        /// Checks whether a template of the given type is active and not soft-deleted, by reading
        /// every row with that TemplateType.
        /// </summary>
        private bool ActiveEmailTemplateExists(string templateType)
        {
            try
            {
                List<EmailTemplateDto> existing = _logic.CrudService.GetByColumn<EmailTemplateDto>(templateType, nameof(EmailTemplateDto.TemplateType));
                // A null or empty result means no active template exists, so the new template is
                // inserted active.
                return existing != null && existing.Exists(row => row.IsActive && !row.DeletedAt.HasValue);
            }
            catch (Exception ex)
            {
                // This error is only logged; it does not add to the failure count that Ensure
                // returns.
                _logic.Log.Error("Portal demo could not read email templates.", ex);
                // On a read error the code assumes an active template exists, so it never creates
                // a second active one.
                return true;
            }
        }
    }
}
