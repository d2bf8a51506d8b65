/*
 * Lists the view model types that advanced reports may use as data sources, and maps each report
 * key to its default root type. DataSourceRootTypes holds each root once, while
 * PilotDefaultRootTypes can point several keys at the same root. NestedTrustedTypes adds the types
 * found inside those roots, and GetAllTrustedTypes joins the two lists. A new report needs its
 * root type added here and its key added both here and in AdvancedReportDataSourceDisplayNames, or
 * its lookups will fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using track.application.ViewModels;
using track.application.ViewModels.Reporting.Advanced;
using track.application.ViewModels.Reporting.Advanced.EmployeeFile;

namespace track.application.Reporting.Advanced;

public static class AdvancedReportDataSourceTypeRegistry
{
    /// <summary>
    /// Every value of PilotDefaultRootTypes appears here exactly once, including
    /// AdvancedDailySummaryEmployeeReportViewModel, which six keys share.
    /// </summary>
    private static readonly Type[] DataSourceRootTypes =
    [
        typeof(AdvancedDailySummaryEmployeeReportViewModel),
        typeof(AdvancedAbsencesEmployeeReportViewModel),
        typeof(AdvancedVacationsEmployeeReportViewModel),
        typeof(AdvancedCharacterizedOvertimeEmployeeReportViewModel),
        typeof(AdvancedTotalsSummaryRowViewModel),
        typeof(AdvancedVacationSummaryRowViewModel),
        typeof(WorkCityRowViewModel),
        typeof(LeadersRowViewModel),
        typeof(VacationResumeRowViewModel),
        typeof(VacationNotAllowedRowViewModel),
        typeof(ScheduleProfileRowViewModel),
        typeof(ScheduleScaleServiceRowViewModel),
        typeof(AiScheduleParametersRowViewModel),
        typeof(AiScheduleAllowedRowViewModel),
        typeof(RfidCardsRowViewModel),
        typeof(LicensePlatesRowViewModel),
        typeof(TerminalsRowViewModel),
        typeof(HourPackageRowViewModel),
        typeof(HourPackageAdjustmentsRowViewModel),
        typeof(TypeExtraHoursRowViewModel),
        typeof(ContingentsRowViewModel),
        typeof(ContingentValuesRowViewModel),
        typeof(AutomaticInOutsRowViewModel),
        typeof(WorkRegimeRowViewModel),
        typeof(ZonesRowViewModel),
        typeof(TasksRowViewModel),
        typeof(TrainingRowViewModel),
        typeof(ContractsRowViewModel),
        typeof(CompetencesRowViewModel),
        typeof(BenefitsRowViewModel),
        typeof(ResponsibilitiesRowViewModel),
        typeof(OperationalSkillsRowViewModel),
        typeof(CareerRowViewModel),
        typeof(AptitudeExamsRowViewModel),
        typeof(DocumentsRowViewModel),
        typeof(SalaryRowViewModel),
        typeof(DocumentTypesRowViewModel),
    ];

    /// <summary>
    /// Types that appear inside the roots but are never roots themselves, so GetAllTypes leaves
    /// them out.
    /// </summary>
    private static readonly Type[] NestedTrustedTypes =
    [
        typeof(AdvancedDailySummaryEmployeeInfoViewModel),
        typeof(AdvancedDailySummaryTotalsViewModel),
        typeof(AdvancedAbsencesTotalsViewModel),
        typeof(AdvancedVacationsTotalsViewModel),
        typeof(AdvancedCharacterizedOvertimeTotalsViewModel),
        typeof(AdvancedCharacterizedOvertimeRowViewModel),
        typeof(AdvancedDailySummaryWorkResumeRowViewModel),
        typeof(AdvancedDailySummaryHoursViewModel),
        typeof(AdvancedDailySummaryMovementViewModel),
        typeof(AdvancedDailySummaryPackageHoursViewModel),
        typeof(AdvancedDailySummaryExtraHoursViewModel),
        typeof(AdvancedDailySummaryDisplayViewModel),
        typeof(AbsencesViewModel),
        typeof(VacationViewModel),
    ];

    /// <summary>
    /// Keyed the same way as AdvancedReportDataSourceDisplayNames and compared without regard to
    /// case. The six daily-summary variants all resolve to
    /// AdvancedDailySummaryEmployeeReportViewModel.
    /// </summary>
    private static readonly Dictionary<string, Type> PilotDefaultRootTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        ["advanced.daily-summary"] = typeof(AdvancedDailySummaryEmployeeReportViewModel),
        ["advanced.daily-summary-simple"] = typeof(AdvancedDailySummaryEmployeeReportViewModel),
        ["advanced.hour-package-daily-summary"] = typeof(AdvancedDailySummaryEmployeeReportViewModel),
        ["advanced.overtime-summary"] = typeof(AdvancedDailySummaryEmployeeReportViewModel),
        ["advanced.delay-summary"] = typeof(AdvancedDailySummaryEmployeeReportViewModel),
        ["advanced.faults-and-exceptions"] = typeof(AdvancedDailySummaryEmployeeReportViewModel),
        ["advanced.absences"] = typeof(AdvancedAbsencesEmployeeReportViewModel),
        ["advanced.vacations"] = typeof(AdvancedVacationsEmployeeReportViewModel),
        ["advanced.characterized-overtime"] = typeof(AdvancedCharacterizedOvertimeEmployeeReportViewModel),
        ["advanced.totals-summary"] = typeof(AdvancedTotalsSummaryRowViewModel),
        ["advanced.vacation-summary"] = typeof(AdvancedVacationSummaryRowViewModel),
        ["advanced.employee.work-city"] = typeof(WorkCityRowViewModel),
        ["advanced.employee.leaders"] = typeof(LeadersRowViewModel),
        ["advanced.employee.vacation-resume"] = typeof(VacationResumeRowViewModel),
        ["advanced.employee.vacation-not-allowed"] = typeof(VacationNotAllowedRowViewModel),
        ["advanced.employee.schedule-profile"] = typeof(ScheduleProfileRowViewModel),
        ["advanced.employee.schedule-scale-service"] = typeof(ScheduleScaleServiceRowViewModel),
        ["advanced.employee.ai-schedule-parameters"] = typeof(AiScheduleParametersRowViewModel),
        ["advanced.employee.ai-schedule-allowed"] = typeof(AiScheduleAllowedRowViewModel),
        ["advanced.employee.rfid-cards"] = typeof(RfidCardsRowViewModel),
        ["advanced.employee.license-plates"] = typeof(LicensePlatesRowViewModel),
        ["advanced.employee.terminals"] = typeof(TerminalsRowViewModel),
        ["advanced.employee.hour-package"] = typeof(HourPackageRowViewModel),
        ["advanced.employee.hour-package-adjustments"] = typeof(HourPackageAdjustmentsRowViewModel),
        ["advanced.employee.type-extra-hours"] = typeof(TypeExtraHoursRowViewModel),
        ["advanced.employee.contingents"] = typeof(ContingentsRowViewModel),
        ["advanced.employee.contingent-values"] = typeof(ContingentValuesRowViewModel),
        ["advanced.employee.automatic-in-outs"] = typeof(AutomaticInOutsRowViewModel),
        ["advanced.employee.work-regime"] = typeof(WorkRegimeRowViewModel),
        ["advanced.employee.zones"] = typeof(ZonesRowViewModel),
        ["advanced.employee.tasks"] = typeof(TasksRowViewModel),
        ["advanced.employee.training"] = typeof(TrainingRowViewModel),
        ["advanced.employee.contracts"] = typeof(ContractsRowViewModel),
        ["advanced.employee.competences"] = typeof(CompetencesRowViewModel),
        ["advanced.employee.benefits"] = typeof(BenefitsRowViewModel),
        ["advanced.employee.responsibilities"] = typeof(ResponsibilitiesRowViewModel),
        ["advanced.employee.operational-skills"] = typeof(OperationalSkillsRowViewModel),
        ["advanced.employee.career"] = typeof(CareerRowViewModel),
        ["advanced.employee.aptitude-exams"] = typeof(AptitudeExamsRowViewModel),
        ["advanced.employee.documents"] = typeof(DocumentsRowViewModel),
        ["advanced.employee.salary"] = typeof(SalaryRowViewModel),
        ["advanced.employee.document-types"] = typeof(DocumentTypesRowViewModel),
    };

    /// <summary>
    /// Returns the array itself, cast to a read-only list, so no copy is made.
    /// </summary>
    public static IReadOnlyList<Type> GetAllTypes() => DataSourceRootTypes;

    /// <summary>
    /// Builds a new list on each call, with the root types first and the nested types after them.
    /// </summary>
    public static IReadOnlyList<Type> GetAllTrustedTypes()
        => DataSourceRootTypes.Concat(NestedTrustedTypes).ToList();

    public static bool TryGetPilotDefaultRootType(string? reportKey, out Type? rootType)
    {
        // As in the display-name lookup, null becomes an empty string to avoid the null-key
        // exception. Any key not in the table returns false with rootType set to null.
        return PilotDefaultRootTypes.TryGetValue(reportKey ?? string.Empty, out rootType);
    }
}
