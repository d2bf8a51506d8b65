/*
 * Checks report layouts by filling each report class with hand-built data and reading back the
 * exported cells. Each test builds what its report's AddData or addData takes, either DataTables
 * with named columns or view-model lists, then fills a report created over Logic(). Most tests
 * turn the report into rows of cell strings with Rows. The first test instead exports to an xlsx
 * file and reads it back with Read. IndexOf gives a row index for the cell texts it is given;
 * those indexes are compared to check which line comes before which, or used to pick a row for
 * further checks. The expected dates are in dd-MM-yyyy form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using track.application.Dtos.Reports;
using track.application.ReportViewModel;
using track.infrastructure.reporting.XtraReports;
using track.resources.Resources.Localization;
using Xunit;
using static Reporting.Tests.ReportSheet;

namespace Reporting.Tests
{
    /// <summary>
    /// One report of each family, filled through its AddData as its caller fills it and exported to
    /// xlsx: the cells hold the values given, each under its own employee.
    /// </summary>
    public class ReportFamiliesTests
    {
        /// <summary>
        /// The reporting period, 1 to 31 January 2024. It prints in the header as "01-01-2024 -
        /// 31-01-2024".
        /// </summary>
        private static readonly DateTime Start = new DateTime(2024, 1, 1);
        private static readonly DateTime Stop = new DateTime(2024, 1, 31);

        [Fact]
        public void Work_resume_the_service_mails_puts_each_day_under_its_employee()
        {
            // The tables the service hands over: the employees, then their days (ConsultData's shape).
            var employees = new DataTable();
            employees.Columns.Add("IdEmployee", typeof(Guid));
            employees.Columns.Add("Number", typeof(int));
            employees.Columns.Add("Name", typeof(string));
            employees.Columns.Add("depName", typeof(string));
            // Employee 1 is listed before employee 2, and the expected blocks follow that order.
            employees.Rows.Add(Guid.NewGuid(), 1, "Ana Lopes", "Fabrico");
            employees.Rows.Add(Guid.NewGuid(), 2, "Rui Costa", "Armazém");
            var days = new DataTable();
            // Only number (int) and date (DateTime) are typed; every other column, including the
            // times, is a string.
            foreach (var column in new[] { "number", "name", "date", "weekDayName", "movEntry1", "movExit1", "movEntry2", "movExit2", "expectedHours", "efectiveHours", "extraHours", "late", "absenceInfo" })
                days.Columns.Add(column, column == "number" ? typeof(int) : column == "date" ? typeof(DateTime) : typeof(string));
            // Employee 2's day is the first row of the table, yet the order check at the end
            // expects it after all of employee 1's block. This shows that days are placed under
            // their employee, not in table order.
            days.Rows.Add(2, "Rui Costa", new DateTime(2024, 1, 2), "Terça", "09:00", "13:00", "14:00", "18:30", "08:00", "08:30", "00:30", "", "");
            days.Rows.Add(1, "Ana Lopes", new DateTime(2024, 1, 2), "Terça", "08:00", "12:00", "13:00", "17:00", "08:00", "08:00", "", "", "");
            // An absent day: no movements, 00:00 effective, 08:00 in late, and the absence text.
            days.Rows.Add(1, "Ana Lopes", new DateTime(2024, 1, 3), "Quarta", "", "", "", "", "08:00", "00:00", "", "08:00", "Falta injustificada");

            var report = new EmplDayResumeMovsXtraReport(Logic());
            report.addData(employees, days, Start, Stop, "", false, false);
            // A unique name in the temp folder, so parallel or repeated runs don't collide.
            string file = Path.Combine(Path.GetTempPath(), "Relatorio_" + Guid.NewGuid().ToString("N") + ".xlsx");
            report.ExportToXlsx(file);
            List<List<string>> rows;
            // The using closes the stream before File.Delete, which on Windows fails for a file
            // that is still open.
            using (var stream = File.OpenRead(file))
                rows = Read(stream);
            File.Delete(file);

            IndexOf(rows, "01-01-2024 - 31-01-2024");
            int ana = IndexOf(rows, "1", "Ana Lopes", "Fabrico");
            int rui = IndexOf(rows, "2", "Rui Costa", "Armazém");
            int anaWorked = IndexOf(rows, "02-01-2024", "Terça", "08:00", "12:00", "13:00", "17:00");
            int anaAbsent = IndexOf(rows, "03-01-2024", "Quarta", "Falta injustificada");
            // This row checks the first entry (09:00), the last exit (18:30), the effective 08:30
            // and the extra 00:30; the middle movements are not listed.
            int ruiWorked = IndexOf(rows, "02-01-2024", "Terça", "09:00", "18:30", "08:30", "00:30");
            // Each employee's line comes before its own days, and employee 1's whole block comes
            // before employee 2's.
            Assert.True(ana < anaWorked && anaWorked < anaAbsent && anaAbsent < rui && rui < ruiWorked);
        }

        [Fact]
        public void Movements_report_lists_each_treated_movement()
        {
            var report = new EmplTratedMovsXtraReport(Logic());
            report.AddData(new List<EmployeeMovimentsReportViewModel>
            {
                new EmployeeMovimentsReportViewModel { Number = 12, Name = "Marta Reis", DepName = "Logística", Date = new DateTime(2024, 1, 5, 8, 1, 30), MtName = "Entrada", Justification = "", DeviceName = "Portaria" },
                new EmployeeMovimentsReportViewModel { Number = 12, Name = "Marta Reis", DepName = "Logística", Date = new DateTime(2024, 1, 5, 17, 2, 0), MtName = "Saída", Justification = "Esquecimento", DeviceName = "Portal" }
            }, Start, Stop, false);

            var rows = Rows(report);

            // The movement time prints with seconds. The justification is empty here, so the
            // listed cells go straight to the device.
            IndexOf(rows, "12", "Marta Reis", "Logística", "05-01-2024 08:01:30", "Entrada", "Portaria");
            IndexOf(rows, "12", "Marta Reis", "Logística", "05-01-2024 17:02:00", "Saída", "Esquecimento", "Portal");
            // No argument to AddData carries "supervisor", so this checks text the report prints
            // on its own.
            IndexOf(rows, "supervisor");
        }

        [Fact]
        public void Absences_report_fills_the_day_columns_of_the_period_and_the_totals()
        {
            var report = new EmployeesAbsencesXtraReport(Logic());
            // Days is positional: three entries for the three days of the period (1 to 3 January),
            // with the second one blank.
            report.AddData(new List<AbsenceReportViewModel>
            {
                new AbsenceReportViewModel
                {
                    Number = 31, Name = "Paulo Dias", Vacancies = "1", InjustAbsences = "1", JustAbsences = "0",
                    Days = new List<AbsenceReportDaysViewModel>
                    {
                        new AbsenceReportDaysViewModel { Value = "V", BackgroundColor = "#90EE90", ForegroundColor = "#000000" },
                        new AbsenceReportDaysViewModel { Value = "", BackgroundColor = "", ForegroundColor = "" },
                        new AbsenceReportDaysViewModel { Value = "FI", BackgroundColor = "#FF0000", ForegroundColor = "#FFFFFF" }
                    }
                }
            }, Start, new DateTime(2024, 1, 3), "", false);

            var rows = Rows(report);

            // The header carries the three days of the period (1 to 3 January); the other columns stay blank.
            int days = IndexOf(rows, "1", "2", "3");
            // The period ends on the 3rd, so the header has no day 4.
            Assert.DoesNotContain("4", rows[days]);
            // The day values sit in the day columns, then the vacation, unjustified and justified totals.
            int paulo = IndexOf(rows, "31", "Paulo Dias", "V", "FI");
            // Traced: removing blanks drops day 2's empty cell, leaving 31, the name, V, FI, then
            // Vacancies 1, InjustAbsences 1 and JustAbsences 0.
            Assert.Equal(new[] { "31", "Paulo Dias", "V", "FI", "1", "1", "0" }, rows[paulo].Where(c => c != ""));
        }

        [Fact]
        public void Monthly_schedule_shows_the_month_days_each_employee_works_and_the_legend()
        {
            var employee = new ScheduleByMonthReportEmployeeViewModel { Number = 8, Name = "Inês Faria", Department = "Loja" };
            // Value is F when day % 7 == 3, which happens on days 3, 10, 17 and 24. That gives 4 F
            // and 25 M days out of 29.
            for (int day = 1; day <= 29; day++)
                employee.Days.Add(new ScheduleByMonthReportDaysViewModel { Day = day, Value = day % 7 == 3 ? "F" : "M", BackgroundColor = "#FFFFFF", ForegroundColor = "#000000" });
            // Reasons is an empty list, not null, so the legend holds only the one schedule.
            var month = new ScheduleByMonthReportViewModel
            {
                Year = 2024, Month = 2,
                Employees = new List<ScheduleByMonthReportEmployeeViewModel> { employee },
                Schedules = new List<SchedulesReportScheduleViewModel> { new SchedulesReportScheduleViewModel { Abbreviation = "M", Name = "Manhã", EntryExitDescription = "08:00-16:00", BackgroundColor = "#FFFF00", ForegroundColor = "#000000" } },
                Reasons = new List<SchedulesReportReasonViewModel>()
            };

            var report = new EmployeesMonthlySchedulesXtraReport(Logic());
            report.AddData(month, false);
            var rows = Rows(report);

            // February 2024 has 29 days: the columns for the 30th and 31st are emptied.
            int header = IndexOf(rows, "1", "28", "29");
            Assert.DoesNotContain("30", rows[header]);
            int inês = IndexOf(rows, "8", "Inês Faria", "M", "F");
            // 25 is the count of M days traced above.
            Assert.Equal(25, rows[inês].FindAll(c => c == "M").Count);
            IndexOf(rows, "M", "Manhã");
            IndexOf(rows, "08:00-16:00");
            IndexOf(rows, "Loja");
        }

        [Fact]
        public void Access_report_lists_the_employee_accesses()
        {
            var report = new XtraReportAccessEmployeeMovements(Logic());
            // The period is passed as a ready string, and the header shows it exactly as given.
            report.addReportData(new List<ReportAccessEmployeeMovementsDto>
            {
                new ReportAccessEmployeeMovementsDto { Number = 40, Name = "Carla Nunes", DepartmentName = "Segurança", MovimentsType = "Cartão", Date = new DateTime(2024, 1, 9, 7, 55, 0), DeviceName = "Torniquete 1", MovimentDirection = "Entrada", Location = "Piso 0" }
            }, "2024-01-01 - 2024-01-31", false);

            var rows = Rows(report);

            IndexOf(rows, "2024-01-01 - 2024-01-31");
            // The access time is not checked; the other fields appear in the order listed.
            IndexOf(rows, "40", "Carla Nunes", "Segurança", "Cartão", "Torniquete 1", "Entrada", "Piso 0");
        }

        [Fact]
        public void Canteen_report_lists_the_reservations_the_data_layer_gives()
        {
            // The columns GetListCanteenMenuReservations returns.
            var data = new DataTable();
            // Every column is a string except canceled and checkIn, so the dates print exactly as
            // written in the row.
            foreach (var column in new[] { "idCanteenMenuReservations", "number", "name", "dateReservation", "weekDay", "plates", "createdAt", "dateCancel", "dateCheckIn", "idCanteenPlates" })
                data.Columns.Add(column, typeof(string));
            data.Columns.Add("canceled", typeof(bool));
            data.Columns.Add("checkIn", typeof(bool));
            // dateCancel and dateCheckIn are empty, and both flags are false: a live reservation.
            data.Rows.Add(Guid.NewGuid().ToString(), "7", "Sofia Matos", "2024-01-10", "Quarta-feira", "Sopa, Peixe grelhado", "2024-01-08 10:15:00", "", "", Guid.NewGuid().ToString(), false, false);

            var report = new XtraReportCanteenMenuReservation(Logic());
            report.addData(data, false);
            var rows = Rows(report);

            // The cancel and check-in cells are not checked.
            IndexOf(rows, "7", "Sofia Matos", "2024-01-10", "Quarta-feira", "Sopa, Peixe grelhado", "2024-01-08 10:15:00");
        }

        [Fact]
        public void Task_management_hours_put_each_day_under_its_employee()
        {
            // These ids are the only link between the TaskManagement entries and their Rows.
            Guid hugo = Guid.NewGuid(), vera = Guid.NewGuid();
            // Rows lists employee 4's day first, while TaskManagement lists employee 3 first; the
            // expected order follows TaskManagement.
            var data = new EmployeeTaskManagementReportViewModel
            {
                TaskManagement = new List<EmployeeTaskManagementReportTaskViewModel>
                {
                    new EmployeeTaskManagementReportTaskViewModel { IdEmployee = hugo, Number = 3, Name = "Hugo Sá", DepName = "Obras", TotalEfectiveHours = new TimeSpan(7, 30, 0) },
                    new EmployeeTaskManagementReportTaskViewModel { IdEmployee = vera, Number = 4, Name = "Vera Lima", DepName = "Obras", TotalEfectiveHours = new TimeSpan(4, 0, 0) }
                },
                Rows = new List<EmployeeTaskManagementReportRowsViewModel>
                {
                    new EmployeeTaskManagementReportRowsViewModel { IdEmployee = vera, Date = new DateTime(2024, 1, 4), WeekDayName = "Quinta", MovEntry1 = "14:00", MovExit1 = "18:00", EfectiveHours = "04:00" },
                    new EmployeeTaskManagementReportRowsViewModel { IdEmployee = hugo, Date = new DateTime(2024, 1, 4), WeekDayName = "Quinta", MovEntry1 = "08:00", MovExit1 = "15:30", EfectiveHours = "07:30" }
                }
            };

            var report = new EmplOutServiceXtraReport(Logic());
            report.AddData(data, Start, Stop, false);
            var rows = Rows(report);

            // The TimeSpan total 7:30 prints as 07:30:00, TimeSpan's default format. The day's
            // effective cell stays "07:30", the string given.
            int hugoLine = IndexOf(rows, "3", "Hugo Sá", "Obras", "07:30:00");
            int hugoDay = IndexOf(rows, "04-01-2024", "Quinta", "08:00", "15:30", "07:30");
            int veraLine = IndexOf(rows, "4", "Vera Lima", "Obras", "04:00:00");
            int veraDay = IndexOf(rows, "04-01-2024", "Quinta", "14:00", "18:00", "04:00");
            // Each employee's day sits directly under its own total line, in TaskManagement order.
            Assert.True(hugoLine < hugoDay && hugoDay < veraLine && veraLine < veraDay);
        }

        [Fact]
        public void Employee_file_lists_the_employee_details()
        {
            var report = new Report_EmployeesDetail(Logic());
            // "gestor" is the second argument, and the check at the end finds it printed on the
            // report.
            report.AddData(new List<EmployeesDetailReportViewModel>
            {
                new EmployeesDetailReportViewModel
                {
                    Number = 55, Name = "Luís Tavares", Department = "Qualidade", JoinDate = new DateTime(2019, 3, 15), CompanyEmail = "luis.tavares@empresa.pt",
                    CompanyPhone = "210000000", Gender = "M", DateBirth = new DateTime(1985, 7, 2), Address = "Rua Direita 10", PostalCode = "1000-001",
                    CityName = "Lisboa", FiscalNumber = "123456789", IdentityTicket = "12345678"
                }
            }, "gestor", false);

            var rows = Rows(report);

            // Phone, gender, postal code and identity number are filled but not checked here.
            IndexOf(rows, "55", "Luís Tavares", "Qualidade", "15-03-2019", "luis.tavares@empresa.pt", "02-07-1985", "Rua Direita 10", "Lisboa", "123456789");
            IndexOf(rows, "gestor");
        }

        [Fact]
        public void Vacations_report_puts_each_month_days_in_its_column_and_the_year_total()
        {
            var report = new EmployeesVacacionsXtraReport(Logic());
            // Month2 and Month8 are February and August. The other month properties stay unset,
            // which leaves their columns blank.
            report.AddData(new List<VacationReportViewModel>
            {
                new VacationReportViewModel { Number = 21, Name = "Rita Alves", Month2 = "12-16", Month8 = "1-10; 28", Total = "16" }
            }, 2024, "gestor", "", false);

            var rows = Rows(report);

            // February's and August's days in their month columns, the year's total days last.
            int rita = IndexOf(rows, "21", "Rita Alves", "12-16", "1-10; 28", "16");
            // Only these five cells are non-blank: the ten blank months leave nothing.
            Assert.Equal(new[] { "21", "Rita Alves", "12-16", "1-10; 28", "16" }, rows[rita].Where(c => c != ""));
            // The month headers come from Resx, so they follow the resource culture in effect for
            // the run.
            int months = IndexOf(rows, Resx.January, Resx.February, Resx.August, Resx.December);
            // The February header and the "12-16" value share a column index, so the value sits
            // under its own month.
            Assert.Equal(rows[months].IndexOf(Resx.February), rows[rita].IndexOf("12-16"));
            Assert.Equal(rows[months].IndexOf(Resx.August), rows[rita].IndexOf("1-10; 28"));
        }

        [Fact]
        public void Vacations_by_group_report_shows_each_employee_only_his_own_days()
        {
            var data = new VacationByGroupReportResult();
            // A single selected month, January 2024, which both rows belong to.
            data.SelectedMonths.Add(new SelectedMonthViewModel { Month = 1, Year = 2024 });
            data.Rows.Add(new VacationByGroupReportViewModel { Number = 41, Name = "Sara Matos", Month = 1, Year = 2024,
                Days = { new VacationByGroupDayViewModel { Day = 5, Value = "VA", BackColor = "#90EE90", TextColor = "#000000" } } });
            data.Rows.Add(new VacationByGroupReportViewModel { Number = 42, Name = "Hugo Neves", Month = 1, Year = 2024,
                Days = { new VacationByGroupDayViewModel { Day = 8, Value = "VP", BackColor = "#FFFF00", TextColor = "#000000" } } });
            // A totals entry for the month, with no values set.
            data.Totals.Add(new VacationByGroupTotalsRowViewModel { Month = 1, Year = 2024 });

            var report = new XtraReportVacationsOverall(Logic());
            report.AddData(data, false);
            var rows = Rows(report);

            // Sara's day 5 stays hers: Hugo has no entry for that day.
            IndexOf(rows, "41", "Sara Matos", "VA");
            int hugo = IndexOf(rows, "42", "Hugo Neves", "VP");
            // Employee 42 has only day 8, so employee 41's VA must not spill into this row.
            Assert.DoesNotContain("VA", rows[hugo]);
        }

        [Fact]
        public void Night_work_report_keeps_the_minus_of_a_package_balance_under_an_hour()
        {
            // The employees with their totals (minutes, compensatory ones in seconds), then their days.
            var employees = new DataTable();
            employees.Columns.Add("idEmployee", typeof(Guid));
            employees.Columns.Add("number", typeof(int));
            employees.Columns.Add("name", typeof(string));
            employees.Columns.Add("depName", typeof(string));
            // Twenty total columns, all int. The comment above gives their units.
            var totals = new[] { "totalBreak", "totalEffective", "totalMeal", "totalExtra", "totalExtraNight", "totalWeeklyComplementaryBreakUntil8h", "totalWeeklyComplementaryBreakAfter8h", "totalHolidayUntil8h", "totalHolidayAfter8h", "totalCompensatoryBreak", "totalWeeklyRequiredBreakUntil8h", "totalWeeklyRequiredBreakAfter8h", "totalPackageHoursPositive", "totalPackageHoursNegative", "totalPackageHoursBefore", "totalPackageHours", "totalCompensatoryBreakBefore", "totalCompensatoryBreakAvailable", "totalcompensatoryBreakManual", "totalCompensatoryBreakFinal" };
            foreach (var column in totals)
                employees.Columns.Add(column, typeof(int));
            var id = Guid.NewGuid();
            var employee = employees.Rows.Add(id, 7, "Vera Lima", "Turnos");
            foreach (var column in totals)
                employee[column] = column == "totalPackageHours" ? -30 : 0;
            // The days table carries only the key, the number and the date, the date as text.
            var days = new DataTable();
            days.Columns.Add("idEmployee", typeof(Guid));
            days.Columns.Add("number", typeof(int));
            days.Columns.Add("date", typeof(string));
            days.Rows.Add(id, 7, "08-01-2024");

            var report = new XtraReportEmployeesNightWork(Logic());
            report.addData(employees, days, Start, Stop, "", "", false);
            var rows = Rows(report);

            // Half an hour short: the balance reads -0:30:00, not a half-hour credit.
            IndexOf(rows, "Vera Lima");
            // Traced: -30 has a zero hour part, which carries no sign, so the minus must come from
            // the whole value to read -0:30:00.
            IndexOf(rows, "-0:30:00");
            // r is a row of cells, so Contains matches a whole cell. "-0:30:00" does not count;
            // only an unsigned cell fails.
            Assert.DoesNotContain(rows, r => r.Contains("0:30:00"));
        }

        [Fact]
        public void Visitors_parking_report_shows_the_access_date_and_device()
        {
            var report = new XtraReportLprVisitors(Logic());
            report.addReportData(new List<ReportLprVisitorAccessRowDto>
            {
                new ReportLprVisitorAccessRowDto { Number = 5, Name = "Tiago Rocha", Plate = "AA-00-BB", AccessLabel = "Autorizado", Date = new DateTime(2024, 1, 11, 9, 30, 0), DeviceName = "Cancela Norte", MovimentDirection = "Entrada", Location = "Parque" }
            }, "2024-01-01 - 2024-01-31", false);

            var rows = Rows(report);

            // The plate is listed after the access label, an order different from the DTO's
            // property order.
            int tiago = IndexOf(rows, "5", "Tiago Rocha", "Autorizado", "AA-00-BB", "Cancela Norte", "Entrada", "Parque");
            // The date format is not pinned down; the check is only that some cell of the row
            // contains the year.
            Assert.Contains(rows[tiago], c => c.Contains("2024"));
        }

        [Fact]
        public void Career_function_report_shows_each_employee_function()
        {
            var report = new XtraReportCareerFunction(Logic());
            // The date argument is 31 January 2024. The function code T2 is not among the checked
            // cells.
            report.AddData(new List<CareerFunctionReportViewModel>
            {
                new CareerFunctionReportViewModel { Number = 9, Name = "Nuno Pires", Department = "Manutenção", CareerFunctionCode = "T2", CareerFunctionName = "Técnico de 2.ª", StartDate = new DateTime(2021, 6, 1) }
            }, new DateTime(2024, 1, 31), "", false);

            var rows = Rows(report);

            // The start date prints as 01-06-2021, after the function's name.
            IndexOf(rows, "9", "Nuno Pires", "Manutenção", "Técnico de 2.ª", "01-06-2021");
        }
    }
}
