/*
 * Builds the rows of a work-resume treatment report, one per employee and day, each pairing a
 * WorkResumeDto with an HourPackageResumeDto plus the employee's number, name and department. When
 * the demo parameter is on, it returns a fixed set of rows for two employees over two months,
 * assembled inline, and never touches the data layer. Otherwise it loads stored rows from the
 * work-resume repository. It can then add virtual rows for employee-days with no record, fill
 * their expected hours and absences, and attach a per-day characterized extra-hours summary. Both
 * paths merge employee display info and sort by employee number and then date; two local helpers
 * turn "hh:mm" strings into timestamps or minute counts.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using track.application.Models;
using track.application.ViewModels;
using track.application.Dtos.Helpers;
using track.application.Helpers;
using track.domain.Entities;
using track.domain.Constants;
using track.domain;
using track.resources.Resources;
using Localization = track.resources.Resources.Localization;

namespace track.application.Reporting
{
    public partial class WorkResumeReport : ReportBase
    {
        /// <summary>
        /// Returns one row per employee and day for the requested employees and inclusive date
        /// range. The pLogic parameters choose the path: the demo flag short-circuits to built-in
        /// rows, while AllDaysInReports and ShowExpectedHoursInAllReportDays decide whether days
        /// without stored records appear. Both paths end with ToList on a sorted sequence, so the
        /// caller gets a fresh list. Its row objects are still the same instances that were built
        /// here or returned by the repository.
        /// </summary>
        public List<EmployeeTreatmentViewModel> GetEmployeeTreatmentViewModel(
            List<Guid> idEmployeeList, DateTime startDate, DateTime endDate)
        {
            // In this branch idEmployeeList, startDate and endDate are not consulted, so every
            // call returns the same rows. The repository load, virtual-day creation,
            // expected-hours fill and characterized extra-hours steps further down are never
            // reached, because the branch ends with its own return.
            if (pLogic.Parameters.ParametersDto.PortalUseDemo)
            {
                // Collects the demo rows in whatever order the blocks below append them; the final
                // sort on Number and then Date puts them in report order, so a block can be added
                // anywhere. Every row repeats the employee id and the date, split into Day, Month
                // and Year, on both DTOs. Every row also sets ExtraHoursAproved to the negation of
                // ApprovalExtraHoursRequired, so extra hours start as approved only when approval
                // is not required.
                var result = new List<EmployeeTreatmentViewModel>();
                
                // --- Employee 1 (Demo Data) ---
                var employeeId1 = Guid.Parse("83af10a4-e22f-4436-bd5a-aa1357952787");
                
                // 2021-01-01
                var df1 = DateTime.Parse("2021-01-01");
                // Holiday row: magenta background, navy text and the "- Feriado" observation. Both
                // DTOs have an empty id and IsNew true, and the row carries no marks, no expected
                // or effective hours and no hour-package Total. The hour package is marked
                // Approved with JustificationByEmployee true and the package-hours type, like
                // every demo row. The holidays in both months for both employees are built with
                // these same values.
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId1, Date = df1, Day = df1.Day, Month = df1.Month, Year = df1.Year, BackColor = "#FF00FF", TextColor = "#000080", Observations = "- Feriado", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId1, Date = df1, Day = df1.Day, Month = df1.Month, Year = df1.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                
                // 2021-01-02
                var df2 = DateTime.Parse("2021-01-02");
                // Rest-day template: DarkGray on Black, empty work-resume id, IsNew true, and no
                // marks, MinWorkHours, EfectiveWorkHours or observation. The hour package likewise
                // has no id and no Total. Most rest rows later in this branch are this same object
                // with only the date, employee id, number and name changed.
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId1, Date = df2, Day = df2.Day, Month = df2.Month, Year = df2.Year, BackColor = "DarkGray", TextColor = "Black", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId1, Date = df2, Day = df2.Day, Month = df2.Month, Year = df2.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                
                // 2021-01-03
                var df3 = DateTime.Parse("2021-01-03");
                // Same rest template for the next date. Later runs of consecutive rest days build
                // this same object from arrays of dates or tuples inside loops instead of
                // repeating the literal.
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId1, Date = df3, Day = df3.Day, Month = df3.Month, Year = df3.Year, BackColor = "DarkGray", TextColor = "Black", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId1, Date = df3, Day = df3.Day, Month = df3.Month, Year = df3.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                
                // 2021-01-04
                var df4 = DateTime.Parse("2021-01-04");
                // M1=04:51, M2=13:00, M3=14:00, M4=18:00, M5=19:00, M6=19:30
                // StartOfDay: 2021-01-04 00:00:00
                // EndOfDay: 2021-01-04 00:00:00 + 1 day - 1sec
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 12:39 (759 min)
                // ExtraHoursOriginalValue: 04:39 (279 min)
                // BackColor: White, TextColor: Black
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Parse("a278f6af-d146-4c7a-9e52-ee8181f5a7ab"), IdEmployee = employeeId1, Date = df4, Day = df4.Day, Month = df4.Month, Year = df4.Year, M1 = ParseTime("04:51", df4), M2 = ParseTime("13:00", df4), M3 = ParseTime("14:00", df4), M4 = ParseTime("18:00", df4), M5 = ParseTime("19:00", df4), M6 = ParseTime("19:30", df4), StartOfDay = df4.Date, EndOfDay = df4.Date.AddDays(1).AddSeconds(-1), MinWorkHours = AppConstants.GetMinimunDate().AddHours(8), EfectiveWorkHours = AppConstants.GetMinimunDate().Add(TimeSpan.FromMinutes(759)), ExtraHoursOriginalValue = AppConstants.GetMinimunDate().Add(TimeSpan.FromMinutes(279)), BackColor = "White", TextColor = "Black", Observations = "Horas Extra", IsNew = false, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdHoursPackageResume = Guid.Parse("046a3e83-3a9e-4da9-8139-3dd866dc7f00"), IdEmployee = employeeId1, Date = df4, Day = df4.Day, Month = df4.Month, Year = df4.Year, Total = (float)ParseMinutesFromTime("02:00"), Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = false }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                
                // 2021-01-05
                var df5 = DateTime.Parse("2021-01-05");
                // M1=08:00, M2=14:00
                // StartOfDay: 2021-01-05 00:00:00
                // EndOfDay: 2021-01-05 00:00:00 + 1 day - 1sec
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 06:00 (360 min)
                // LateTime: 02:00 (120 min)
                // BackColor: #FF0000, TextColor: #000000
                // Observations: "Falta Injustificada - 02:00"
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Parse("a360ad2d-765d-453c-ab46-067ef240af12"), IdEmployee = employeeId1, Date = df5, Day = df5.Day, Month = df5.Month, Year = df5.Year, M1 = ParseTime("08:00", df5), M2 = ParseTime("14:00", df5), StartOfDay = df5.Date, EndOfDay = df5.Date.AddDays(1).AddSeconds(-1), MinWorkHours = AppConstants.GetMinimunDate().AddHours(8), EfectiveWorkHours = AppConstants.GetMinimunDate().Add(TimeSpan.FromMinutes(360)), LateTime = AppConstants.GetMinimunDate().Add(TimeSpan.FromMinutes(120)), BackColor = "#FF0000", TextColor = "#000000", Observations = "Falta Injustificada - 02:00", AbsenceDescription = "Falta Injustificada - 02:00", IsNew = false, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdHoursPackageResume = Guid.Parse("bbcfd328-7d71-4107-ba74-52546591b219"), IdEmployee = employeeId1, Date = df5, Day = df5.Day, Month = df5.Month, Year = df5.Year, Total = (float)ParseMinutesFromTime("00:00"), Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = false }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                
                // 2021-01-06 ~ 2021-01-19
                var employee1WorkDays = new[] {
                    (Date: DateTime.Parse("2021-01-06"), Woid: Guid.Parse("3478ee5e-8792-4817-aa20-505b0b195246"), Hwod: Guid.Parse("aabd7050-6943-4cd9-bfa6-24aee6ba0120"), M1: "04:57", M2: "13:31", EffH: "02:03", ExtH: "00:34", IsRest: false),
                    (Date: DateTime.Parse("2021-01-07"), Woid: Guid.Parse("14861568-3ce4-477d-8760-cba50d4105c4"), Hwod: Guid.Parse("14774e1e-1db3-46ae-b72c-0fd1e9f6f4d9"), M1: "04:57", M2: "13:31", EffH: "02:03", ExtH: "00:34", IsRest: false),
                    (Date: DateTime.Parse("2021-01-08"), Woid: Guid.Parse("07df6a98-9e24-40d2-aca6-76ebd7fdd490"), Hwod: Guid.Parse("69756f81-7fd2-42fc-9797-af28dfb75afd"), M1: "04:57", M2: "13:30", EffH: "02:03", ExtH: "00:33", IsRest: false),
                    (Date: DateTime.Parse("2021-01-09"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-10"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-11"), Woid: Guid.Parse("622896a0-b907-49d7-a9dd-b78a3a17e0f3"), Hwod: Guid.Parse("91964563-beb2-49c3-a7aa-136616141b5a"), M1: "04:58", M2: "13:31", EffH: "02:02", ExtH: "00:33", IsRest: false),
                    (Date: DateTime.Parse("2021-01-12"), Woid: Guid.Parse("aa8a3515-b7d0-4b98-88e2-f24fb407f1cb"), Hwod: Guid.Parse("43b13769-70ba-4e9a-8ebb-bd01403b6139"), M1: "04:56", M2: "13:31", EffH: "02:04", ExtH: "00:35", IsRest: false),
                    (Date: DateTime.Parse("2021-01-13"), Woid: Guid.Parse("3279e48a-4dfd-4217-9254-b631fdc064e4"), Hwod: Guid.Parse("e95f51a8-513f-40a5-886f-665c4d020793"), M1: "04:57", M2: "13:31", EffH: "02:03", ExtH: "00:34", IsRest: false),
                    (Date: DateTime.Parse("2021-01-14"), Woid: Guid.Parse("f72c1fd5-e84a-4fe2-a88a-cb8cf2325a0d"), Hwod: Guid.Parse("076b4dd0-1fe9-4242-8714-dc3eefaec6e3"), M1: "04:58", M2: "13:29", EffH: "02:02", ExtH: "00:31", IsRest: false),
                    (Date: DateTime.Parse("2021-01-15"), Woid: Guid.Parse("f21773bb-8364-450e-ad4a-49351368ec6c"), Hwod: Guid.Parse("14a2c703-2700-474b-94f9-1bfe3193d205"), M1: "05:28", M2: "14:00", EffH: "01:32", ExtH: "00:32", IsRest: false),
                    (Date: DateTime.Parse("2021-01-16"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-17"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-18"), Woid: Guid.Parse("a17ac0c6-0b9a-4d83-9e30-d186ffbf7ec6"), Hwod: Guid.Parse("18bc2304-ca8b-4c85-8a28-825ed9728a53"), M1: "05:29", M2: "14:00", EffH: "01:31", ExtH: "00:31", IsRest: false),
                    (Date: DateTime.Parse("2021-01-19"), Woid: Guid.Parse("de64d8d4-cad6-4b4a-a8fc-460c56a882d2"), Hwod: Guid.Parse("b1268659-6aa8-4745-961d-79d3577a8781"), M1: "04:59", M2: "13:30", EffH: "02:01", ExtH: "00:31", IsRest: false),
                };
                
                // Walks the tuples in array order and appends one row per tuple. Rest tuples carry
                // Guid.Empty ids and empty strings, but the IsRest flag, not the empty strings,
                // selects the branch. A tuple flagged IsRest false with empty marks would
                // therefore still go through ParseTime, which returns the GetMinimunDate() base
                // for empty input.
                foreach (var day in employee1WorkDays)
                {
                    // IsRest true produces the standard rest row; false produces a worked day that
                    // had extra time.
                    if (day.IsRest)
                    {
                        // The rest branch reads only the tuple's Date; the Woid and Hwod values of
                        // a rest tuple have no effect on the row built here.
                        result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, BackColor = "DarkGray", TextColor = "Black", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                    }
                    else
                    {
                        // Effective time is rebuilt as the 480-minute minimum plus the tuple's
                        // extra minutes, not from the marks. For the first tuple, ExtH "00:34"
                        // gives 34, so totalMinutes is 514, which equals the span from M1 04:57 to
                        // M2 13:31. Editing a tuple's marks without its ExtH would make the
                        // displayed effective time disagree with them.
                        var totalMinutes = 480 + ParseMinutesFromTime(day.ExtH); // 8h + extra
                        // Durations are stored as DateTime offsets from
                        // AppConstants.GetMinimunDate(): MinWorkHours is that base plus 8 hours,
                        // EfectiveWorkHours the base plus totalMinutes, ExtraHoursOriginalValue
                        // the base plus the extra minutes. StartOfDay is midnight of the date and
                        // EndOfDay is one second before the next midnight, 23:59:59. The
                        // hour-package Total holds the extra minutes as a float, for example 34.0
                        // for "00:34".
                        result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = day.Woid, IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, M1 = ParseTime(day.M1, day.Date), M2 = ParseTime(day.M2, day.Date), StartOfDay = day.Date.Date, EndOfDay = day.Date.Date.AddDays(1).AddSeconds(-1), MinWorkHours = AppConstants.GetMinimunDate().AddHours(8), EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(totalMinutes), ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(ParseMinutesFromTime(day.ExtH)), BackColor = "White", TextColor = "Black", Observations = "Horas Extra", IsNew = false, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdHoursPackageResume = day.Hwod, IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, Total = (float)ParseMinutesFromTime(day.ExtH), Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = false }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                    }
                }
                
                // --- Employee 2 (Demo Data) ---
                var employeeId2 = Guid.Parse("4df8fc8c-585c-44bd-a972-e556c728e050");
                
                // 2021-01-01 - 2021-01-04
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId2, Date = df1, Day = df1.Day, Month = df1.Month, Year = df1.Year, BackColor = "#FF00FF", TextColor = "#000080", Observations = "- Feriado", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId2, Date = df1, Day = df1.Day, Month = df1.Month, Year = df1.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1001, Name = "Paulo Mendes", DepartmentName = "Departamento Desenvolvimento Software" });
                // The df1, df2 and df3 values declared for the first employee are reused for the
                // second, so changing one of those variables moves rows of both employees.
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId2, Date = df2, Day = df2.Day, Month = df2.Month, Year = df2.Year, BackColor = "DarkGray", TextColor = "Black", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId2, Date = df2, Day = df2.Day, Month = df2.Month, Year = df2.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1001, Name = "Paulo Mendes", DepartmentName = "Departamento Desenvolvimento Software" });
                // Same rest template as the first employee's; only IdEmployee, Number and Name
                // differ.
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId2, Date = df3, Day = df3.Day, Month = df3.Month, Year = df3.Year, BackColor = "DarkGray", TextColor = "Black", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId2, Date = df3, Day = df3.Day, Month = df3.Month, Year = df3.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1001, Name = "Paulo Mendes", DepartmentName = "Departamento Desenvolvimento Software" });
                // Employee 2 2021-01-04: M1=04:51, M2=13:30; StartOfDay=2021-01-04 00:00:00, EndOfDay=end of day; MinWorkHours=08:00; EfectiveWorkHours=08:39 (519 min); ExtraHoursOriginalValue=00:39 (39 min); BackColor=White; TextColor=Black; Observations="Horas Extra"
                result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Parse("bc8298b8-75ad-4aff-bd10-25be4af4f492"), IdEmployee = employeeId2, Date = df4, Day = df4.Day, Month = df4.Month, Year = df4.Year, M1 = ParseTime("04:51", df4), M2 = ParseTime("13:30", df4), StartOfDay = df4.Date, EndOfDay = df4.Date.AddDays(1).AddSeconds(-1), MinWorkHours = AppConstants.GetMinimunDate().AddHours(8), EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(519), ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(39), BackColor = "White", TextColor = "Black", Observations = "Horas Extra", IsNew = false, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdHoursPackageResume = Guid.Parse("772c7315-3659-45fc-bced-8077565f0cc2"), IdEmployee = employeeId2, Date = df4, Day = df4.Day, Month = df4.Month, Year = df4.Year, Total = (float)ParseMinutesFromTime("00:39"), Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = false }, Number = 1001, Name = "Paulo Mendes", DepartmentName = "Departamento Desenvolvimento Software" });
                
                // 2021-01-05 ~ 2021-01-19
                var employee2WorkDays = new[] {
                    (Date: DateTime.Parse("2021-01-05"), Woid: Guid.Parse("020df4a3-6440-4381-af84-e1f0e325c964"), Hwod: Guid.Parse("be6413f1-957b-4338-8c25-a8f912a85f81"), M1: "04:58", M2: "13:29", EffH: "02:02", ExtH: "00:31", IsRest: false),
                    (Date: DateTime.Parse("2021-01-06"), Woid: Guid.Parse("506cc9ee-a69b-4a2c-b1aa-1d0e7e9299ec"), Hwod: Guid.Parse("31ea9d36-3c5e-4be3-82ae-86193ea4da21"), M1: "04:56", M2: "13:30", EffH: "02:04", ExtH: "00:34", IsRest: false),
                    (Date: DateTime.Parse("2021-01-07"), Woid: Guid.Parse("190fd636-a069-4a5f-a8d1-89a78bcbce6b"), Hwod: Guid.Parse("314c0304-de93-4c73-bd33-e33a5a29e391"), M1: "04:57", M2: "13:30", EffH: "02:03", ExtH: "00:33", IsRest: false),
                    (Date: DateTime.Parse("2021-01-08"), Woid: Guid.Parse("bea991fc-8df7-4e4a-bb87-c0ab5dbc8cb7"), Hwod: Guid.Parse("2f1fb8d3-bebd-4a1a-9867-34e780da72d0"), M1: "04:57", M2: "13:29", EffH: "02:03", ExtH: "00:32", IsRest: false),
                    (Date: DateTime.Parse("2021-01-09"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-10"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-11"), Woid: Guid.Parse("1f80a70f-d1a8-4796-ada8-ffe7d992f3ea"), Hwod: Guid.Parse("9036f983-8526-4810-8bad-21da56802398"), M1: "04:58", M2: "13:31", EffH: "02:02", ExtH: "00:33", IsRest: false),
                    (Date: DateTime.Parse("2021-01-12"), Woid: Guid.Parse("cb2a7fdb-6676-4e82-83a6-78cf77ee440a"), Hwod: Guid.Parse("a2a5b1c6-63c5-470b-915d-eb60c96e39d1"), M1: "04:54", M2: "13:29", EffH: "02:06", ExtH: "00:35", IsRest: false),
                    (Date: DateTime.Parse("2021-01-13"), Woid: Guid.Parse("f561aa28-8824-4eee-9fb6-2afce5211066"), Hwod: Guid.Parse("aeff5bfe-ba11-4be9-a9a8-4cb733cdf52b"), M1: "04:57", M2: "13:30", EffH: "02:03", ExtH: "00:33", IsRest: false),
                    (Date: DateTime.Parse("2021-01-14"), Woid: Guid.Parse("085036ee-3991-4a94-babc-a9366fd0a8b7"), Hwod: Guid.Parse("154411e8-91a6-4300-bf46-33c8e2eaba0a"), M1: "04:57", M2: "13:28", EffH: "02:03", ExtH: "00:31", IsRest: false),
                    (Date: DateTime.Parse("2021-01-15"), Woid: Guid.Parse("1a5bd94b-a520-4011-b0d6-761c3e74e8ea"), Hwod: Guid.Parse("4cf2c3f9-38e2-423e-9bcd-090720b5972d"), M1: "05:28", M2: "13:30", EffH: "01:32", ExtH: "00:02", IsRest: false),
                    (Date: DateTime.Parse("2021-01-16"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-17"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-18"), Woid: Guid.Parse("edad627e-923b-4bff-a7b9-d623d985d6e0"), Hwod: Guid.Parse("7974657a-870e-4f7b-940d-850c45505941"), M1: "05:29", M2: "13:59", EffH: "01:31", ExtH: "00:30", IsRest: false),
                    (Date: DateTime.Parse("2021-01-19"), Woid: Guid.Parse("25a15a21-8f59-40ce-ae86-90c312ac01d8"), Hwod: Guid.Parse("e151bb00-e13a-4ad6-9852-3801091d5b10"), M1: "04:59", M2: "13:29", EffH: "02:01", ExtH: "00:30", IsRest: false),
                };
                
                // Same two-branch loop as the first employee's, writing employeeId2 and Number
                // 1001. The first tuple's ExtH "00:31" gives 480 + 31 = 511 minutes, the span from
                // 04:58 to 13:29. A tuple with ExtH "00:02" gives 482, matching its marks 05:28 to
                // 13:30.
                foreach (var day in employee2WorkDays)
                {
                    // IsRest alone decides the branch, exactly as in the first employee's loop.
                    if (day.IsRest)
                    {
                        // Rest rows for this employee ignore the tuple's Woid and Hwod and are
                        // written with empty ids and IsNew true.
                        result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId2, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, BackColor = "DarkGray", TextColor = "Black", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId2, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1001, Name = "Paulo Mendes", DepartmentName = "Departamento Desenvolvimento Software" });
                    }
                    else
                    {
                        // Same derivation: the last tuple's ExtH "00:30" yields 30 and
                        // totalMinutes 510, the span from 04:59 to 13:29.
                        var totalMinutes = 480 + ParseMinutesFromTime(day.ExtH); // 8h + extra
                        // Number 1001 is the primary sort key, so all of this employee's rows
                        // follow every row with Number 1000 in the returned list, whatever order
                        // they were appended in.
                        result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = day.Woid, IdEmployee = employeeId2, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, M1 = ParseTime(day.M1, day.Date), M2 = ParseTime(day.M2, day.Date), StartOfDay = day.Date.Date, EndOfDay = day.Date.Date.AddDays(1).AddSeconds(-1), MinWorkHours = AppConstants.GetMinimunDate().AddHours(8), EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(totalMinutes), ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(ParseMinutesFromTime(day.ExtH)), BackColor = "White", TextColor = "Black", Observations = "Horas Extra", IsNew = false, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdHoursPackageResume = day.Hwod, IdEmployee = employeeId2, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, Total = (float)ParseMinutesFromTime(day.ExtH), Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = false }, Number = 1001, Name = "Paulo Mendes", DepartmentName = "Departamento Desenvolvimento Software" });
                    }
                }
                
                // --- Employee 1: 2021-01-20 ~ 2021-01-31 ---
                var employee1LateJanuaryDays = new[] {
                    (Date: DateTime.Parse("2021-01-20"), Woid: Guid.Parse("4a33ec9e-4bbc-490f-a07d-d95041b0ecba"), Hwod: Guid.Parse("c02bc948-bab2-478c-b207-9e6bb65e524b"), M1: "04:56", M2: "13:30", EffH: "02:04", ExtH: "00:34", IsRest: false),
                    (Date: DateTime.Parse("2021-01-21"), Woid: Guid.Parse("22ba7515-761b-48aa-b1ba-9b8915fcc860"), Hwod: Guid.Parse("f9959f33-d3a0-46c5-a24d-819e87a6173b"), M1: "04:57", M2: "13:30", EffH: "02:03", ExtH: "00:33", IsRest: false),
                    (Date: DateTime.Parse("2021-01-22"), Woid: Guid.Parse("a679a1e6-2569-42cf-9cf5-9fee62bdcd02"), Hwod: Guid.Parse("f8d9451f-1bf4-4c7b-90f9-2fe400962f26"), M1: "04:58", M2: "13:31", EffH: "02:02", ExtH: "00:33", IsRest: false),
                    (Date: DateTime.Parse("2021-01-23"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-24"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-25"), Woid: Guid.Parse("6a37c53f-3edb-4d7a-b222-f4957fee3ac9"), Hwod: Guid.Parse("ecdfb428-729a-4ce4-bbed-09868c5f1852"), M1: "05:55", M2: "14:32", EffH: "01:05", ExtH: "00:37", IsRest: false),
                    (Date: DateTime.Parse("2021-01-26"), Woid: Guid.Parse("264b71fc-4a04-4a9d-856a-09471234027e"), Hwod: Guid.Parse("9a8f57d3-6f18-4a48-8cf4-92971c3d7443"), M1: "05:56", M2: "14:30", EffH: "01:04", ExtH: "00:34", IsRest: false),
                    (Date: DateTime.Parse("2021-01-27"), Woid: Guid.Parse("cc988d1e-f1a2-4016-9dd9-7919edb9edb4"), Hwod: Guid.Parse("e9da66e2-69c2-4e15-927d-d05f2970e53e"), M1: "05:56", M2: "14:36", EffH: "01:04", ExtH: "00:40", IsRest: false),
                    (Date: DateTime.Parse("2021-01-28"), Woid: Guid.Parse("13da3b3d-ced4-4906-9d71-dedb57b65b97"), Hwod: Guid.Parse("2745d974-82e8-4ffa-b015-faca1d762cf0"), M1: "05:55", M2: "14:33", EffH: "01:05", ExtH: "00:38", IsRest: false),
                    (Date: DateTime.Parse("2021-01-29"), Woid: Guid.Parse("bfc91e9b-46ee-4fe6-a814-43e3d5ebe5e9"), Hwod: Guid.Parse("d6b8986f-a3f1-4099-8215-f76ce3fa4f94"), M1: "04:57", M2: "13:34", EffH: "02:03", ExtH: "00:37", IsRest: false),
                    (Date: DateTime.Parse("2021-01-30"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                    (Date: DateTime.Parse("2021-01-31"), Woid: Guid.Empty, Hwod: Guid.Empty, M1: "", M2: "", EffH: "", ExtH: "", IsRest: true),
                };
                
                // These rows for the first employee are appended after the second employee's
                // block; the final sort by Number and Date moves them back beside the employee's
                // earlier rows. One tuple's marks, 05:55 to 14:32, span 517 minutes, which is 480
                // plus its ExtH of 37.
                foreach (var day in employee1LateJanuaryDays)
                {
                    // As in the earlier loops, IsRest decides between the rest template and a
                    // worked day.
                    if (day.IsRest)
                    {
                        // Rest rows here are identical in shape to the earlier rest rows for
                        // Number 1000.
                        result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = Guid.Empty, IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, BackColor = "DarkGray", TextColor = "Black", IsNew = true, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = true }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                    }
                    else
                    {
                        // ExtH "00:40" becomes 40 and totalMinutes 520, matching the marks 05:56
                        // to 14:36; the other ExtH values in this array feed the same sum.
                        var totalMinutes = 480 + ParseMinutesFromTime(day.ExtH); // 8h + extra
                        // Worked days in this block are written with the white background, the
                        // "Horas Extra" observation and a Total equal to the extra minutes, like
                        // the earlier worked-day loops.
                        result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = day.Woid, IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, M1 = ParseTime(day.M1, day.Date), M2 = ParseTime(day.M2, day.Date), StartOfDay = day.Date.Date, EndOfDay = day.Date.Date.AddDays(1).AddSeconds(-1), MinWorkHours = AppConstants.GetMinimunDate().AddHours(8), EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(totalMinutes), ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(ParseMinutesFromTime(day.ExtH)), BackColor = "White", TextColor = "Black", Observations = "Horas Extra", IsNew = false, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdHoursPackageResume = day.Hwod, IdEmployee = employeeId1, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, Total = (float)ParseMinutesFromTime(day.ExtH), Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = false }, Number = 1000, Name = "Rui Carvalho", DepartmentName = "Departamento Desenvolvimento Software" });
                    }
                }
                
                // ========== FEBRUARY 2021 DATA ==========
                
                // --- Employee 1 (February) ---
                
                // Woes: 01 to 05 - Missings - Justification: Doença - 08:00
                var febEmployee1IllnessDays = new[]
                {
                    (Date: DateTime.Parse("2021-02-01"), Woid: Guid.Parse("e6f3960c-1f4c-4a88-844b-e96e69ba86e1"),
                     Hwod: Guid.Parse("da3e4916-f395-4078-b45b-0f219cd466ae")),
                    (Date: DateTime.Parse("2021-02-02"), Woid: Guid.Parse("7cb03027-efd2-48af-8a20-090ea9b5b4c2"),
                     Hwod: Guid.Parse("7c13f236-0646-4151-8884-67cbc3bb3170")),
                    (Date: DateTime.Parse("2021-02-03"), Woid: Guid.Parse("cbd94c9a-0cdd-445f-b4ad-080dd5bb5a17"),
                     Hwod: Guid.Parse("0ea276dc-19df-4e2c-afb4-6998dbca6396")),
                    (Date: DateTime.Parse("2021-02-04"), Woid: Guid.Parse("d0b0b06f-a8d6-49ed-bd65-fd419840478f"),
                     Hwod: Guid.Parse("d0d93780-e1bc-4a6d-bbdd-29e3c98189fa")),
                    (Date: DateTime.Parse("2021-02-05"), Woid: Guid.Parse("6e51b022-1780-492b-bc53-396165b5c4f8"),
                     Hwod: Guid.Parse("cef0a00d-2c18-446b-9d14-24c455481e8f")),
                };
                
                // Full-day illness absences: no marks, EfectiveWorkHours at the bare base (zero
                // minutes) and an hour-package Total of 0. The "Baixa Médica - 08:00" text is
                // copied into both Observations and AbsenceDescription, and each row keeps its own
                // work-resume and hour-package ids with IsNew false.
                foreach (var day in febEmployee1IllnessDays)
                {
                    // MinWorkHours is chosen from the date itself. A Saturday or Sunday gets the
                    // bare GetMinimunDate() base, meaning zero expected minutes, while any other
                    // day gets the base plus 8 hours. Only weekdays in this array therefore carry
                    // eight expected hours against zero effective time.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day.Woid,
                            IdEmployee = employeeId1,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 08:00",
                            AbsenceDescription = "Baixa Médica - 08:00",
                            MinWorkHours = day.Date.DayOfWeek == DayOfWeek.Saturday || day.Date.DayOfWeek == DayOfWeek.Sunday
                                ? AppConstants.GetMinimunDate()
                                : AppConstants.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = AppConstants.GetMinimunDate(),
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day.Hwod,
                            IdEmployee = employeeId1,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1000,
                        Name = "Rui Carvalho",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Woes: 06 to 07 - Missings - Justification: Doença - 00:00
                var febEmployee1SickDays = new[]
                {
                    (Date: DateTime.Parse("2021-02-06"), Woid: Guid.Parse("a04f38a3-f421-4c1b-9cd8-425e1a819fcc"),
                     Hwod: Guid.Parse("60f6c94c-2973-484f-ab28-a47b1684914f")),
                    (Date: DateTime.Parse("2021-02-07"), Woid: Guid.Parse("3dde91d7-6e40-4ea3-a0a1-41f5e8366e50"),
                     Hwod: Guid.Parse("7abd74a4-2d0e-473e-85fe-121eeffdcbcc")),
                };
                
                // Illness rows with "00:00" in the text; they share the colors and ids pattern of
                // the rows above but differ in which hour fields they set.
                foreach (var day in febEmployee1SickDays)
                {
                    // These rows set neither MinWorkHours nor EfectiveWorkHours nor StartOfDay and
                    // EndOfDay, so those properties keep whatever default WorkResumeDto gives
                    // them, unlike the eight-hour illness rows before and after.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day.Woid,
                            IdEmployee = employeeId1,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 00:00",
                            AbsenceDescription = "Baixa Médica - 00:00",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day.Hwod,
                            IdEmployee = employeeId1,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1000,
                        Name = "Rui Carvalho",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Woes: 08 to 09 - Missings - Justification: Doença - 08:00
                var febEmployee1SickDays8h = new[]
                {
                    (Date: DateTime.Parse("2021-02-08"), Woid: Guid.Parse("f6e88954-9ec3-4c12-a5f3-e3086e993f3f"),
                     Hwod: Guid.Parse("acb95c4b-c1c7-49fc-b14c-8f1029e00dad")),
                    (Date: DateTime.Parse("2021-02-09"), Woid: Guid.Parse("964584f4-9dec-4e83-8b80-92d86ec96bf5"),
                     Hwod: Guid.Parse("51f204c2-e918-49be-b9bc-f686069cbdb0")),
                };
                
                // Illness rows again with eight hours in the text and the same colors as the two
                // groups above.
                foreach (var day in febEmployee1SickDays8h)
                {
                    // Here MinWorkHours is always the base plus 8 hours, with no weekday test, so
                    // the expected time does not depend on the day of week as it does in the first
                    // illness loop.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day.Woid,
                            IdEmployee = employeeId1,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            BackColor = "#8080FF",
                            TextColor = "#FF8000",
                            Observations = "Baixa Médica - 08:00",
                            AbsenceDescription = "Baixa Médica - 08:00",
                            MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = AppConstants.GetMinimunDate(),
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day.Hwod,
                            IdEmployee = employeeId1,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1000,
                        Name = "Rui Carvalho",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Woes: 10 - Bank of Hours
                var febEmployee1BhDate = DateTime.Parse("2021-02-10");
                // Full-day bank-of-hours absence: eight expected hours, zero effective time,
                // yellow background and dark red text. The hour-package Total stays 0 even though
                // the text names 08:00, so the eight hours appear in this row only in the
                // MinWorkHours value and the observation strings.
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("854f8237-0694-4dd7-baf0-44b46676b2a3"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1BhDate,
                        Day = febEmployee1BhDate.Day,
                        Month = febEmployee1BhDate.Month,
                        Year = febEmployee1BhDate.Year,
                        BackColor = "#FFFF00",
                        TextColor = "#400000",
                        Observations = "Banco de Horas - 08:00",
                        AbsenceDescription = "Banco de Horas - 08:00",
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate(),
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("0ed4f6fe-2c85-43e6-9669-0b7adc30174c"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1BhDate,
                        Day = febEmployee1BhDate.Day,
                        Month = febEmployee1BhDate.Month,
                        Year = febEmployee1BhDate.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Rui Carvalho",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 11 - Regular Day - 01:30 of extra hours
                var febEmployee1RegDate = DateTime.Parse("2021-02-11");
                // M1=05:56, M2=09:38, M3=10:14, M4=14:32, M5=18:00, M6=18:30, M7=19:00, M8=20:00
                // StartOfDay: 2021-02-11 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 09:30 (570 min)
                // ExtraHoursOriginalValue: 00:30 (30 min)
                // BackColor: White, TextColor: Black
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("1bf8e17a-2de5-4dde-8a86-59186c4ccde9"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1RegDate,
                        Day = febEmployee1RegDate.Day,
                        Month = febEmployee1RegDate.Month,
                        Year = febEmployee1RegDate.Year,
                        M1 = ParseTime("05:56", febEmployee1RegDate),
                        M2 = ParseTime("09:38", febEmployee1RegDate),
                        M3 = ParseTime("10:14", febEmployee1RegDate),
                        M4 = ParseTime("14:32", febEmployee1RegDate),
                        M5 = ParseTime("18:00", febEmployee1RegDate),
                        M6 = ParseTime("18:30", febEmployee1RegDate),
                        M7 = ParseTime("19:00", febEmployee1RegDate),
                        M8 = ParseTime("20:00", febEmployee1RegDate),
                        StartOfDay = febEmployee1RegDate.Date,
                        EndOfDay = febEmployee1RegDate.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(570),
                        ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(30),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("ca1844b4-7e19-48b2-8cff-ae1ed531dc3d"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1RegDate,
                        Day = febEmployee1RegDate.Day,
                        Month = febEmployee1RegDate.Month,
                        Year = febEmployee1RegDate.Year,
                        Total = (float)ParseMinutesFromTime("01:30"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Rui Carvalho",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 12 - Regular Day - 02:00 of extra hours
                var febEmployee1Reg12Date = DateTime.Parse("2021-02-12");
                // M1=05:00, M2=09:19, M3=09:56, M4=14:00, M5=18:00, M6=19:00, M7=22:00, M8=23:00
                // StartOfDay: 2021-02-12 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 11:23 (683 min)
                // ExtraHoursOriginalValue: 03:23 (203 min)
                // BackColor: White, TextColor: Black
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("17ca415c-3449-4054-abcc-2f95c47ffa7c"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1Reg12Date,
                        Day = febEmployee1Reg12Date.Day,
                        Month = febEmployee1Reg12Date.Month,
                        Year = febEmployee1Reg12Date.Year,
                        M1 = ParseTime("05:00", febEmployee1Reg12Date),
                        M2 = ParseTime("09:19", febEmployee1Reg12Date),
                        M3 = ParseTime("09:56", febEmployee1Reg12Date),
                        M4 = ParseTime("14:00", febEmployee1Reg12Date),
                        M5 = ParseTime("18:00", febEmployee1Reg12Date),
                        M6 = ParseTime("19:00", febEmployee1Reg12Date),
                        M7 = ParseTime("22:00", febEmployee1Reg12Date),
                        M8 = ParseTime("23:00", febEmployee1Reg12Date),
                        StartOfDay = febEmployee1Reg12Date.Date,
                        EndOfDay = febEmployee1Reg12Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(683),
                        ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(203),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("77f414cb-f561-419c-8262-7ab79b46f8ca"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1Reg12Date,
                        Day = febEmployee1Reg12Date.Day,
                        Month = febEmployee1Reg12Date.Month,
                        Year = febEmployee1Reg12Date.Year,
                        Total = (float)ParseMinutesFromTime("02:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Rui Carvalho",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 13 to 14 - Rest
                var febEmployee1RestDays = new[]
                {
                    DateTime.Parse("2021-02-13"),
                    DateTime.Parse("2021-02-14"),
                };
                
                // Rest days held as plain DateTime values rather than tuples, so the loop variable
                // is used directly as the date.
                foreach (var day in febEmployee1RestDays)
                {
                    // Standard rest row built from the DateTime itself; Date keeps the midnight
                    // value produced by DateTime.Parse of a date-only string.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = employeeId1,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = employeeId1,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1000,
                        Name = "Rui Carvalho",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Woes: 15 - Vacations
                var febEmployee1VacDate = DateTime.Parse("2021-02-15");
                // Vacation row: orange background, "Férias" in both observation fields, Total 0
                // and no marks or hour values. Like the illness and bank-of-hours rows, it carries
                // its own work-resume and hour-package ids with IsNew false, unlike holiday and
                // most rest rows.
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("01ad8d1f-cffc-4ada-b150-17ab4b38a58f"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1VacDate,
                        Day = febEmployee1VacDate.Day,
                        Month = febEmployee1VacDate.Month,
                        Year = febEmployee1VacDate.Year,
                        BackColor = "#FF8000",
                        TextColor = "#000000",
                        Observations = "Férias",
                        AbsenceDescription = "Férias",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("6da8ad1c-6dd5-44d2-becd-264438c694a7"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1VacDate,
                        Day = febEmployee1VacDate.Day,
                        Month = febEmployee1VacDate.Month,
                        Year = febEmployee1VacDate.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Rui Carvalho",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 16 - Holiday
                var febEmployee1HolDate = DateTime.Parse("2021-02-16");
                // Holiday row with the same values as the first holiday row of this branch: empty
                // ids, IsNew true on both DTOs, magenta and navy colors, and "- Feriado" with no
                // hours.
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = employeeId1,
                        Date = febEmployee1HolDate,
                        Day = febEmployee1HolDate.Day,
                        Month = febEmployee1HolDate.Month,
                        Year = febEmployee1HolDate.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = employeeId1,
                        Date = febEmployee1HolDate,
                        Day = febEmployee1HolDate.Day,
                        Month = febEmployee1HolDate.Month,
                        Year = febEmployee1HolDate.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1000,
                    Name = "Rui Carvalho",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 17 - Regular Day - 02:00 of extra hours
                var febEmployee1Reg17Date = DateTime.Parse("2021-02-17");
                // M1=04:59, M2=09:18, M3=09:52, M4=13:29, M5=14:00, M6=18:00
                // StartOfDay: 2021-02-17 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 11:56 (716 min)
                // ExtraHoursOriginalValue: 03:56 (236 min)
                // BackColor: White, TextColor: Black
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("834ed61d-f723-4287-a042-1f061694c048"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1Reg17Date,
                        Day = febEmployee1Reg17Date.Day,
                        Month = febEmployee1Reg17Date.Month,
                        Year = febEmployee1Reg17Date.Year,
                        M1 = ParseTime("04:59", febEmployee1Reg17Date),
                        M2 = ParseTime("09:18", febEmployee1Reg17Date),
                        M3 = ParseTime("09:52", febEmployee1Reg17Date),
                        M4 = ParseTime("13:29", febEmployee1Reg17Date),
                        M5 = ParseTime("14:00", febEmployee1Reg17Date),
                        M6 = ParseTime("18:00", febEmployee1Reg17Date),
                        StartOfDay = febEmployee1Reg17Date.Date,
                        EndOfDay = febEmployee1Reg17Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(716),
                        ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(236),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("f91cdaa1-ba66-4420-9650-e71242fed93d"),
                        IdEmployee = employeeId1,
                        Date = febEmployee1Reg17Date,
                        Day = febEmployee1Reg17Date.Day,
                        Month = febEmployee1Reg17Date.Month,
                        Year = febEmployee1Reg17Date.Year,
                        Total = (float)ParseMinutesFromTime("02:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1000,
                    Name = "Rui Carvalho",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 18 to 26 - Regular Days
                var febEmployee1RegDays = new[]
                {
                    (Date: DateTime.Parse("2021-02-18"), Woid: Guid.Parse("b02a73b2-eb2a-47e4-8346-bbb41acc9e86"),
                     Hwod: Guid.Parse("7d1a6a1f-3c56-4acb-8ddc-56e77b777c1d"),
                     M1: "04:58", M2: "09:54", M3: "10:30", M4: "13:30",
                     WorkMinutes: 476, Obs: "Falta Injustificada - 00:04"),
                    (Date: DateTime.Parse("2021-02-19"), Woid: Guid.Parse("819df0d3-d4e0-4b4d-9b96-8c54f38f9dd7"),
                     Hwod: Guid.Parse("2c0e5f74-190c-4a28-9201-37d7aa11450b"),
                     M1: "04:59", M2: "09:17", M3: "09:53", M4: "13:30",
                     WorkMinutes: 475, Obs: "Falta Injustificada - 00:05"),
                    (Date: DateTime.Parse("2021-02-20"), Woid: Guid.Empty,
                     Hwod: Guid.Empty,
                     M1: "", M2: "", M3: "", M4: "",
                     WorkMinutes: 0, Obs: ""),
                    (Date: DateTime.Parse("2021-02-21"), Woid: Guid.Empty,
                     Hwod: Guid.Empty,
                     M1: "", M2: "", M3: "", M4: "",
                     WorkMinutes: 0, Obs: ""),
                    (Date: DateTime.Parse("2021-02-22"), Woid: Guid.Parse("49e4ecfe-d962-456c-9370-91f606972d9d"),
                     Hwod: Guid.Parse("e4266a9d-447f-4335-999e-4d42207e14b0"),
                     M1: "04:57", M2: "09:16", M3: "09:52", M4: "13:31",
                     WorkMinutes: 478, Obs: "Falta Injustificada - 00:02"),
                    (Date: DateTime.Parse("2021-02-23"), Woid: Guid.Parse("519ef0b3-1bf5-4d1f-9e15-936adb4440dc"),
                     Hwod: Guid.Parse("b99fafe7-62cd-42c9-8091-bff834607404"),
                     M1: "04:59", M2: "09:48", M3: "10:21", M4: "13:31",
                     WorkMinutes: 479, Obs: "Falta Injustificada - 00:01"),
                    (Date: DateTime.Parse("2021-02-24"), Woid: Guid.Parse("c2480e05-6780-4edb-bd3b-089cbf31d311"),
                     Hwod: Guid.Parse("d0e13d40-a922-4222-b259-c1cb406e2a03"),
                     M1: "04:58", M2: "09:23", M3: "09:59", M4: "13:31",
                     WorkMinutes: 477, Obs: "Falta Injustificada - 00:03"),
                    (Date: DateTime.Parse("2021-02-25"), Woid: Guid.Parse("dad29aad-3e48-43dd-92df-f8f4ca51aa25"),
                     Hwod: Guid.Parse("71523193-c7f6-43c8-961c-7df5a16da0ad"),
                     M1: "04:58", M2: "09:17", M3: "09:52", M4: "13:30",
                     WorkMinutes: 477, Obs: "Falta Injustificada - 00:03"),
                    (Date: DateTime.Parse("2021-02-26"), Woid: Guid.Parse("07bc38cd-055d-4c85-ad5d-7701251dc210"),
                     Hwod: Guid.Parse("582a7863-867c-4790-8e33-e566feae69cb"),
                     M1: "04:58", M2: "09:36", M3: "10:10", M4: "13:30",
                     WorkMinutes: 478, Obs: "Falta Injustificada - 00:02"),
                };
                
                // A rest tuple is recognized only when both Woid is empty and M1 is empty. A tuple
                // with an id but no M1 would go to the else branch, where ParseTime turns its
                // empty marks into the GetMinimunDate() base.
                foreach (var day in febEmployee1RegDays)
                {
                    // Entries without id and marks are rest days
                    if (day.Woid == Guid.Empty && string.IsNullOrEmpty(day.M1))
                    {
                        // Rest rows built from these tuples take only the date; WorkMinutes and
                        // Obs of a rest tuple are ignored.
                        result.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = employeeId1,
                                Date = day.Date,
                                Day = day.Date.Day,
                                Month = day.Date.Month,
                                Year = day.Date.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = employeeId1,
                                Date = day.Date,
                                Day = day.Date.Day,
                                Month = day.Date.Month,
                                Year = day.Date.Year,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true
                            },
                            Number = 1000,
                            Name = "Rui Carvalho",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // Shortfall days: EfectiveWorkHours comes from WorkMinutes, not from the
                        // marks, and Obs names the missing minutes. For the first tuple, the pairs
                        // 04:58–09:54 (296) and 10:30–13:30 (180) give 476, and 480 − 476 = 4,
                        // hence "00:04". All four marks are always parsed here, so every worked
                        // tuple in this array needs non-empty M1 to M4 to avoid base-valued marks.
                        result.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = day.Woid,
                                IdEmployee = employeeId1,
                                Date = day.Date,
                                Day = day.Date.Day,
                                Month = day.Date.Month,
                                Year = day.Date.Year,
                                M1 = ParseTime(day.M1, day.Date),
                                M2 = ParseTime(day.M2, day.Date),
                                M3 = ParseTime(day.M3, day.Date),
                                M4 = ParseTime(day.M4, day.Date),
                                StartOfDay = day.Date.Date,
                                EndOfDay = day.Date.Date.AddDays(1).AddSeconds(-1),
                                MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                                EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes((double)day.WorkMinutes),
                                BackColor = "#FF0000",
                                TextColor = "#000000",
                                Observations = day.Obs,
                                AbsenceDescription = day.Obs,
                                IsNew = false,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdHoursPackageResume = day.Hwod,
                                IdEmployee = employeeId1,
                                Date = day.Date,
                                Day = day.Date.Day,
                                Month = day.Date.Month,
                                Year = day.Date.Year,
                                Total = 0,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false
                            },
                            Number = 1000,
                            Name = "Rui Carvalho",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }
                
                // Woes: 27, 28 - Rest
                var febEmployee1RestDays27_28 = new[]
                {
                    DateTime.Parse("2021-02-27"),
                    DateTime.Parse("2021-02-28"),
                };
                
                // Closing rest days of the second month for the first employee, again as plain
                // DateTime values.
                foreach (var day in febEmployee1RestDays27_28)
                {
                    // Same rest template; with these rows the first employee's data covers every
                    // day of both months.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = employeeId1,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = employeeId1,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1000,
                        Name = "Rui Carvalho",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // --- Employee 2: 2021-01-20 ~ 2021-01-21 ---
                var employee2LateJanuaryWorkDays = new[] {
                    (Date: DateTime.Parse("2021-01-20"), Woid: Guid.Parse("f669fe3e-b114-469b-aada-83b2ef81ac8d"), Hwod: Guid.Parse("d6be4d7a-81c3-4861-9b99-028166525ecd"), M1: "04:56", M2: "13:29", EffH: "02:04", ExtH: "00:33"),
                    (Date: DateTime.Parse("2021-01-21"), Woid: Guid.Parse("4c8e3e61-211e-435c-92aa-8549a3f29716"), Hwod: Guid.Parse("cd658242-c258-4e89-a7e2-abd6ae6e0cb3"), M1: "04:56", M2: "13:29", EffH: "02:04", ExtH: "00:33"),
                };
                
                // This array has no IsRest field, so every tuple becomes a worked day. Each of the
                // two entries gives 480 + 33 = 513 minutes, the span from 04:56 to 13:29.
                foreach (var day in employee2LateJanuaryWorkDays)
                {
                    // ExtH "00:33" parses to 33, giving totalMinutes 513 for both tuples.
                    var totalMinutes = 480 + ParseMinutesFromTime(day.ExtH); // 8h + extra
                    // Written for employeeId2 with Number 1001, otherwise the same worked-day
                    // shape as the first employee's extra-hours rows.
                    result.Add(new EmployeeTreatmentViewModel { WorkResume = new WorkResumeDto { IdWorkResume = day.Woid, IdEmployee = employeeId2, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, M1 = ParseTime(day.M1, day.Date), M2 = ParseTime(day.M2, day.Date), StartOfDay = day.Date.Date, EndOfDay = day.Date.Date.AddDays(1).AddSeconds(-1), MinWorkHours = AppConstants.GetMinimunDate().AddHours(8), EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(totalMinutes), ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(ParseMinutesFromTime(day.ExtH)), BackColor = "White", TextColor = "Black", Observations = "Horas Extra", IsNew = false, ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired }, HourPackageResume = new HourPackageResumeDto { IdHoursPackageResume = day.Hwod, IdEmployee = employeeId2, Date = day.Date, Day = day.Date.Day, Month = day.Date.Month, Year = day.Date.Year, Total = (float)ParseMinutesFromTime(day.ExtH), Approved = true, IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours, JustificationByEmployee = true, IsNew = false }, Number = 1001, Name = "Paulo Mendes", DepartmentName = "Departamento Desenvolvimento Software" });
                }
                
                // --- Employee 2: 2021-01-22 ~ 2021-01-31 - Assistencia a filhos, rest on 23, 24, 30 and 31 ---
                var employee2ChildCareDays = new[]
                {
                    (Date: DateTime.Parse("2021-01-22"), Woid: Guid.Parse("619aed70-48a1-4a3b-8147-4ada0e8214a9"),
                     Hwod: Guid.Parse("f7b27da2-c955-4b13-b838-45775786cff1")),
                    (Date: DateTime.Parse("2021-01-23"), Woid: Guid.Parse("46719f6d-b34b-43ff-9bd0-81e23a05fc5b"),
                     Hwod: Guid.Parse("706c2d1c-8560-4d03-b6b5-109cd06d7b04")),
                    (Date: DateTime.Parse("2021-01-24"), Woid: Guid.Parse("affa4c84-381a-442c-a16b-a7c88e87a27d"),
                     Hwod: Guid.Parse("66a67b03-f34f-484b-9186-3ae341063718")),
                    (Date: DateTime.Parse("2021-01-25"), Woid: Guid.Parse("7b6baa07-d4fc-4a6c-af52-b9603bbf650a"),
                     Hwod: Guid.Parse("8bbc5af8-6cc2-4fa1-8a88-88308e5ce032")),
                    (Date: DateTime.Parse("2021-01-26"), Woid: Guid.Parse("3ccdc06c-328c-4cc4-b5c8-0fb19863100c"),
                     Hwod: Guid.Parse("7d966561-4ee9-4db9-ad22-6b623d43c0f8")),
                    (Date: DateTime.Parse("2021-01-27"), Woid: Guid.Parse("faa04a27-21c1-4d55-af41-7fb9fcfe332e"),
                     Hwod: Guid.Parse("9cb60025-8562-497e-ba25-e062a26f49a7")),
                    (Date: DateTime.Parse("2021-01-28"), Woid: Guid.Parse("0127af6d-2ee8-46cc-b780-8ca9898bab90"),
                     Hwod: Guid.Parse("512cedb9-0c6f-4949-8b4f-26297f08c2b6")),
                    (Date: DateTime.Parse("2021-01-29"), Woid: Guid.Parse("bc5b4e58-0af4-4733-9cf2-2fcedb17a10a"),
                     Hwod: Guid.Parse("53d299dd-d73c-460f-8442-69fa182d7e27")),
                    (Date: DateTime.Parse("2021-01-30"), Woid: Guid.Parse("3de45425-cc4f-4922-bd92-6a503691907d"),
                     Hwod: Guid.Parse("3ea0d5d8-e009-4392-95b9-5b0887499d6c")),
                    (Date: DateTime.Parse("2021-01-31"), Woid: Guid.Parse("227f6dba-0c60-4cf8-8d5d-2c8bd5c8a986"),
                     Hwod: Guid.Parse("307d6b22-6b03-4879-aa5f-b8d5f7256419")),
                };
                
                // Ten consecutive dates each become either a rest row or a child-care absence row.
                // Unlike the other rest rows in this branch, the rest rows here keep their own
                // Woid and Hwod ids while still setting IsNew true.
                foreach (var day in employee2ChildCareDays)
                {
                    // Rest is decided by day of month alone (23, 24, 30 or 31), not by DayOfWeek,
                    // so the test is tied to the dates listed in this array; dates from another
                    // month would need a different test.
                    bool isRest = day.Date.Day == 23 || day.Date.Day == 24 || day.Date.Day == 30 || day.Date.Day == 31;
                    // Rest rows get an empty observation. The other rows get the child-care text,
                    // ending in "08:00" when the day of month is at most 29 and in "00:00"
                    // otherwise; a day number of 25 yields "Assistencia a filhos - 08:00".
                    var observations = isRest ? "" : "Assistencia a filhos - " + (day.Date.Day <= 29 ? "08:00" : "00:00");
                    // IsNew follows isRest on both DTOs, and the colors switch between DarkGray on
                    // Black for rest and MistyRose with #00FFFF text for the absence. Total is 0
                    // in both cases, and the observation string is copied into AbsenceDescription
                    // too.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day.Woid,
                            IdEmployee = employeeId2,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            BackColor = isRest ? "DarkGray" : "MistyRose",
                            TextColor = isRest ? "Black" : "#00FFFF",
                            Observations = observations,
                            AbsenceDescription = observations,
                            IsNew = isRest,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day.Hwod,
                            IdEmployee = employeeId2,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = isRest
                        },
                        Number = 1001,
                        Name = "Paulo Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // --- Employee 2 (February) ---
                
                // Woes: 01 to 05 - Assistencia a filhos - 08:00
                var febEmployee2ChildCareDays = new[]
                {
                    (Date: DateTime.Parse("2021-02-01"), Woid: Guid.Parse("58173f4c-129f-4936-a7ec-1a13015987c2"),
                     Hwod: Guid.Parse("f964ff4c-edaa-4dd4-89d1-544c1ccdb1f7")),
                    (Date: DateTime.Parse("2021-02-02"), Woid: Guid.Parse("90e5689d-453e-4ac6-a28d-25d9487c66ae"),
                     Hwod: Guid.Parse("7203ad97-487d-4dc4-9c4c-15efff68bf1f")),
                    (Date: DateTime.Parse("2021-02-03"), Woid: Guid.Parse("f4aa9e72-5ec3-44da-863c-8925711df42a"),
                     Hwod: Guid.Parse("cd165b4d-2a38-4db7-ba0f-b41748a8e554")),
                    (Date: DateTime.Parse("2021-02-04"), Woid: Guid.Parse("f36df31d-44b3-47dc-95c4-32b55b9e973e"),
                     Hwod: Guid.Parse("9212ab7b-8d51-43ea-8b9d-270505dacfc2")),
                    (Date: DateTime.Parse("2021-02-05"), Woid: Guid.Parse("f0aea5b5-92b1-428e-98b4-e67c8acdd794"),
                     Hwod: Guid.Parse("56c0590c-9eec-4134-beb1-2c48c2acc832")),
                };
                
                // Child-care absences with a fixed "08:00" text; there is no rest test in this
                // loop, so every listed date becomes an absence row.
                foreach (var day in febEmployee2ChildCareDays)
                {
                    // Each absence row keeps its ids with IsNew false, sets no hour values and has
                    // an hour-package Total of 0.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = day.Woid,
                            IdEmployee = employeeId2,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            BackColor = "MistyRose",
                            TextColor = "#00FFFF",
                            Observations = "Assistencia a filhos - 08:00",
                            AbsenceDescription = "Assistencia a filhos - 08:00",
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdHoursPackageResume = day.Hwod,
                            IdEmployee = employeeId2,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            Total = 0,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = false
                        },
                        Number = 1001,
                        Name = "Paulo Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Woes: 06 to 07 - Rest
                var febEmployee2RestDays06_07 = new[]
                {
                    DateTime.Parse("2021-02-06"),
                    DateTime.Parse("2021-02-07"),
                };
                
                // Rest days as plain DateTime values for the second employee.
                foreach (var day in febEmployee2RestDays06_07)
                {
                    // Standard rest template with employeeId2, Number 1001 and empty ids.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = employeeId2,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = employeeId2,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1001,
                        Name = "Paulo Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Woes: 08 - Regular Day - 00:32 of extra hours
                var febEmployee2Reg08Date = DateTime.Parse("2021-02-08");
                // M1=04:58, M2=13:30
                // StartOfDay: 2021-02-08 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 08:32 (512 min)
                // ExtraHoursOriginalValue: 00:32 (32 min)
                // BackColor: White, TextColor: Black
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("8323d74e-a6eb-49e9-b0a9-66f688f9da73"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg08Date,
                        Day = febEmployee2Reg08Date.Day,
                        Month = febEmployee2Reg08Date.Month,
                        Year = febEmployee2Reg08Date.Year,
                        M1 = ParseTime("04:58", febEmployee2Reg08Date),
                        M2 = ParseTime("13:30", febEmployee2Reg08Date),
                        StartOfDay = febEmployee2Reg08Date.Date,
                        EndOfDay = febEmployee2Reg08Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(512),
                        ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(32),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("b728a22f-78d1-4a76-951a-c753eda52a8e"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg08Date,
                        Day = febEmployee2Reg08Date.Day,
                        Month = febEmployee2Reg08Date.Month,
                        Year = febEmployee2Reg08Date.Year,
                        Total = (float)ParseMinutesFromTime("00:32"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 09 - Regular Day - 00:00
                var febEmployee2Reg09Date = DateTime.Parse("2021-02-09");
                // M1=04:57, M2=09:01, M3=09:32, M4=13:29
                // StartOfDay: 2021-02-09 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 08:01 (481 min)
                // ExtraHoursOriginalValue: 00:01 (1 min)
                // BackColor: White, TextColor: Black
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("96a4425d-ab13-4024-aac9-17752cf68c3a"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg09Date,
                        Day = febEmployee2Reg09Date.Day,
                        Month = febEmployee2Reg09Date.Month,
                        Year = febEmployee2Reg09Date.Year,
                        M1 = ParseTime("04:57", febEmployee2Reg09Date),
                        M2 = ParseTime("09:01", febEmployee2Reg09Date),
                        M3 = ParseTime("09:32", febEmployee2Reg09Date),
                        M4 = ParseTime("13:29", febEmployee2Reg09Date),
                        StartOfDay = febEmployee2Reg09Date.Date,
                        EndOfDay = febEmployee2Reg09Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(481),
                        ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(1),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("555d66d0-cd23-46a8-8b41-671b9756c8c8"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg09Date,
                        Day = febEmployee2Reg09Date.Day,
                        Month = febEmployee2Reg09Date.Month,
                        Year = febEmployee2Reg09Date.Year,
                        Total = (float)ParseMinutesFromTime("00:00"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 10 - Regular Day - 00:05 lack of work hours
                var febEmployee2Reg10Date = DateTime.Parse("2021-02-10");
                // M1=04:59, M2=09:15, M3=09:51, M4=13:30
                // StartOfDay: 2021-02-10 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 07:55 (475 min)
                // BackColor: #FF0000, TextColor: #000000
                // Observations: "Falta Injustificada - 00:05"
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("f7e4c298-3fd7-4276-b75a-c82c2755826f"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg10Date,
                        Day = febEmployee2Reg10Date.Day,
                        Month = febEmployee2Reg10Date.Month,
                        Year = febEmployee2Reg10Date.Year,
                        M1 = ParseTime("04:59", febEmployee2Reg10Date),
                        M2 = ParseTime("09:15", febEmployee2Reg10Date),
                        M3 = ParseTime("09:51", febEmployee2Reg10Date),
                        M4 = ParseTime("13:30", febEmployee2Reg10Date),
                        StartOfDay = febEmployee2Reg10Date.Date,
                        EndOfDay = febEmployee2Reg10Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(475),
                        BackColor = "#FF0000",
                        TextColor = "#000000",
                        Observations = "Falta Injustificada - 00:05",
                        AbsenceDescription = "Falta Injustificada - 00:05",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("0d8daae5-9a0b-42bf-b569-81033ae5c39d"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg10Date,
                        Day = febEmployee2Reg10Date.Day,
                        Month = febEmployee2Reg10Date.Month,
                        Year = febEmployee2Reg10Date.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 11 - Regular Day - 02:52 lack of work hours
                var febEmployee2Reg11Date = DateTime.Parse("2021-02-11");
                // M1=08:58, M2=09:35, M3=13:29, M4=18:00
                // StartOfDay: 2021-02-11 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 05:08 (308 min)
                // LateTime: 02:58 (178 min)
                // BackColor: #FF0000, TextColor: #000000
                // Observations = AbsenceDescription = "Falta Injustificada - 02:52"
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("b85543e7-416e-418e-9889-6f773c98a24e"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg11Date,
                        Day = febEmployee2Reg11Date.Day,
                        Month = febEmployee2Reg11Date.Month,
                        Year = febEmployee2Reg11Date.Year,
                        M1 = ParseTime("08:58", febEmployee2Reg11Date),
                        M2 = ParseTime("09:35", febEmployee2Reg11Date),
                        M3 = ParseTime("13:29", febEmployee2Reg11Date),
                        M4 = ParseTime("18:00", febEmployee2Reg11Date),
                        StartOfDay = febEmployee2Reg11Date.Date,
                        EndOfDay = febEmployee2Reg11Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(308),
                        LateTime = AppConstants.GetMinimunDate().AddMinutes(178),
                        BackColor = "#FF0000",
                        TextColor = "#000000",
                        Observations = "Falta Injustificada - 02:52",
                        AbsenceDescription = "Falta Injustificada - 02:52",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("ae2514d9-92c9-4ac9-926d-41698823dd8a"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg11Date,
                        Day = febEmployee2Reg11Date.Day,
                        Month = febEmployee2Reg11Date.Month,
                        Year = febEmployee2Reg11Date.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 12 - Regular Day - 00:30 of extra hours
                var febEmployee2Reg12Date = DateTime.Parse("2021-02-12");
                // M1=05:00, M2=13:30
                // StartOfDay: 2021-02-12 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 08:30 (510 min)
                // ExtraHoursOriginalValue: 00:30 (30 min)
                // BackColor: White, TextColor: Black
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("eefe4e0a-5347-4186-ae6c-64ebb8dbaebc"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg12Date,
                        Day = febEmployee2Reg12Date.Day,
                        Month = febEmployee2Reg12Date.Month,
                        Year = febEmployee2Reg12Date.Year,
                        M1 = ParseTime("05:00", febEmployee2Reg12Date),
                        M2 = ParseTime("13:30", febEmployee2Reg12Date),
                        StartOfDay = febEmployee2Reg12Date.Date,
                        EndOfDay = febEmployee2Reg12Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(510),
                        ExtraHoursOriginalValue = AppConstants.GetMinimunDate().AddMinutes(30),
                        BackColor = "White",
                        TextColor = "Black",
                        Observations = "Horas Extra",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("b52672fd-0d10-4bc2-999d-670c8c29a973"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg12Date,
                        Day = febEmployee2Reg12Date.Day,
                        Month = febEmployee2Reg12Date.Month,
                        Year = febEmployee2Reg12Date.Year,
                        Total = (float)ParseMinutesFromTime("00:30"),
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 13 to 14 - Rest
                var febEmployee2RestDays13_14 = new[]
                {
                    DateTime.Parse("2021-02-13"),
                    DateTime.Parse("2021-02-14"),
                };
                
                // Another weekend pair for the second employee, built the same way as the earlier
                // rest arrays.
                foreach (var day in febEmployee2RestDays13_14)
                {
                    // Rest template; the hour package gets no IdHoursPackageResume and no Total,
                    // as in every other rest row built from a DateTime array.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = employeeId2,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = employeeId2,
                            Date = day,
                            Day = day.Day,
                            Month = day.Month,
                            Year = day.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1001,
                        Name = "Paulo Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Woes: 15 - Vacations
                var febEmployee2VacDate = DateTime.Parse("2021-02-15");
                // Vacation row for the second employee with the same colors, text and zero Total
                // as the first employee's vacation row; only ids and employee fields differ.
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("13b53c08-1352-47e1-9ea4-ad69a2c21bc9"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2VacDate,
                        Day = febEmployee2VacDate.Day,
                        Month = febEmployee2VacDate.Month,
                        Year = febEmployee2VacDate.Year,
                        BackColor = "#FF8000",
                        TextColor = "#000000",
                        Observations = "Férias",
                        AbsenceDescription = "Férias",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("e853640f-6e10-4f2d-bc2c-e74a96cca2e9"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2VacDate,
                        Day = febEmployee2VacDate.Day,
                        Month = febEmployee2VacDate.Month,
                        Year = febEmployee2VacDate.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 16 - Holiday
                var febEmployee2HolDate = DateTime.Parse("2021-02-16");
                // Holiday row for the second employee, identical in values to the other holiday
                // rows apart from the employee fields.
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Empty,
                        IdEmployee = employeeId2,
                        Date = febEmployee2HolDate,
                        Day = febEmployee2HolDate.Day,
                        Month = febEmployee2HolDate.Month,
                        Year = febEmployee2HolDate.Year,
                        BackColor = "#FF00FF",
                        TextColor = "#000080",
                        Observations = "- Feriado",
                        IsNew = true,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdEmployee = employeeId2,
                        Date = febEmployee2HolDate,
                        Day = febEmployee2HolDate.Day,
                        Month = febEmployee2HolDate.Month,
                        Year = febEmployee2HolDate.Year,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = true
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 17 - Regular Day - 00:10 and 02:59 lack of work hours
                var febEmployee2Reg17Date = DateTime.Parse("2021-02-17");
                // M1=04:59, M2=09:50
                // StartOfDay: 2021-02-17 00:00:00
                // MinWorkHours: 08:00 (8h)
                // EfectiveWorkHours: 04:51 (291 min)
                // BackColor: #FF0000, TextColor: #000000
                // Observations = "Falta Injustificada - 00:10 | Falta Injustificada - 02:59"
                result.Add(new EmployeeTreatmentViewModel
                {
                    WorkResume = new WorkResumeDto
                    {
                        IdWorkResume = Guid.Parse("5630513e-e66f-41c0-b658-e2f09be03c20"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg17Date,
                        Day = febEmployee2Reg17Date.Day,
                        Month = febEmployee2Reg17Date.Month,
                        Year = febEmployee2Reg17Date.Year,
                        M1 = ParseTime("04:59", febEmployee2Reg17Date),
                        M2 = ParseTime("09:50", febEmployee2Reg17Date),
                        StartOfDay = febEmployee2Reg17Date.Date,
                        EndOfDay = febEmployee2Reg17Date.Date.AddDays(1).AddSeconds(-1),
                        MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                        EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes(291),
                        BackColor = "#FF0000",
                        TextColor = "#000000",
                        Observations = "Falta Injustificada - 00:10 | Falta Injustificada - 02:59",
                        AbsenceDescription = "Falta Injustificada - 00:10 | Falta Injustificada - 02:59",
                        IsNew = false,
                        ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                    },
                    HourPackageResume = new HourPackageResumeDto
                    {
                        IdHoursPackageResume = Guid.Parse("377c3115-77b0-4e32-ad15-2238ee98b289"),
                        IdEmployee = employeeId2,
                        Date = febEmployee2Reg17Date,
                        Day = febEmployee2Reg17Date.Day,
                        Month = febEmployee2Reg17Date.Month,
                        Year = febEmployee2Reg17Date.Year,
                        Total = 0,
                        Approved = true,
                        IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                        JustificationByEmployee = true,
                        IsNew = false
                    },
                    Number = 1001,
                    Name = "Paulo Mendes",
                    DepartmentName = "Departamento Desenvolvimento Software"
                });
                
                // Woes: 18 to 26 - Regular Days
                var febEmployee2RegDays18_26 = new[]
                {
                    (Date: DateTime.Parse("2021-02-18"), Woid: Guid.Parse("df3f81db-e0ce-4aaa-bb0d-34fa60214021"),
                     Hwod: Guid.Parse("d9c12537-fe2b-46bc-9e3a-665ee4db35f4"),
                     M1: "04:58", M2: "09:19", M3: "09:52", M4: "13:29",
                     WorkMinutes: 478, Obs: "Falta Injustificada - 00:02"),
                    (Date: DateTime.Parse("2021-02-19"), Woid: Guid.Parse("62fb99e3-c44f-499c-b8ae-aa4403bd9910"),
                     Hwod: Guid.Parse("307a5faf-040c-4188-9c56-94939dbb0255"),
                     M1: "04:59", M2: "09:17", M3: "09:53", M4: "13:30",
                     WorkMinutes: 475, Obs: "Falta Injustificada - 00:05"),
                    (Date: DateTime.Parse("2021-02-20"), Woid: Guid.Empty,
                     Hwod: Guid.Empty,
                     M1: "", M2: "", M3: "", M4: "",
                     WorkMinutes: 0, Obs: ""),
                    (Date: DateTime.Parse("2021-02-21"), Woid: Guid.Empty,
                     Hwod: Guid.Empty,
                     M1: "", M2: "", M3: "", M4: "",
                     WorkMinutes: 0, Obs: ""),
                    (Date: DateTime.Parse("2021-02-22"), Woid: Guid.Parse("7a477826-3452-4670-96ed-548dba1c220c"),
                     Hwod: Guid.Parse("37293d95-be34-4e57-903f-db1765645d62"),
                     M1: "04:57", M2: "09:15", M3: "09:53", M4: "13:31",
                     WorkMinutes: 476, Obs: "Falta Injustificada - 00:04"),
                    (Date: DateTime.Parse("2021-02-23"), Woid: Guid.Parse("a9e9f822-70f8-4277-8373-586b7f79f672"),
                     Hwod: Guid.Parse("38270b33-280e-4e77-9f1c-23ba9c886790"),
                     M1: "04:59", M2: "09:11", M3: "09:45", M4: "13:30",
                     WorkMinutes: 477, Obs: "Falta Injustificada - 00:03"),
                    (Date: DateTime.Parse("2021-02-24"), Woid: Guid.Parse("64d37b62-4ba9-4f46-92e4-cd4874d6e34d"),
                     Hwod: Guid.Parse("6394e288-4c8b-419d-bc71-2fbc4c6baa6d"),
                     M1: "04:58", M2: "09:23", M3: "09:59", M4: "",
                     WorkMinutes: 265, Obs: "Falta Injustificada - 00:37"),
                    (Date: DateTime.Parse("2021-02-25"), Woid: Guid.Parse("58553b5a-f17d-44be-a978-a18d7723d027"),
                     Hwod: Guid.Parse("a2bfbd90-05c3-4886-8d5b-3d555c8562bf"),
                     M1: "04:58", M2: "09:18", M3: "13:30", M4: "",
                     WorkMinutes: 260, Obs: "Falta Injustificada - 00:42 | Falta Injustificada - 02:58"),
                    (Date: DateTime.Parse("2021-02-26"), Woid: Guid.Parse("188b562e-a932-47b2-97a6-0875945e0a72"),
                     Hwod: Guid.Parse("5a7e6ebe-6060-4350-94bb-e9110f3fd4d8"),
                     M1: "04:59", M2: "09:33", M3: "10:10", M4: "13:29",
                     WorkMinutes: 473, Obs: "Falta Injustificada - 00:07"),
                };
                
                // Rest tuples are detected by an empty Woid together with an empty M1, as in the
                // first employee's loop. In this array worked tuples may also have an empty M3 or
                // M4, which the else branch handles separately.
                foreach (var day in febEmployee2RegDays18_26)
                {
                    // Entries without id and marks are rest days
                    if (day.Woid == Guid.Empty && string.IsNullOrEmpty(day.M1))
                    {
                        // Rest row built from the tuple's date only; the zero WorkMinutes and
                        // empty Obs of rest tuples are not read.
                        result.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = new WorkResumeDto
                            {
                                IdWorkResume = Guid.Empty,
                                IdEmployee = employeeId2,
                                Date = day.Date,
                                Day = day.Date.Day,
                                Month = day.Date.Month,
                                Year = day.Date.Year,
                                BackColor = "DarkGray",
                                TextColor = "Black",
                                IsNew = true,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                            },
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = employeeId2,
                                Date = day.Date,
                                Day = day.Date.Day,
                                Month = day.Date.Month,
                                Year = day.Date.Year,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = true
                            },
                            Number = 1001,
                            Name = "Paulo Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                    else
                    {
                        // The work resume is built before the row so M3 and M4 can be set
                        // conditionally afterwards, and WorkMinutes supplies the effective time.
                        // On the tuple with M4 empty, only M1 04:58 to M2 09:23 forms a pair, 265
                        // minutes, which is its stored WorkMinutes.
                        var workResume = new WorkResumeDto
                        {
                            IdWorkResume = day.Woid,
                            IdEmployee = employeeId2,
                            Date = day.Date,
                            Day = day.Date.Day,
                            Month = day.Date.Month,
                            Year = day.Date.Year,
                            M1 = ParseTime(day.M1, day.Date),
                            M2 = ParseTime(day.M2, day.Date),
                            StartOfDay = day.Date.Date,
                            EndOfDay = day.Date.Date.AddDays(1).AddSeconds(-1),
                            MinWorkHours = AppConstants.GetMinimunDate().AddHours(8),
                            EfectiveWorkHours = AppConstants.GetMinimunDate().AddMinutes((double)day.WorkMinutes),
                            BackColor = "#FF0000",
                            TextColor = "#000000",
                            Observations = day.Obs,
                            AbsenceDescription = day.Obs,
                            IsNew = false,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        };
                        // An empty M3 or M4 is skipped rather than passed to ParseTime, which
                        // would store the GetMinimunDate() base; skipping leaves the property at
                        // the DTO default. On the tuple whose marks are 04:58, 09:18 and 13:30, M3
                        // is set and M4 stays unset.
                        if (!string.IsNullOrEmpty(day.M3))
                            workResume.M3 = ParseTime(day.M3, day.Date);
                        // Same guard for the fourth mark; a tuple with all four marks, such as
                        // 04:58, 09:19, 09:52 and 13:29, gets both set, and its pairs give 261 +
                        // 217 = 478 minutes.
                        if (!string.IsNullOrEmpty(day.M4))
                            workResume.M4 = ParseTime(day.M4, day.Date);

                        // The prebuilt work resume is attached here. The hour-package Total is 0
                        // for every shortfall day, whatever the number of missing minutes named in
                        // Obs.
                        result.Add(new EmployeeTreatmentViewModel
                        {
                            WorkResume = workResume,
                            HourPackageResume = new HourPackageResumeDto
                            {
                                IdHoursPackageResume = day.Hwod,
                                IdEmployee = employeeId2,
                                Date = day.Date,
                                Day = day.Date.Day,
                                Month = day.Date.Month,
                                Year = day.Date.Year,
                                Total = 0,
                                Approved = true,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = true,
                                IsNew = false
                            },
                            Number = 1001,
                            Name = "Paulo Mendes",
                            DepartmentName = "Departamento Desenvolvimento Software"
                        });
                    }
                }
                
                // Woes: 27 to 28 - Rest
                var febEmployee2RestDays27_28 = new[]
                {
                    DateTime.Parse("2021-02-27"),
                    DateTime.Parse("2021-02-28"),
                };
                
                // Final weekend of the second month for the second employee; after this, both
                // employees have one row per day for both months.
                foreach (var febEmployee2RestDay in febEmployee2RestDays27_28)
                {
                    // Rest template with employeeId2; the loop variable is the DateTime itself, as
                    // in the other rest arrays.
                    result.Add(new EmployeeTreatmentViewModel
                    {
                        WorkResume = new WorkResumeDto
                        {
                            IdWorkResume = Guid.Empty,
                            IdEmployee = employeeId2,
                            Date = febEmployee2RestDay,
                            Day = febEmployee2RestDay.Day,
                            Month = febEmployee2RestDay.Month,
                            Year = febEmployee2RestDay.Year,
                            BackColor = "DarkGray",
                            TextColor = "Black",
                            IsNew = true,
                            ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired
                        },
                        HourPackageResume = new HourPackageResumeDto
                        {
                            IdEmployee = employeeId2,
                            Date = febEmployee2RestDay,
                            Day = febEmployee2RestDay.Day,
                            Month = febEmployee2RestDay.Month,
                            Year = febEmployee2RestDay.Year,
                            Approved = true,
                            IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                            JustificationByEmployee = true,
                            IsNew = true
                        },
                        Number = 1001,
                        Name = "Paulo Mendes",
                        DepartmentName = "Departamento Desenvolvimento Software"
                    });
                }
                
                // Enrich with department & role info
                EmployeeInfoMerger.MergeEmployeeDisplayInfo(result, pLogic.EmployeeDetails.EmployeeList);
                
                // Sorting by Number and then Date turns the blocks appended above into
                // per-employee chronological order: all Number 1000 rows first, then all Number
                // 1001 rows. LINQ OrderBy is stable, so two rows with equal Number and Date would
                // keep the order in which they were appended.
                return result.OrderBy(x => x.Number).ThenBy(x => x.Date).ToList();
            }
            // Live path. The repository supplies the stored rows for the employees and range. This
            // list is then changed in place by the steps below, which add virtual rows, remove
            // unneeded ones and fill summaries, before it is sorted into a new list.
            List<EmployeeTreatmentViewModel> ret = pLogic.WorkResumeRepository
                .GetWorkResumeEmployeeTreatmentViewModel(idEmployeeList, startDate, endDate);

            // Se parâmetro AllDaysInReports estiver ativo, criar registros virtuais de WorkResume para dias sem registro
            if (pLogic.Parameters.ParametersDto.AllDaysInReports ||
                pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
            {
                // Coletar chaves (IdEmployees, Date) já existentes no resultado do repositório
                var existingKeys = new HashSet<(Guid IdEmployee, DateTime Date)>(
                    ret.Select(x => (x.IdEmployee, x.Date.Date)));

                // Para cada funcionário da lista, iterar todas as datas do período
                foreach (var idEmployee in idEmployeeList)
                {
                    // Buscar informações do funcionário
                    var employee = pLogic.AuxiliarTables.Employees
                        .FirstOrDefault(x => x.IdEmployees == idEmployee);

                    // An employee missing from the auxiliary employee table gets no virtual rows,
                    // so that employee's report shows only what the repository returned.
                    if (employee == null)
                        continue;

                    // Obter parâmetros do funcionário para saber valores padrão
                    var employeeParamSettings = pLogic.Core.GetEmployeeParametersDto(employee);

                    // Iterar todas as datas do período
                    for (var date = startDate; date <= endDate; date = date.AddDays(1))
                    {
                        // Keys use the date part only, matching how existingKeys was built from
                        // x.Date.Date, so a stored row at any time of day blocks a virtual row for
                        // that day. The loop runs while date <= endDate: with both bounds at
                        // midnight over three days it visits start, start+1 and start+2. If
                        // startDate carries a later time of day than endDate, the final day is not
                        // reached.
                        var key = (idEmployee, date.Date);

                        // Se não existe registro para este funcionário/data, criar um virtual
                        if (!existingKeys.Contains(key))
                        {
                            // Virtual row for a missing employee-day: no work-resume or
                            // hour-package id and IsNew true on both DTOs. Approval comes from the
                            // employee's HoursPackageAutomaticallyApproved setting.
                            // JustificationByEmployee is the inverse of
                            // HourPackageNeedEmployeeJustification, so an employee who needs to
                            // justify starts with it false.
                            var newVM = new EmployeeTreatmentViewModel();

                            // Configurar WorkResume virtual
                            newVM.WorkResume = new WorkResumeDto
                            {
                                IdEmployee = idEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                ExtraHoursAproved = !pLogic.Parameters.ParametersDto.ApprovalExtraHoursRequired,
                                IsNew = true
                            };

                            // Configurar HourPackageResume virtual
                            newVM.HourPackageResume = new HourPackageResumeDto
                            {
                                IdEmployee = idEmployee,
                                Date = date,
                                Day = date.Day,
                                Month = date.Month,
                                Year = date.Year,
                                Approved = employeeParamSettings.HoursPackageAutomaticallyApproved,
                                IdTypeHourPackageReal = AppIdentifiers.idTypeHoursPackageRealPackageHours,
                                JustificationByEmployee = !employeeParamSettings.HourPackageNeedEmployeeJustification,
                                IsNew = true
                            };

                            // Preencher Observations com descrição padrão
                            newVM.WorkResume.Observations = pLogic.Parameters.ParametersDto.DescriptionToAppearInDaysWithoutSchedule;

                            // Verificar se é feriado
                            if (pLogic.Core.VerifyHolidays(date, idEmployee))
                            {
                                // Holidays are checked before weekends, and the else-if means a
                                // holiday falling on a Saturday or Sunday gets the holiday colors,
                                // not the weekend ones.
                                newVM.WorkResume.BackColor = pLogic.Parameters.ParametersDto.HolidaysBackColor;
                                // Text color comes from the same holiday parameters as the
                                // background, so the two always change together.
                                newVM.WorkResume.TextColor = pLogic.Parameters.ParametersDto.HolidaysTextColor;
                                // The observation becomes the no-schedule description followed by
                                // " - " and the localized holiday text. String concatenation
                                // treats a null description as empty, so the result would then
                                // begin with " - ".
                                newVM.WorkResume.Observations += " - " + Localization.Resx.Holiday;
                                // IsHoliday is set only on this path; weekend and ordinary virtual
                                // rows leave it at the DTO default.
                                newVM.WorkResume.IsHoliday = true;
                            }
                            // Verificar se é fim de semana
                            else if (BusinessCalendarHelper.IsWeekend(date))
                            {
                                // Weekend colors come from the parameters. A virtual weekday that
                                // is neither holiday nor weekend gets no BackColor or TextColor at
                                // all.
                                newVM.WorkResume.BackColor = pLogic.Parameters.ParametersDto.WeekendsBackColor;
                                // Paired with the weekend background color, so weekend rows use
                                // both configured colors together.
                                newVM.WorkResume.TextColor = pLogic.Parameters.ParametersDto.WeekendsTextColor;
                            }

                            // Verificar se deve ocultar da lista
                            bool shouldHideVirtual = pLogic.EmployeeDetails.Role.OnlyIsDataBool && pLogic.Parameters.ParametersDto.OnlyShowToRolesOnlyIsDataDaysWithErrors;
                            // The hide test depends on neither the date nor the employee. For a
                            // role flagged OnlyIsDataBool while
                            // OnlyShowToRolesOnlyIsDataDaysWithErrors is set, no virtual row is
                            // ever added to ret.
                            if (!shouldHideVirtual)
                                ret.Add(newVM);
                            // The key is recorded even when the row was hidden. A repeated id in
                            // idEmployeeList therefore cannot add a second virtual row for the
                            // same employee and day.
                            existingKeys.Add(key);
                        }
                    }
                }
            }

            // Runs whether or not AllDaysInReports is set. When that flag is off, virtual rows
            // exist at this point only because the block above also runs for
            // ShowExpectedHoursInAllReportDays, and the cleanup below decides which of them
            // remain.
            if (pLogic.Parameters.ParametersDto.ShowExpectedHoursInAllReportDays)
            {
                // Receives ret itself together with the same employees and range. It must run
                // before the RemoveAll below, which reads MinWorkHoursTimeSpan and
                // AbsenceDescription on these same rows.
                FillTreatmentExpectedHoursAndAbsencesForUncalculatedDays(
                    ret, idEmployeeList, startDate, endDate);

                // With AllDaysInReports on, every day stays, including days with no expected
                // hours; with it off, days are filtered as below.
                if (!pLogic.Parameters.ParametersDto.AllDaysInReports)
                {
                    // A row is dropped when IsNew is true, its MinWorkHoursTimeSpan is zero and
                    // AbsenceDescription is blank. A virtual weekday that received eight expected
                    // hours stays, while a virtual weekend with no expected hours and no absence
                    // goes. The test applies to every row in ret, repository rows included.
                    ret.RemoveAll(row => row.WorkResume.IsNew && row.WorkResume.MinWorkHoursTimeSpan == TimeSpan.Zero && string.IsNullOrWhiteSpace(row.WorkResume.AbsenceDescription));
                }
            }

            // ========== Populate CharacterizedExtraHours for the employee × day grid ==========
            var typeExtraHours = pLogic.AuxiliarTables.TypeExtraHours;

            // The characterized column is active only when the extra-hour type table exists and at
            // least one type has a non-zero Factor. If the table is empty or all factors are zero,
            // CharacterizedExtraHours is left untouched on every row.
            bool isCharacterizedColumnActive = typeExtraHours != null
                && typeExtraHours.Any(t => t.Factor != 0);

            // Stays null unless the query below runs, and the fill loop checks for null, so a null
            // or empty employee list skips both the query and the fill.
            ILookup<(Guid idEmp, DateTime day), track.domain.Entities.ExtraHourDto> extraHoursByEmployeeDay = null;
            // The query needs at least one employee id for its In filter; without one, no lookup
            // is built.
            if (isCharacterizedColumnActive && idEmployeeList != null && idEmployeeList.Count > 0)
            {
                // startDate is truncated to midnight, so extra-hour records earlier on the first
                // day are not excluded by the lower bound of the Between filter.
                var currentDate = startDate.Date;
                // The upper bound is the value AppConstants.GetEndDay produces for endDate, not
                // endDate itself.
                var finalDateW = track.domain.Constants.AppConstants.GetEndDay(endDate);
                // One query covers all listed employees and the whole range, filtered on
                // IdEmployees and DateOfProccess and ordered by DateOfProccess ascending. This
                // avoids a query per row, and the ascending order is kept within each lookup
                // group.
                var extraOrders = pLogic.CrudService.GetByFilters<track.domain.Entities.ExtraHourDto>(
                    new[]
                    {
                        track.application.Models.CrudFilter.In("IdEmployees", idEmployeeList),
                        track.application.Models.CrudFilter.Between("DateOfProccess", currentDate, finalDateW)
                    },
                    new[] { track.application.Models.CrudOrderBy.Ascending("DateOfProccess") });
                // Groups the records by employee and calendar day so each report row can fetch its
                // own records by key. A key with no records yields an empty sequence, which is how
                // ILookup indexers behave, so days without extra hours need no special case.
                extraHoursByEmployeeDay = extraOrders.ToLookup(e => (e.IdEmployees, e.DateOfProccess.Date));
            }

            // Both conditions are required: the column must be active and the lookup must exist,
            // which rules out the empty-employee-list case.
            if (isCharacterizedColumnActive && extraHoursByEmployeeDay != null)
            {
                // Every row, repository or virtual, gets a summary, because each is looked up by
                // its own IdEmployee and Date.Date.
                foreach (var treatment in ret)
                {
                    // BuildForDay receives that day's records, the row date, the type table and
                    // true. A null result is stored as an empty string, so after this loop the
                    // property is never null on any row.
                    treatment.CharacterizedExtraHours = ExtraHoursCharacterizedSummaryFormatter.BuildForDay(
                            extraHoursByEmployeeDay[(treatment.IdEmployee, treatment.Date.Date)],
                            treatment.Date,
                            typeExtraHours, true) ?? string.Empty;
                }
            }

            // Garantir que os dados de apresentação do funcionário estão preenchidos também nas linhas virtuais
            EmployeeInfoMerger.MergeEmployeeDisplayInfo(ret, pLogic.EmployeeDetails.EmployeeList);

            // Sorting runs last so virtual rows appended at the end of ret land in date order
            // among their employee's stored rows. The result is a new list, and ret itself stays
            // in its unsorted order.
            return ret.OrderBy(x => x.Number).ThenBy(x => x.Date).ToList();

            // Local helper used by the demo rows to anchor an "hh:mm" string on the day of
            // baseDate. "13:31" with a base of any time on a given day gives that day at 13:31,
            // because baseDate.Date drops the base's own time.
            DateTime ParseTime(string timeStr, DateTime baseDate)
            {
                // A null or empty string returns the GetMinimunDate() base, the same value as a
                // parse failure, so callers cannot tell a missing mark from a malformed one.
                if (string.IsNullOrEmpty(timeStr))
                    return AppConstants.GetMinimunDate();

                // TimeSpan.TryParse reads "04:57" as 4 hours 57 minutes, which is added to
                // midnight of the base day.
                if (TimeSpan.TryParse(timeStr, out var parsedTime))
                    return baseDate.Date.Add(parsedTime);

                // Unparseable input returns the base date instead of throwing, so a bad mark
                // string never interrupts building the demo list.
                return AppConstants.GetMinimunDate();
            }

            // Converts an "hh:mm" string to whole minutes for hour-package Totals and
            // effective-time sums: "02:00" gives 120, "00:39" gives 39 and "01:30" gives 90.
            int ParseMinutesFromTime(string timeStr)
            {
                // "00:00" is short-circuited to 0, the same value parsing would produce. The empty
                // ExtH strings of rest tuples also become 0 here.
                if (string.IsNullOrEmpty(timeStr) || timeStr == "00:00")
                    return 0;

                // TotalMinutes is a double, and the int cast truncates any seconds, so "00:01:30"
                // would give 1.
                if (TimeSpan.TryParse(timeStr, out var parsedSpan))
                    return (int)parsedSpan.TotalMinutes;

                // Unparseable input yields 0, so a malformed string adds no minutes instead of
                // throwing.
                return 0;
            }
        }
    }
}
