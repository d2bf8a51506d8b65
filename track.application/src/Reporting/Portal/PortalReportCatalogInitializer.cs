/*
 * Fills the portal report catalog by passing PortalReportDefinition objects to
 * PortalReportCatalog.Register. Each definition pairs a "portal."-prefixed key and a display label
 * with the CLR types that describe its data rows and with the string form of an AppIdentifiers
 * function identifier that gates customizing that report. Register is the only public entry point.
 * It calls seventeen private group methods in a fixed order, then sets a static flag so that later
 * calls do nothing. The group methods share no state apart from that flag; each resolves the
 * permission strings it reuses into locals before it builds its definitions.
 */
using System;
using track.domain;

namespace track.application.Reporting.Portal
{
    /// <summary>
    /// Has no instance state. The only state is the static flag below, which keeps the catalog from
    /// being filled more than once as long as the first full pass completes.
    /// </summary>
    public static class PortalReportCatalogInitializer
    {
        /// <summary>
        /// Stays false until every group method called from Register has returned. Nothing in this
        /// class resets it, so the catalog cannot be rebuilt through this class after one
        /// successful pass.
        /// </summary>
        private static bool _isRegistered;

        /// <summary>
        /// Registers every portal report definition in this class. Callers may call it repeatedly:
        /// the first call that runs to the end does all the work, and every later call returns at
        /// once. If a group method throws, the exception propagates and the flag stays false. The
        /// next call then starts again from the first group, so the definitions from groups that
        /// had already finished are passed to PortalReportCatalog.Register a second time.
        /// </summary>
        public static void Register()
        {
            // The early return is what stops a second call from registering all the same keys
            // again.
            if (_isRegistered)
            {
                return;
            }

            // The groups run in this sequence, so definitions reach the catalog grouped by area,
            // from absences and vacations through to the day-resume variants. No group reads
            // anything another group produces, so moving a call changes only the order in which
            // definitions arrive.
            RegisterAbsencesVacationsReports();
            RegisterSchedulesReports();
            RegisterWorkingHoursReports();
            RegisterEmployeesReports();
            RegisterAccessReports();
            RegisterTaskManagementReports();
            RegisterDevicesReports();
            RegisterTicketingReports();
            RegisterParksReports();
            RegisterProofOfLifeReports();
            RegisterExpensesReports();
            RegisterCanteenReports();
            RegisterAuditReports();
            RegisterZonesReports();
            RegisterHourPackageReports();
            // RegisterCoreReports and RegisterDayResumeReports each resolve the same day-resume
            // function identifier into their own local. Replacing the identifier in one method
            // leaves the other method's definitions unchanged.
            RegisterCoreReports();
            RegisterDayResumeReports();

            // The flag is set only after the last group returns. A failure partway through
            // therefore leaves Register eligible for a full rerun instead of marking a partly
            // filled catalog as complete.
            _isRegistered = true;
        }

        /// <summary>
        /// Registers twelve definitions covering absences, absenteeism, absence types and
        /// vacations. Four permission strings are resolved once at the top because several keys
        /// share each of them. Absenteeism is the only definition here that reads its identifier
        /// inline.
        /// </summary>
        private static void RegisterAbsencesVacationsReports()
        {
            // ToString turns each function identifier into the string form that
            // CustomizePermissionFunctionId stores. Every definition in this class fills that
            // property the same way, either directly or through a local like these.
            string absencesPermission = AppIdentifiers.idFunctionstimetrackPortalReportsAbsences.ToString();
            string vacationsPermission = AppIdentifiers.idFunctionstimetrackPortalReportsVacations.ToString();
            string vacationsResumePermission = AppIdentifiers.idFunctionstimetrackPortalReportVacationsResume.ToString();
            string vacationsOverallPermission = AppIdentifiers.idFunctionstimetrackPortalReportsVacationsOverall.ToString();

            // Every definition in this class sets the same four properties: Key, the name it is
            // registered under; DisplayName, the label; DataSourceTypes, the row types the report
            // is built from; and CustomizePermissionFunctionId, the function that gates
            // customizing it. The list and the DTO namespaces are written out in full because the
            // file imports only System and track.domain.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.absences",
                DisplayName = "Absences",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.AbsenceReportViewModel)
                },
                CustomizePermissionFunctionId = absencesPermission
            });

            // The department variant reuses the same row type and the same absences permission as
            // the plain absences report. The two definitions differ only in key and label.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.absences-with-department",
                DisplayName = "Absences (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.AbsenceReportViewModel)
                },
                CustomizePermissionFunctionId = absencesPermission
            });

            // Absenteeism has both its own row type and its own identifier. Every other absence
            // key in this method shares absencesPermission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.absenteeism",
                DisplayName = "Absenteeism",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.AbsenteeismReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportAbsenteeism.ToString()
            });

            // Both absence-type keys use AbsenceTypeReportViewModel. They reuse
            // absencesPermission, so the same function gates customizing them as gates the plain
            // absence reports.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.absence-types",
                DisplayName = "Absence types",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.AbsenceTypeReportViewModel)
                },
                CustomizePermissionFunctionId = absencesPermission
            });

            // The with-days variant differs from the previous definition only by key and label,
            // and keeps the same row type and permission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.absence-types-with-days",
                DisplayName = "Absence types (with days)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.AbsenceTypeReportViewModel)
                },
                CustomizePermissionFunctionId = absencesPermission
            });

            // The plain vacations report and its two department variants below all use
            // VacationReportViewModel and vacationsPermission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.vacations",
                DisplayName = "Vacations",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.VacationReportViewModel)
                },
                CustomizePermissionFunctionId = vacationsPermission
            });

            // The key vacations-with-department and the key vacations-department below differ by
            // one word. They are registered as two separate definitions, so neither key stands in
            // for the other.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.vacations-with-department",
                DisplayName = "Vacations (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.VacationReportViewModel)
                },
                CustomizePermissionFunctionId = vacationsPermission
            });

            // Registered with the label "grouped by department". It shares its row type and
            // permission with the two vacations keys above it.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.vacations-department",
                DisplayName = "Vacations (grouped by department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.VacationReportViewModel)
                },
                CustomizePermissionFunctionId = vacationsPermission
            });

            // The summary pair uses VacationResumeReportViewModel and the separately resolved
            // vacationsResumePermission. It does not use the general vacations permission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.vacations-resume",
                DisplayName = "Vacations summary",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.VacationResumeReportViewModel)
                },
                CustomizePermissionFunctionId = vacationsResumePermission
            });

            // This is the department variant of the summary report. It keeps the same row type and
            // permission, so only the key and label differ.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.vacations-resume-with-department",
                DisplayName = "Vacations summary (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.VacationResumeReportViewModel)
                },
                CustomizePermissionFunctionId = vacationsResumePermission
            });

            // The overall pair lists VacationByGroupReportResult as its data type and is gated by
            // vacationsOverallPermission. That identifier is not shared with any other report in
            // this method.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.vacations-overall",
                DisplayName = "Vacations overall",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.VacationByGroupReportResult)
                },
                CustomizePermissionFunctionId = vacationsOverallPermission
            });

            // The department variant of the overall report shares the previous definition's row
            // type and permission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.vacations-overall-with-department",
                DisplayName = "Vacations overall (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.VacationByGroupReportResult)
                },
                CustomizePermissionFunctionId = vacationsOverallPermission
            });
        }

        /// <summary>
        /// Registers seven schedule definitions. weekPermission gates the weekly pair and also the
        /// scales and schedule-changes reports. The monthly pair uses monthPermission, and the
        /// yearly report reads its own identifier inline.
        /// </summary>
        private static void RegisterSchedulesReports()
        {
            string weekPermission = AppIdentifiers.idFunctionstimetrackPortalReportsWeekScale.ToString();
            string monthPermission = AppIdentifiers.idFunctionstimetrackPortalReportsMonthScale.ToString();

            // The weekly scale lists two data source types, ScheduleByWeekViewModel followed by
            // ScheduleByWeekDataViewModel. Its department variant below lists the same two types
            // in the same order.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.weekly-scale",
                DisplayName = "Weekly scale",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ScheduleByWeekViewModel),
                    typeof(ReportViewModel.ScheduleByWeekDataViewModel)
                },
                CustomizePermissionFunctionId = weekPermission
            });

            // The department variant of the weekly scale keeps both data types and weekPermission;
            // only the key and label change.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.weekly-scale-with-department",
                DisplayName = "Weekly scale (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ScheduleByWeekViewModel),
                    typeof(ReportViewModel.ScheduleByWeekDataViewModel)
                },
                CustomizePermissionFunctionId = weekPermission
            });

            // The monthly pair uses ScheduleByMonthReportViewModel. The second monthly key adds
            // the day-off and vacations variant under the same row type and monthPermission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.monthly-scale",
                DisplayName = "Monthly scale",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ScheduleByMonthReportViewModel)
                },
                CustomizePermissionFunctionId = monthPermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.monthly-scale-with-day-off-vacations",
                DisplayName = "Monthly scale (day off / vacations)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ScheduleByMonthReportViewModel)
                },
                CustomizePermissionFunctionId = monthPermission
            });

            // The yearly scale has its own row type and its own identifier, read inline because no
            // other key uses it.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.yearly-scale",
                DisplayName = "Yearly scale",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ScheduleByYearReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsYearScale.ToString()
            });

            // Scales and schedule changes each have their own row type but reuse weekPermission.
            // The function that gates the weekly scale therefore also gates customizing these two
            // reports.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.scales",
                DisplayName = "Scales",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ScaleReportViewModel)
                },
                CustomizePermissionFunctionId = weekPermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.changes",
                DisplayName = "Schedule changes",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ScheduleChangesReportViewModel)
                },
                CustomizePermissionFunctionId = weekPermission
            });
        }

        /// <summary>
        /// Registers seven working-time definitions. The four days and hours keys all use
        /// DaysHoursReportViewModel and are told apart only by key and by whether daysPermission or
        /// hoursPermission gates them.
        /// </summary>
        private static void RegisterWorkingHoursReports()
        {
            string daysPermission = AppIdentifiers.idFunctionstimetrackPortalReportsWorkDays.ToString();
            string hoursPermission = AppIdentifiers.idFunctionstimetrackPortalReportsWorkHours.ToString();

            // Working days and its department variant share daysPermission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.working-days",
                DisplayName = "Working days",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.DaysHoursReportViewModel)
                },
                CustomizePermissionFunctionId = daysPermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.working-days-with-department",
                DisplayName = "Working days (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.DaysHoursReportViewModel)
                },
                CustomizePermissionFunctionId = daysPermission
            });

            // Working hours uses the same row type as working days but is gated by hoursPermission
            // instead, as is its department variant below.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.working-hours",
                DisplayName = "Working hours",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.DaysHoursReportViewModel)
                },
                CustomizePermissionFunctionId = hoursPermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.working-hours-with-department",
                DisplayName = "Working hours (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.DaysHoursReportViewModel)
                },
                CustomizePermissionFunctionId = hoursPermission
            });

            // The monthly summary lists MonthResumeReportViewModel followed by
            // MonthResumeWithExtraHoursEmployeeViewModel. Its identifier is read inline because no
            // other key here uses it.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.monthly-summary",
                DisplayName = "Monthly summary",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.MonthResumeReportViewModel),
                    typeof(ReportViewModel.MonthResumeWithExtraHoursEmployeeViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsMonthResume.ToString()
            });

            // Resolved just before use and shared by the weekly summary pair. Each of the two
            // lists WorkResumeByWeekViewModel followed by WorkResumeByWeekDataViewModel.
            string weeklySummaryPermissionId = AppIdentifiers.idFunctionstimetrackPortalReportsWeekResume.ToString();
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.weekly-summary",
                DisplayName = "Weekly summary",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.WorkResumeByWeekViewModel),
                    typeof(ReportViewModel.WorkResumeByWeekDataViewModel)
                },
                CustomizePermissionFunctionId = weeklySummaryPermissionId
            });

            // The department variant of the weekly summary keeps both data types and the shared
            // permission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.weekly-summary-with-department",
                DisplayName = "Weekly summary (department)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.WorkResumeByWeekViewModel),
                    typeof(ReportViewModel.WorkResumeByWeekDataViewModel)
                },
                CustomizePermissionFunctionId = weeklySummaryPermissionId
            });
        }

        /// <summary>
        /// Registers twelve employee definitions. Each has its own permission identifier. All but
        /// one read the identifier inline; employee movements goes through a local.
        /// </summary>
        private static void RegisterEmployeesReports()
        {
            // The employees, schedules-summary and detail keys take identifiers from the
            // idFunctionstimetrackPortalReports family, with the same Employees prefix and
            // different suffixes.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employees",
                DisplayName = "Employees",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeeReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsEmployees.ToString()
            });

            // Birthdays takes its identifier from the idFunctionstimetrackPortalEmployeesReport
            // family. So do registration, professional category, meal allowance, contracts, change
            // history and training below.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.birthdays",
                DisplayName = "Birthdays",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.BirthdaysReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesReportBirthdays.ToString()
            });

            // The registration key maps to RegisterEmployeesReportViewModel and has the label
            // "Employee registration".
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.registration",
                DisplayName = "Employee registration",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.RegisterEmployeesReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesReportEmployeeRegistration.ToString()
            });

            // Professional category is backed by CareerFunctionReportViewModel. Its key and row
            // type use different words for the same report.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.professional-category",
                DisplayName = "Professional category",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.CareerFunctionReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesReportProfessionalCategory.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.meal-allowance",
                DisplayName = "Meal allowance",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.MealAllowanceReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesReportMealAllowance.ToString()
            });

            // The schedules summary pairs EmployeesSchedulesReportViewModel with the
            // EmployeesResume identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employees-schedules-summary",
                DisplayName = "Employees schedules summary",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeesSchedulesReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsEmployeesResume.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employees-detail",
                DisplayName = "Employees detail",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeesDetailReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsEmployeesDetails.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employees-contracts",
                DisplayName = "Employees contracts",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeesContractsReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesReportContracts.ToString()
            });

            // Employee salary has its own row type and its own identifier, and neither is shared
            // with any other key in this class.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employee-salary",
                DisplayName = "Employee salary",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeeSalaryReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportEmployeeSalary.ToString()
            });

            // Only the employee-movements definition that follows reads this local.
            string movimentsFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsMoviments.ToString();

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employee-movements",
                DisplayName = "Employee movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeeMovimentsReportViewModel)
                },
                CustomizePermissionFunctionId = movimentsFunctionId
            });

            // The change history report is the one employee report whose data type comes from
            // Dtos.Aggregates instead of ReportViewModel.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employee-change-history",
                DisplayName = "Employee change history",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Aggregates.EmployeeChangeHistory)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesReportChangeHistory.ToString()
            });

            // The key is training, but the label reads "Training accumulated". It is gated by the
            // accumulated-training identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.training",
                DisplayName = "Training accumulated",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.TrainingReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesReportAccumulatedTraining.ToString()
            });
        }

        /// <summary>
        /// Registers twenty access-related definitions, including the sport, people-count and
        /// zone-capacity reports. Every identifier here is read inline and comes from the
        /// idFunctionsPortalAccess family. The row types come from Dtos.Reports, Dtos.Aggregates
        /// and Dtos.Helpers instead of ReportViewModel.
        /// </summary>
        private static void RegisterAccessReports()
        {
            // Movements and movements-log share ReportAccessMovementsDto but have separate
            // identifiers, so each can be gated on its own.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-movements",
                DisplayName = "Access movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessMovementsDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsMovements.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-movements-log",
                DisplayName = "Access movements log",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessMovementsDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsMovementsLog.ToString()
            });

            // The employees-time report uses ReportAccessEmployeesTimeDto. The employee and device
            // movement reports below each have their own DTO.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-employees-time",
                DisplayName = "Access employees time",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessEmployeesTimeDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsAccessTime.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-employee-movements",
                DisplayName = "Access employee movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessEmployeeMovementsDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsEmployeessAccess.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-device-movements",
                DisplayName = "Access device movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessDeviceMovementsDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsDevicessAccess.ToString()
            });

            // The device-hour row type ReportAccessDeviceHourDto is reused later by
            // sport-access-by-hour under a different identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-device-hour",
                DisplayName = "Access device hour",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessDeviceHourDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsDailyAccess.ToString()
            });

            // The full and simple evacuation reports share ReportAccessEvacuationDto and differ in
            // key, label and identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-evacuation",
                DisplayName = "Access evacuation",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessEvacuationDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsEvacuation.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-simple-evacuation",
                DisplayName = "Access simple evacuation",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessEvacuationDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsSimpleEvacuation.ToString()
            });

            // This report and the access-by-department report below each use a row DTO named with
            // RowDto, while most other access reports use plain Dto names.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-with-dependencies",
                DisplayName = "Access with dependencies",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportEmployeesDependenciesRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsAccessWithDependencies.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-by-department",
                DisplayName = "Access by department",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessDepartmentHourRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsAccessByDepartment.ToString()
            });

            // Employee details is the only access report whose data type comes from
            // Dtos.Aggregates.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-employee-details",
                DisplayName = "Access employee details",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Aggregates.EmployeeAggregateDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessReportsEmployeesDetails.ToString()
            });

            // The temperature report uses TemperatureHourlyTotalsRowDto and its own identifier,
            // taken from the temperature report function.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-temperature",
                DisplayName = "Access temperature",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.TemperatureHourlyTotalsRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessTemperatureReport.ToString()
            });

            // The two visitor reports use separate DTOs for movements and access times, and each
            // has its own visitor identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-visitors-movements",
                DisplayName = "Visitor access movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessVisitorsMovementsDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessVisitorsReportsAccess.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-visitors-access-times",
                DisplayName = "Visitor access times",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessVisitorsTimeDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessVisitorsReportsAccessTime.ToString()
            });

            // The sport reports are registered in this access group. Their identifiers come from
            // the idFunctionsPortalAccessSport family.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.sport-classes",
                DisplayName = "Sport classes",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.SportReportClassRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessSportReportClasses.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.sport-clients-in-classes",
                DisplayName = "Sport clients in classes",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.SportClassClientReportRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessSportReportClientsInClasses.ToString()
            });

            // This report reuses ReportAccessDeviceHourDto, the row type of access-device-hour,
            // under a separate sport identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.sport-access-by-hour",
                DisplayName = "Sport access by hour",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportAccessDeviceHourDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessSportReportAccessByHour.ToString()
            });

            // The people-count reports by device and by zone share ReportCountPeopleDto from
            // Dtos.Helpers and differ only by key, label and identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.count-people-by-device",
                DisplayName = "People count by device",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Helpers.ReportCountPeopleDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessCountPeopleReportCountPeople.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.count-people-by-zone",
                DisplayName = "People count by zone",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Helpers.ReportCountPeopleDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessCountPeopleReportCountPeopleByAccessZone.ToString()
            });

            // Zone capacity also comes from Dtos.Helpers and is gated by an identifier from the
            // same CountPeople family as the two reports above.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.access-zones-capacity",
                DisplayName = "Access zones capacity",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Helpers.ReportAccessZonesCapacityDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessCountPeopleReportAccessZonesCapacity.ToString()
            });
        }

        /// <summary>
        /// Registers eight task-management definitions. Hours-by-department and hours-per-task
        /// share taskHoursPerTask. Hours-by-employees and hours-without-schedule share
        /// taskHoursByEmployees. The rest read their identifiers inline.
        /// </summary>
        private static void RegisterTaskManagementReports()
        {
            string taskHoursPerTask = AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportHoursPerTask.ToString();
            string taskHoursByEmployees = AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportHoursByEmployees.ToString();

            // Hours by department lists TaskManagementHoursByDepartmentReportViewModel followed by
            // TaskManagementDepartmentReportRowViewModel. It is gated by the hours-per-task
            // identifier, not by one of its own.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-hours-by-department",
                DisplayName = "Task management hours by department",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.TaskManagementHoursByDepartmentReportViewModel),
                    typeof(ReportViewModel.TaskManagementDepartmentReportRowViewModel)
                },
                CustomizePermissionFunctionId = taskHoursPerTask
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-hours-per-task",
                DisplayName = "Task management hours per task",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.TaskManagementReportViewModel)
                },
                CustomizePermissionFunctionId = taskHoursPerTask
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-hours-by-employees",
                DisplayName = "Task management hours by employees",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeeTaskManagementReportViewModel)
                },
                CustomizePermissionFunctionId = taskHoursByEmployees
            });

            // The report of hours without a schedule reuses EmployeeTaskManagementReportViewModel
            // and taskHoursByEmployees from the previous definition, and differs only in key and
            // label.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-hours-no-schedule",
                DisplayName = "Task management hours without schedule",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.EmployeeTaskManagementReportViewModel)
                },
                CustomizePermissionFunctionId = taskHoursByEmployees
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-movements",
                DisplayName = "Task management movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.TaskManagementMovementReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportMovements.ToString()
            });

            // The last three task reports declare System.Data.DataTable as their only data source
            // type. This definition therefore names no typed row class for their columns.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-daily-summary",
                DisplayName = "Task management daily summary",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportDayResume.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-day-sheet",
                DisplayName = "Task management day sheet",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportTaskManagementDaySheet.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.task-management-task-sheet",
                DisplayName = "Task management task sheet",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalTaskManagementReportTaskManagementTaskSheet.ToString()
            });
        }

        /// <summary>
        /// Registers three device definitions. devicesPermission is read only by device movements.
        /// The two DataTable-backed reports read their identifiers inline.
        /// </summary>
        private static void RegisterDevicesReports()
        {
            string devicesPermission = AppIdentifiers.idFunctionstimetrackPortalReportsDevicesMovements.ToString();

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.device-movements",
                DisplayName = "Device movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportDeviceMovimentsFromDeviceRowDto)
                },
                CustomizePermissionFunctionId = devicesPermission
            });

            // Accumulated per device declares DataTable, so no typed row class is named for it.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.accumulated-per-device",
                DisplayName = "Accumulated per device",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsAccumulatedPerDevice.ToString()
            });

            // Employees by device is gated by the AccumulatedPerWeek identifier.
            // RegisterDayResumeReports uses the same identifier for
            // day-resume-accumulated-per-week, so one function gates both keys.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.employees-by-device",
                DisplayName = "Employees by device",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsAccumulatedPerWeek.ToString()
            });
        }

        /// <summary>
        /// Registers three ticketing definitions. Each has its own row DTO and its own identifier
        /// from the idFunctionsPortalAccessTicketing family.
        /// </summary>
        private static void RegisterTicketingReports()
        {
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.ticketing-tickets-printed",
                DisplayName = "Ticketing tickets printed",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.TicketingPrintedTicketRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessTicketingReportTicketsPrinted.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.ticketing-tickets-access",
                DisplayName = "Ticketing tickets access",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.TicketingTicketAccessReportRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessTicketingReportTicketsAccess.ToString()
            });

            // Key activation is backed by DeviceKeyActivationReportRowDto, a DTO named for devices
            // instead of ticketing.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.ticketing-key-activation",
                DisplayName = "Ticketing key activation",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.DeviceKeyActivationReportRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessTicketingReportKeyActivation.ToString()
            });
        }

        /// <summary>
        /// Registers two parks definitions. The visitor key maps to ReportLprVisitorAccessRowDto,
        /// and the user key maps to ReportLprEmployeeAccessRowDto.
        /// </summary>
        private static void RegisterParksReports()
        {
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.parks-visitor-access",
                DisplayName = "Parks visitor access",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportLprVisitorAccessRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessParksReportVisitorAccess.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.parks-user-access",
                DisplayName = "Parks user access",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Reports.ReportLprEmployeeAccessRowDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionsPortalAccessParksReportUserAccess.ToString()
            });
        }

        /// <summary>
        /// Registers four proof-of-life definitions. The local below is read only by the first one.
        /// The statistics pair shares proofOfLifeStatsId.
        /// </summary>
        private static void RegisterProofOfLifeReports()
        {
            string proofOfLifePermission = AppIdentifiers.idFunctionstimetrackPortalEmployeesProofOfLifeReport.ToString();

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.proof-of-life",
                DisplayName = "Proof of life",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ProofOfLifeReportViewModel)
                },
                CustomizePermissionFunctionId = proofOfLifePermission
            });

            // The pensioners report uses the same row type as proof-of-life but is gated by a
            // different identifier, the one ending in ReportEmployees.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.proof-of-life-pensioners",
                DisplayName = "Proof of life pensioners",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ProofOfLifeReportViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalEmployeesProofOfLifeReportEmployees.ToString()
            });

            // Resolved just before the two statistics reports, which share
            // ProofOfLifeStatisticsReportViewModel and this identifier.
            string proofOfLifeStatsId = AppIdentifiers.idFunctionstimetrackPortalEmployeesProofOfLifeReportStatistics.ToString();
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.proof-of-life-statistics",
                DisplayName = "Proof of life statistics",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ProofOfLifeStatisticsReportViewModel)
                },
                CustomizePermissionFunctionId = proofOfLifeStatsId
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.proof-of-life-statistics-by-day",
                DisplayName = "Proof of life statistics by day",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(ReportViewModel.ProofOfLifeStatisticsReportViewModel)
                },
                CustomizePermissionFunctionId = proofOfLifeStatsId
            });
        }

        /// <summary>
        /// Registers one expenses definition. Its data source list holds ExpenseWithApprovalsDto
        /// followed by EmployeeReportDto, both from Dtos.Aggregates.
        /// </summary>
        private static void RegisterExpensesReports()
        {
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.expenses-by-employees",
                DisplayName = "Expenses by employees",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.Dtos.Aggregates.ExpenseWithApprovalsDto),
                    typeof(track.application.Dtos.Aggregates.EmployeeReportDto)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalExpensesReportEmployee.ToString()
            });
        }

        /// <summary>
        /// Registers four canteen definitions from ViewModels.Canteen. Each pair shares a row type:
        /// reservations and their check-ins use one, and dish reservations and their check-ins use
        /// the other. Every definition has its own identifier.
        /// </summary>
        private static void RegisterCanteenReports()
        {
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.canteen-menu-reservation",
                DisplayName = "Canteen menu reservations",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.Canteen.CanteenEmployeeReservationListRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalCanteenReportsMenuReservation.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.canteen-menu-reservation-check-in",
                DisplayName = "Canteen menu reservation check-ins",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.Canteen.CanteenEmployeeReservationListRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalCanteenReportsMenuReservationCheckIn.ToString()
            });

            // The key says plates and the label says dish. Keys and identifiers use the plates
            // wording throughout this pair.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.canteen-menu-reservation-plates",
                DisplayName = "Canteen dish reservations",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.Canteen.CanteenDishAggregateReportRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalCanteenReportsMenuReservationPlates.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.canteen-menu-reservation-plates-check-in",
                DisplayName = "Canteen dish reservation check-ins",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.Canteen.CanteenDishAggregateReportRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalCanteenReportsMenuReservationPlatesCheckIn.ToString()
            });
        }

        /// <summary>
        /// Registers one audit definition, backed by PortalReportingSystemAuditRowViewModel.
        /// </summary>
        private static void RegisterAuditReports()
        {
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.audit",
                DisplayName = "System audit",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingSystemAuditRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsAudit.ToString()
            });
        }

        /// <summary>
        /// Registers two zone definitions. Both declare DataTable, and each reads its own
        /// identifier inline.
        /// </summary>
        private static void RegisterZonesReports()
        {
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.accumulated-by-zone",
                DisplayName = "Accumulated by zone",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportAccumulatedPerZone.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.movements-by-zone",
                DisplayName = "Movements by zone",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsMovementsByZone.ToString()
            });
        }

        /// <summary>
        /// Registers five hour-package definitions, all declaring DataTable. The local below gates
        /// the last four; the first reads a different identifier inline.
        /// </summary>
        private static void RegisterHourPackageReports()
        {
            string hourPackagePermission = AppIdentifiers.idFunctionstimetrackPortalPackageHoursReport.ToString();

            // The accumulated report is the one hour-package key not gated by
            // hourPackagePermission. It uses the employee accumulated package hours identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.hour-package-accumulated",
                DisplayName = "Hour package accumulated",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportEmployeeAccumulatedPackageHours.ToString()
            });

            // The by-period report, the two daily summaries and the totals report that follow all
            // share hourPackagePermission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.hour-package-accumulated-by-period",
                DisplayName = "Hour package accumulated by period",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = hourPackagePermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.hour-package-daily-summary",
                DisplayName = "Hour package daily summary",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = hourPackagePermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.hour-package-daily-summary-with-movements",
                DisplayName = "Hour package daily summary with movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = hourPackagePermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.hour-package-totals-by-period",
                DisplayName = "Hour package totals by period",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = hourPackagePermission
            });
        }

        /// <summary>
        /// Registers eight core time reports. balancePermission is read only by balance. The
        /// timesheet, monthly timesheet and characterized-overtime reports declare DataTable and
        /// read their identifiers inline. The four actual-work keys share dayResumePermission.
        /// </summary>
        private static void RegisterCoreReports()
        {
            string balancePermission = AppIdentifiers.idFunctionstimetrackPortalReportsBalance.ToString();

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.balance",
                DisplayName = "Balance",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingBalanceRowViewModel)
                },
                CustomizePermissionFunctionId = balancePermission
            });

            // The timesheet and monthly timesheet each declare DataTable and are gated by separate
            // identifiers.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.timesheet",
                DisplayName = "Timesheet",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportTimeSheet.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.monthly-timesheet",
                DisplayName = "Monthly timesheet",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportMonthlyTimeSheet.ToString()
            });

            // Characterized overtime takes its identifier from CharacterizeExtraHours. It declares
            // DataTable like the two timesheets.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.characterized-overtime",
                DisplayName = "Characterized overtime",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsCharacterizeExtraHours.ToString()
            });

            // Resolved partway through the method and shared by the four actual-work keys. It is
            // the same identifier that RegisterDayResumeReports resolves into its own local.
            string dayResumePermission = AppIdentifiers.idFunctionstimetrackPortalReportsDayResume.ToString();

            // Actual work and the next two variants use PortalReportingDayResumeRowViewModel, the
            // same row type as the day-resume reports.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.actual-work",
                DisplayName = "Actual work",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.actual-work-with-param-extra-hours",
                DisplayName = "Actual work with param extra hours",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.actual-work-with-resume",
                DisplayName = "Actual work with resume",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });

            // The resume-only variant keeps dayResumePermission but declares DataTable instead of
            // the day-resume row type.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.actual-work-only-resume",
                DisplayName = "Actual work resume only",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(System.Data.DataTable)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });
        }

        /// <summary>
        /// Registers eight day-resume definitions, all backed by
        /// PortalReportingDayResumeRowViewModel. Four of them share dayResumePermission: movements,
        /// the ES variant, with zones and without schedule. The other four read their own
        /// identifiers inline.
        /// </summary>
        private static void RegisterDayResumeReports()
        {
            // This local is separate from the one of the same name in RegisterCoreReports but
            // holds the same identifier's string form.
            string dayResumePermission = AppIdentifiers.idFunctionstimetrackPortalReportsDayResume.ToString();

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-movs",
                DisplayName = "Day resume movements",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });

            // The variant without extra hours is gated by the SimpleDayResume identifier instead
            // of the shared day-resume permission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-movs-without-extra-hours",
                DisplayName = "Day resume without extra hours",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsSimpleDayResume.ToString()
            });

            // The weekly variant has its own DayResumeWeek identifier, and the night-hours variant
            // below uses the night-work identifier.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-movs-week",
                DisplayName = "Day resume weekly",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsDayResumeWeek.ToString()
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-night-hours",
                DisplayName = "Day resume night hours",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportEmployeesNightWork.ToString()
            });

            // The ES, zones and without-schedule variants differ from day-resume movements only by
            // key and label. They share its row type and permission.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-movs-es",
                DisplayName = "Day resume movements (ES)",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-movs-with-zones",
                DisplayName = "Day resume with zones",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });

            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-without-schedule",
                DisplayName = "Day resume without schedule",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = dayResumePermission
            });

            // Accumulated per week is gated by the same AccumulatedPerWeek identifier as
            // employees-by-device in RegisterDevicesReports.
            PortalReportCatalog.Register(new PortalReportDefinition
            {
                Key = "portal.day-resume-accumulated-per-week",
                DisplayName = "Day resume accumulated per week",
                DataSourceTypes = new System.Collections.Generic.List<Type>
                {
                    typeof(track.application.ViewModels.PortalReportingDayResumeRowViewModel)
                },
                CustomizePermissionFunctionId = AppIdentifiers.idFunctionstimetrackPortalReportsAccumulatedPerWeek.ToString()
            });
        }
    }
}
