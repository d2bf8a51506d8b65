/*
 * Daily-summary section provider for the ExtraHours section, under the kind key "overtime-summary"
 * and a Portuguese display name.
 */
namespace track.application.Reporting.Advanced;

public sealed class AdvancedOvertimeSummaryDataProvider : AdvancedDailySummarySectionDataProviderBase
{
    public override string ReportKindKey => "overtime-summary";

    public override string DisplayName => "Resumo de horas extra";

    protected override AdvancedDailySummarySection Section => AdvancedDailySummarySection.ExtraHours;
}
