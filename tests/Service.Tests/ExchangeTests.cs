/*
 * Tests for the service's outward-facing jobs, each run end to end: a ServiceTry host is seeded
 * with rows, files or stub data, started, ticked once, and then checked through database queries,
 * written or removed files, mail files, or what an HR stub server recorded. Each test builds its
 * own ServiceTry inside a using block, so the database rows it adds stay within that test. Test
 * order does not matter, because every name, folder, address and street that could clash between
 * runs gets a fresh Guid fragment. The HTTP stubs are loaded before the host starts, because Give
 * blocks until the stub accepts the data.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using track.domain;
using Xunit;

namespace Service.Tests
{
    /// <summary>
    /// The jobs that reach outside: the HR alerts mailed through stubs/Smtp (SMTP_STANDIN,
    /// SMTP_MAILDIR), the Drarilin and Primavera export files, the uMan staff import and the push
    /// of employee data changes to the SAP HR web service, both through stubs/HrServers
    /// (HR_STANDIN_URL).
    /// </summary>
    public class ExchangeTests
    {
        /// <summary>
        /// Builds a stub server's base address: HR_STANDIN_URL if set, else the local default. Any
        /// trailing slash is trimmed before the server name and a final slash are added, so "uman"
        /// always gives exactly one slash on each side of it, whichever form the variable takes.
        /// </summary>
        private static string HrUrl(string server) => (Environment.GetEnvironmentVariable("HR_STANDIN_URL") ?? "http://127.0.0.1:5091/").TrimEnd('/') + "/" + server + "/";

        /// <summary>
        /// A single static client serves every test, both to load stub data and to read what a stub
        /// received.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Replaces a stub's staff list by PUTting the JSON to its "_staff" path and blocking on
        /// the reply. EnsureSuccessStatusCode throws on any non-2xx status, so a stub that is down
        /// or rejects the data fails the test before any service is built.
        /// </summary>
        private static void Give(string server, JArray staff) =>
            Http.PutAsync(HrUrl(server) + "_staff", new StringContent(staff.ToString(), Encoding.UTF8, "application/json")).GetAwaiter().GetResult().EnsureSuccessStatusCode();

        /// <summary>
        /// Stores the same number in number and in rhEmployeeNumber, so jobs that match on either
        /// column find the employee. Without an email argument the companyEmail column gets an
        /// empty string, not NULL.
        /// </summary>
        private static Guid AddEmployee(ServiceTry service, int number, string name, string email = "")
        {
            Guid id = Guid.NewGuid();
            service.Execute("INSERT INTO Employees (idEmployees, number, rhEmployeeNumber, name, companyEmail, enable, createdAt) VALUES (@Id, @Number, @Number, @Name, @Email, 1, @Now)",
                new { Id = id, Number = number, Name = name, Email = email, Now = DateTime.Now });
            return id;
        }

        [Fact]
        public void A_due_alerts_row_mails_the_superior_of_an_employee_over_the_daily_extra_hours()
        {
            string smtp = Environment.GetEnvironmentVariable("SMTP_STANDIN") ?? "127.0.0.1:2525";
            // A random address keeps this run's mail apart from others in the shared mail folder,
            // which is searched by that address below.
            string superiorEmail = "chefe-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            using (var service = new ServiceTry())
            {
                service.SetParameter("SmtpServer", smtp.Split(':')[0]);
                service.SetParameter("SmtpPort", smtp.Split(':')[1]);
                service.SetParameter("SmtpSsl", "False");
                service.SetParameter("EmailAuthMode", "ClassicSmtp");
                service.SetParameter("SmtpEmail", "alerts@example.com");
                service.SetParameter("SmtpTimeout", "10");
                Guid employee = AddEmployee(service, 7, "Ana Silva");
                Guid superior = AddEmployee(service, 8, "Rui Sousa", superiorEmail);
                service.Execute("INSERT INTO EmployeeSuperior (idEmployeeSuperior, idEmployees, idEmployeesSuperior, level, createdAt) VALUES (NEWID(), @Employee, @Superior, 1, @Now)",
                    new { Employee = employee, Superior = superior, Now = DateTime.Now });
                // Three extra hours dated yesterday at 18:00: the over-the-limit fact the alert is
                // expected to report to the level-1 superior.
                service.Execute("INSERT INTO ExtraHours (idExtraHours, idEmployees, date, Quantity) VALUES (NEWID(), @Employee, @Day, 3)",
                    new { Employee = employee, Day = DateTime.Today.AddDays(-1).AddHours(18) });
                service.AddDueService(AppIdentifiers.idCloudServiceTypeAlerts, "Alerts");
                service.Start();

                service.Tick();

                string folder = Environment.GetEnvironmentVariable("SMTP_MAILDIR") ?? Path.Combine(Path.GetTempPath(), "smtp-standin");
                // Reads every .eml in the folder and keeps the one mentioning the superior's
                // address. SingleOrDefault gives null when none matches, which fails NotNull, and
                // throws when two do.
                string mail = Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).SingleOrDefault(m => m.Contains(superiorEmail));
                Assert.NotNull(mail);
                Assert.Contains("Subject: Aviso de horas extra", mail);
            }
        }

        [Fact]
        public void A_documents_not_filled_rule_on_fields_10_to_13_sends_nothing_when_those_are_filled()
        {
            using (var service = new ServiceTry())
            {
                // The employee gets a company email, and the update below fills department,
                // personal email, NIB and social security, so none of the rule's fields is left
                // empty.
                Guid employee = AddEmployee(service, 7, "Ana Silva", "ana@example.com"), alert = Guid.NewGuid(), employeeAlert = Guid.NewGuid();
                service.Execute("UPDATE Employees SET idDepartment = @Department, personalEmail = 'ana@home.example', nib = 'PT50000201231234567890154', socialSecurity = '12345678901' WHERE idEmployees = @Id",
                    new { Department = AppIdentifiers.idDepartment, Id = employee });
                // dayOfMonth is set to today's day, so the monthly rule is due on whatever day the
                // test runs; properties lists the fields the rule checks, each followed by a
                // semicolon.
                service.Execute(@"INSERT INTO Alerts (idAlerts, idAlertType, name, active, oneTimePerMonth, dayOfMonth, properties, sendToEmployees, employeesSubjectTemplate, employeesBodyTemplate)
                    VALUES (@Id, @Type, 'Documents', 1, 1, @Day, '10;11;12;13;', 1, 'Missing', 'Missing')", new { Id = alert, Type = AppIdentifiers.idAlertsTypeDocumentsNotFilled, Day = DateTime.Now.Day });
                service.Execute("INSERT INTO EmployeesAlerts (idEmployeesAlerts, idEmployees, idAlerts) VALUES (@Id, @Employee, @Alert)", new { Id = employeeAlert, Employee = employee, Alert = alert });
                service.Start();

                service.Tick();

                // DateTime.Now is read only after the tick, so the row counts only if its
                // lastProcess is later than that moment, not merely set. The next assertion then
                // checks that no mail row was queued for it.
                Assert.Equal(1, service.Scalar<int>("SELECT COUNT(*) FROM EmployeesAlerts WHERE idEmployeesAlerts = @Id AND lastProcess > @Now", new { Id = employeeAlert, Now = DateTime.Now }));
                Assert.Equal(0, service.Scalar<int>("SELECT COUNT(*) FROM AlertsEmail WHERE idEmployeesAlerts = @Id", new { Id = employeeAlert }));
            }
        }

        [Fact]
        public void A_visitors_alert_not_due_is_stamped_with_today_at_four()
        {
            using (var service = new ServiceTry())
            {
                Guid alert = Guid.NewGuid(), visitorsAlert = Guid.NewGuid();
                // The alert is dated yesterday with repeat and oneTimePerMonth both 0, so it is
                // not due today.
                service.Execute("INSERT INTO Alerts (idAlerts, active, idAlertType, name, repeat, oneTimePerMonth, date, createdAt) VALUES (@Id, 1, @Type, 'Documentos', 0, 0, @Day, @Day)",
                    new { Id = alert, Type = AppIdentifiers.idAlertsTypeDocumentsEnding, Day = DateTime.Today.AddDays(-1) });
                service.Execute("INSERT INTO VisitorsAlerts (idVisitorsAlerts, idAlerts) VALUES (@Id, @Alert)", new { Id = visitorsAlert, Alert = alert });
                service.AddDueService(AppIdentifiers.idCloudServiceTypeAlerts, "Alerts");
                service.Start();

                service.Tick();

                // lastProcess must be exactly today at 04:00, read as a nullable date; a NULL or
                // any other time fails the comparison.
                Assert.Equal(DateTime.Today.AddHours(4), service.Scalar<DateTime?>("SELECT lastProcess FROM VisitorsAlerts WHERE idVisitorsAlerts = @Id", new { Id = visitorsAlert }));
            }
        }

        [Fact]
        public void An_export_files_row_writes_the_Drarilin_and_Primavera_files_of_yesterday()
        {
            DateTime day = DateTime.Today.AddDays(-1);
            // A fresh temp folder per run, so both export files are read back from a folder
            // holding nothing else.
            string folder = Path.Combine(Path.GetTempPath(), "svc-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var service = new ServiceTry())
            {
                Guid employee = AddEmployee(service, 7, "Ana Silva"), device = Guid.NewGuid(), card = Guid.NewGuid();
                service.Execute("INSERT INTO Devices (idDevices, name, Enable, number, type) VALUES (@Id, 'Entrance', 1, 3, @Type)", new { Id = device, Type = AppIdentifiers.idDevicesTypeZKBio });
                service.Execute("INSERT INTO RfidCards (idRfidCards, number, active) VALUES (@Id, '12345', 1)", new { Id = card });
                service.Execute("INSERT INTO EmployeesRfidCards (idEmployeesRfidCards, idEmployees, idRfidCards) VALUES (NEWID(), @Employee, @Card)", new { Employee = employee, Card = card });
                // Two approved time movements, entry at 09:00 and exit at 17:00 yesterday, give
                // the two Drarilin lines expected below.
                foreach (var (hour, type) in new[] { (9, AppIdentifiers.idMovimentsTypeEntryWork), (17, AppIdentifiers.idMovimentsTypeExitWork) })
                {
                    service.Execute(@"INSERT INTO Moviments (idMoviments, idEmployee, device, idUser, movimentType, date, approved, approvedBySuperior, isTimeMoviment, createdAt)
                        VALUES (NEWID(), @Employee, @Device, @User, @Type, @Date, 1, 1, 1, @Date)",
                        new { Employee = employee, Device = device, User = AppIdentifiers.idUsers, Type = type, Date = day.AddHours(hour) });
                }
                Guid extraType = Guid.NewGuid();
                service.Execute("INSERT INTO TypeExtraHours (idTypeExtraHours, code, description) VALUES (@Id, 'HE1', 'Extra')", new { Id = extraType });
                service.Execute("INSERT INTO ExtraHours (idExtraHours, idEmployees, idTypeExtraHours, date, Quantity) VALUES (NEWID(), @Employee, @Type, @Day, 2)",
                    new { Employee = employee, Type = extraType, Day = day.AddHours(18) });
                service.AddDueService(AppIdentifiers.idCloudServiceTypeExportFiles, "Export", numberDaysBack: 1);
                // The numbered pairs are settings handed to Start: here the folders and file names
                // the two export files are written to.
                service.Start((36, folder), (37, "primavera.txt"), (39, folder), (40, "drarilin.txt"));

                service.Tick();

                // The two expected lines match the two movements in order and differ in their
                // middle digits; each ends with yesterday as yyMMdd and the movement's time as
                // HHmmss, e.g. 090000 for the entry.
                Assert.Equal(new[] { $"30000000000000000001234545{day:yyMMdd}090000", $"30000000000000000001234553{day:yyMMdd}170000" },
                    File.ReadAllLines(Path.Combine(folder, "drarilin.txt")));
                // Single() requires exactly one Primavera line, from the one extra-hours row of
                // two hours.
                string extraHours = File.ReadAllLines(Path.Combine(folder, "primavera.txt")).Single();
                // The line begins with H, then the employee number 7 right-aligned, then yesterday
                // as ddMMyyyy and the type code HE1.
                Assert.StartsWith($"H         7{day:ddMMyyyy}HE1", extraHours);
                Assert.EndsWith("10000", extraHours);
            }
        }

        [Fact]
        public void An_export_files_row_writes_a_half_day_of_vacation_on_a_scheduled_weekday_to_the_Primavera_file()
        {
            // Yesterday, moved back past a weekend: on a Monday, Sunday and then Saturday are
            // skipped, ending on Friday.
            DateTime day = DateTime.Today.AddDays(-1);
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday) day = day.AddDays(-1);
            string folder = Path.Combine(Path.GetTempPath(), "svc-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var service = new ServiceTry())
            {
                // A schedule, a profile and a month schedule are chained so the employee has the
                // 09:00 to 18:00 schedule on that day.
                Guid employee = AddEmployee(service, 7, "Ana Silva"), schedule = Guid.NewGuid(), profile = Guid.NewGuid(), month = Guid.NewGuid();
                service.Execute(@"INSERT INTO Schedules (idSchedules, name, abbreviation, entryHour, exitHour, minWorkHours, startEntryHour, stopEntryHour, startExitHour, stopExitHour, hourToChangeDay, enabled)
                    VALUES (@Id, 'Normal', 'N', @Entry, @Exit, @Work, @Zero, @Zero, @Zero, @Zero, @Zero, 1)",
                    new { Id = schedule, Entry = new DateTime(1900, 1, 1, 9, 0, 0), Exit = new DateTime(1900, 1, 1, 18, 0, 0), Work = new DateTime(1900, 1, 1, 8, 0, 0), Zero = new DateTime(1900, 1, 1) });
                service.Execute("INSERT INTO Profile (idProfile, name, createdAt) VALUES (@Id, 'Office', @Now)", new { Id = profile, Now = DateTime.Now });
                // The day column's name is built from the day of month (the 14th gives day14), so
                // only that one day carries the schedule.
                service.Execute($"INSERT INTO MonthSchedules (idMonthSchedules, year, month, day{day.Day}) VALUES (@Id, @Year, @Month, @Schedule)", new { Id = month, day.Year, day.Month, Schedule = schedule });
                service.Execute("INSERT INTO ProfileMonthSchedules (idProfileMonthSchedules, idProfile, idMonthSchedules, year, month) VALUES (NEWID(), @Profile, @Month, @Year, @MonthNumber)",
                    new { Profile = profile, Month = month, day.Year, MonthNumber = day.Month });
                service.Execute("INSERT INTO EmployeeProfile (idEmployeeProfile, idEmployee, idProfile, dataInit, dataEnd) VALUES (NEWID(), @Employee, @Profile, @Start, @End)",
                    new { Employee = employee, Profile = profile, Start = day.AddYears(-1), End = day.AddYears(1) });
                // Half a day of vacation, from midnight to 13:00 on that day.
                service.Execute(@"INSERT INTO Vacations (idVacations, idEmployees, dateOfProccess, startDate, endDate, numberDays, approved, approvedBySuperior, createdAt)
                    VALUES (NEWID(), @Employee, @Day, @Day, @End, 0.5, 1, 1, @Day)", new { Employee = employee, Day = day, End = day.AddHours(13) });
                // numberDaysBack reaches back to the chosen day: one on most days, three when
                // Friday was picked on a Monday.
                service.AddDueService(AppIdentifiers.idCloudServiceTypeExportFiles, "Export", numberDaysBack: (DateTime.Today - day).Days);
                service.Start((36, folder), (37, "primavera.txt"));

                service.Tick();

                // The whole Primavera line is compared: it starts with F, the employee number, and
                // the day as ddMMyyyy.
                Assert.Equal($"F         7{day:ddMMyyyy}F50  4.0010000", File.ReadAllLines(Path.Combine(folder, "primavera.txt")).Single());
            }
        }

        [Fact]
        public void A_uMan_import_row_adds_new_staff_and_disables_who_resigned()
        {
            // 5009 has no resignation date and is new. 5010 resigned five days ago and already
            // exists, added below.
            var staff = new JArray(
                new JObject { ["employeeId"] = "5009", ["name"] = "Ana Silva", ["admissionDate"] = "2020-01-02", ["resignationDate"] = "" },
                new JObject { ["employeeId"] = "5010", ["name"] = "Rui Sousa", ["admissionDate"] = "2019-01-01", ["resignationDate"] = DateTime.Today.AddDays(-5).ToString("yyyy-MM-dd") });
            Give("uman", staff);

            using (var service = new ServiceTry())
            {
                Guid resigned = AddEmployee(service, 5010, "Rui Sousa");
                // The job reads the uMan stub at the address HrUrl builds and passes the login and
                // password given here.
                service.AddDueService(AppIdentifiers.idCloudServiceTypeImportEmployeesuMan, "uMan", apiUrl: HrUrl("uman"), login: "user", pass: "secret");
                service.Start();

                service.Tick();

                // The new person is added, enabled and not deleted; the resigned one is no longer
                // enabled.
                Assert.Equal(1, service.Scalar<int>("SELECT COUNT(*) FROM Employees WHERE number = 5009 AND name = 'Ana Silva' AND enable = 1 AND deletedAt IS NULL"));
                Assert.Equal(0, service.Scalar<int>("SELECT COUNT(*) FROM Employees WHERE idEmployees = @Id AND enable = 1", new { Id = resigned }));
            }
        }
    
        [Fact]
        public void A_SAP_employees_file_line_without_a_birth_date_keeps_the_known_employees_stored_one()
        {
            string folder = Path.Combine(Path.GetTempPath(), "svc-sapin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var service = new ServiceTry())
            {
                Guid employee = AddEmployee(service, 7, "Ana Silva");
                // A birth date is stored on the employee first, so it can be checked later that a
                // blank one in the file leaves it alone.
                var stored = service.Logic.CrudService.Get<track.domain.Entities.EmployeeDto>(employee);
                stored.DateBirthDecrypt = new DateTime(1980, 5, 17);
                service.Logic.CrudService.Update(stored);
                // The fixed-width line: begin date, no end date, number 7, the name, and blanks elsewhere (no birth date at 183).
                var line = new StringBuilder(new string(' ', 888));
                // Each Remove and Insert pair has the same length, so the line stays 888
                // characters: the date at 0 to 7, the padded number at 16 to 23, and the
                // nine-character name from 24.
                line.Remove(0, 8).Insert(0, "20200101").Remove(16, 8).Insert(16, "7       ").Remove(24, 9).Insert(24, "Ana Silva");
                // The file is written as ISO-8859-1 and ends in CRLF.
                File.WriteAllText(Path.Combine(folder, "colaboradores.txt"), line + "\r\n", Encoding.GetEncoding("iso-8859-1"));
                service.Start((25, folder));

                service.Tick();

                // The job removes the file once it has read it, and the stored birth date is
                // unchanged.
                Assert.False(File.Exists(Path.Combine(folder, "colaboradores.txt")));
                Assert.Equal(new DateTime(1980, 5, 17), service.Logic.CrudService.Get<track.domain.Entities.EmployeeDto>(employee).DateBirthDecrypt);
            }
        }

        [Fact]
        public void An_approved_address_change_is_sent_to_the_SAP_HR_web_service_and_cleared()
        {
            // The SAP stub is told to know personnel number 7, the employee added below.
            Give("sap", new JArray(new JObject { ["pernr"] = "7" }));
            // A unique street picks this run's call out of what the stub received from any run.
            string street = "Rua Nova " + Guid.NewGuid().ToString("N").Substring(0, 6);
            using (var service = new ServiceTry())
            {
                Guid employee = AddEmployee(service, 7, "Ana Silva"), change = Guid.NewGuid();
                service.Execute("UPDATE Employees SET City = @City WHERE idEmployees = @Id", new { City = AppIdentifiers.idCity, Id = employee });
                service.Execute("INSERT INTO EmployeesDataChanged (idEmployeesDataChanged, idEmployees, name, value, oldValue, approved, createdAt) VALUES (@Id, @Employee, 'address', @Street, '', 1, @Now)",
                    new { Id = change, Employee = employee, Street = street, Now = DateTime.Now });
                // The numbered pair is a setting handed to Start, set to "True" for this job.
                service.Start((24, "True"));

                service.Tick();

                // The stub lists every call it received. The assertion needs one address update
                // for number 7 with this street and country PT; the change row must then be
                // soft-deleted.
                JArray received = JArray.Parse(Http.GetStringAsync(HrUrl("sap") + "_received").GetAwaiter().GetResult());
                Assert.Contains(received, c => (string)c["function"] == "ZhrFmUpdateAddressData" && (string)c["PPernr"] == "7" && (string)c["PStras"] == street && (string)c["PLand1"] == "PT");
                Assert.Equal(1, service.Scalar<int>("SELECT COUNT(*) FROM EmployeesDataChanged WHERE idEmployeesDataChanged = @Id AND deletedAt IS NOT NULL", new { Id = change }));
            }
        }

        [Fact]
        public void Approved_changes_clearing_a_city_and_then_another_employees_address_are_both_cleared()
        {
            using (var service = new ServiceTry())
            {
                Guid first = AddEmployee(service, 7, "Ana Silva"), second = AddEmployee(service, 8, "Rui Sousa");
                // Both changes have empty values: the city one is dated a minute earlier, so it
                // comes before the other employee's address change.
                foreach (var (employee, name, at) in new[] { (first, "city", DateTime.Now.AddMinutes(-1)), (second, "address", DateTime.Now) })
                    service.Execute("INSERT INTO EmployeesDataChanged (idEmployeesDataChanged, idEmployees, name, value, oldValue, approved, createdAt) VALUES (NEWID(), @Employee, @Name, '', '', 1, @At)",
                        new { Employee = employee, Name = name, At = at });
                service.Start((24, "True"));

                service.Tick();

                // Both employees' change rows must end up soft-deleted, not just the one processed
                // first.
                Assert.Equal(2, service.Scalar<int>("SELECT COUNT(*) FROM EmployeesDataChanged WHERE idEmployees IN (@First, @Second) AND deletedAt IS NOT NULL", new { First = first, Second = second }));
            }
        }
    }
}
