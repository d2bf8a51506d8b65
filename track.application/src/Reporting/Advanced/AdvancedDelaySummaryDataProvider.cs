/*
 * Exposes the daily summary pipeline as the "delay-summary" report, limited to the Delays section.
 */
namespace track.application.Reporting.Advanced;

public sealed class AdvancedDelaySummaryDataProvider : AdvancedDailySummarySectionDataProviderBase
{
    public override string ReportKindKey => "delay-summary";
    public override string DisplayName => "Resumo de atrasos";
    protected override AdvancedDailySummarySection Section => AdvancedDailySummarySection.Delays;
}
