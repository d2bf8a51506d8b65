/*
 * Shapes a combined recruitment, onboarding and offboarding dashboard. The top model holds one
 * section per area, and each section pairs a KPI set with chart slices and case or vacancy rows.
 * KPI counts are plain ints, while averages, rates and every trend delta are nullable, so a
 * missing value stays distinct from zero. Bar slices are shared label and count pairs, and case
 * rows carry a display status enum from the aggregates namespace.
 */
using System;
using System.Collections.Generic;
using track.application.Dtos.Aggregates;

namespace track.application.ViewModels;

public class RecruitmentOnboardingDashboardViewModel
{
    /// <summary>
    /// The three sections start as null! rather than new instances, so the code that builds this
    /// model must assign all three before a view reads them; the nullable warning is suppressed,
    /// not met.
    /// </summary>
    public RecruitmentDashboardSectionViewModel Recruitment { get; set; } = null!;
    public OnboardingDashboardSectionViewModel Onboarding { get; set; } = null!;
    public OffboardingDashboardSectionViewModel Offboarding { get; set; } = null!;
}

public class RecruitmentDashboardSectionViewModel
{
    /// <summary>
    /// Each section creates its KPI object and lists up front, so an unfilled section holds zero
    /// counts and empty lists rather than nulls.
    /// </summary>
    public RecruitmentDashboardKpiViewModel Kpis { get; set; } = new();
    public List<DashboardFunnelStageViewModel> FunnelStages { get; set; } = new();
    public List<DashboardBarSliceViewModel> DepartmentBars { get; set; } = new();
    public List<RecruitmentDashboardVacancyRowViewModel> VacancyRows { get; set; } = new();
}

public class OnboardingDashboardSectionViewModel
{
    public OnboardingDashboardKpiViewModel Kpis { get; set; } = new();
    public List<DashboardStatusSliceViewModel> StatusSlices { get; set; } = new();
    public List<DashboardTaskStackedRowViewModel> TaskStackedRows { get; set; } = new();
    public List<OnboardingDashboardCaseRowViewModel> CaseRows { get; set; } = new();
}

public class OffboardingDashboardSectionViewModel
{
    public OffboardingDashboardKpiViewModel Kpis { get; set; } = new();
    public List<DashboardBarSliceViewModel> DepartmentBars { get; set; } = new();
    public List<DashboardBarSliceViewModel> FunctionBars { get; set; } = new();
    public List<OffboardingDashboardCaseRowViewModel> CaseRows { get; set; } = new();
}

public class RecruitmentDashboardKpiViewModel
{
    public int OpenVacanciesCount { get; set; }
    public int ApplicationsReceivedCount { get; set; }
    public int InProcessCount { get; set; }
    public int HiringsCount { get; set; }
    public decimal? AverageHiringDays { get; set; }
    public decimal? ConversionRatePercent { get; set; }
    /// <summary>
    /// Each count has a matching nullable delta: int deltas go with int counts and decimal deltas
    /// with decimal measures.
    /// </summary>
    public int? OpenVacanciesTrendDelta { get; set; }
    public int? ApplicationsReceivedTrendDelta { get; set; }
    public int? InProcessTrendDelta { get; set; }
    public int? HiringsTrendDelta { get; set; }
    public decimal? AverageHiringDaysTrendDelta { get; set; }
    public decimal? ConversionRateTrendDelta { get; set; }
}

public class OnboardingDashboardKpiViewModel
{
    public int NewEmployeesCount { get; set; }
    public int CompletedInPeriodCount { get; set; }
    public int PendingTasksCount { get; set; }
    public int DelayedTasksCount { get; set; }
    /// <summary>
    /// Nullable, so an empty period can leave it unset instead of forcing zero.
    /// </summary>
    public decimal? AverageOnboardingDays { get; set; }
    public decimal? CompletionRatePercent { get; set; }
    public int? NewEmployeesTrendDelta { get; set; }
    public int? CompletedInPeriodTrendDelta { get; set; }
    public int? PendingTasksTrendDelta { get; set; }
    public int? DelayedTasksTrendDelta { get; set; }
    public decimal? AverageOnboardingDaysTrendDelta { get; set; }
    public decimal? CompletionRateTrendDelta { get; set; }
}

public class OffboardingDashboardKpiViewModel
{
    public int ExitsInPeriodCount { get; set; }
    public int InProgressCount { get; set; }
    public int CompletedCount { get; set; }
    public int PendingTasksCount { get; set; }
    public int DelayedTasksCount { get; set; }
    /// <summary>
    /// Unlike the onboarding KPIs, there is no completion rate here.
    /// </summary>
    public decimal? AverageOffboardingDays { get; set; }
    public int? ExitsInPeriodTrendDelta { get; set; }
    public int? InProgressTrendDelta { get; set; }
    public int? CompletedTrendDelta { get; set; }
    public int? PendingTasksTrendDelta { get; set; }
    public int? DelayedTasksTrendDelta { get; set; }
    public decimal? AverageOffboardingDaysTrendDelta { get; set; }
}

/// <summary>
/// Label and count pair used for department bars in recruitment and offboarding, and for function
/// bars in offboarding.
/// </summary>
public class DashboardBarSliceViewModel
{
    public string Label { get; set; } = string.Empty;
    public int Count { get; set; }
}

/// <summary>
/// One bar per task title; the three status counts form its segments.
/// </summary>
public class DashboardTaskStackedRowViewModel
{
    public string TaskTitle { get; set; } = string.Empty;
    public int NotStartedCount { get; set; }
    public int InProgressCount { get; set; }
    public int CompletedCount { get; set; }
}

public class OnboardingDashboardCaseRowViewModel
{
    public Guid IdOnboardingCase { get; set; }
    /// <summary>
    /// Nullable, so a case row may have no linked employee.
    /// </summary>
    public Guid? IdEmployee { get; set; }
    public string PersonName { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public DateTime? StartDate { get; set; }
    /// <summary>
    /// Always set, unlike the nullable KPI rates.
    /// </summary>
    public decimal ProgressPercent { get; set; }
    public int DelayDays { get; set; }
    public OnboardingCaseDisplayStatus DisplayStatus { get; set; }
}

public class OffboardingDashboardCaseRowViewModel
{
    /// <summary>
    /// The offboarding row uses the same IdOnboardingCase field and type as the onboarding row.
    /// </summary>
    public Guid IdOnboardingCase { get; set; }
    public Guid? IdEmployee { get; set; }
    public string PersonName { get; set; } = string.Empty;
    public string DepartmentName { get; set; } = string.Empty;
    public DateTime? ExitDate { get; set; }
    public int PendingTasksCount { get; set; }
    public int CompletedTasksCount { get; set; }
    public OnboardingCaseDisplayStatus DisplayStatus { get; set; }
}
