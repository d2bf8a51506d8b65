/*
 * Daily-summary section provider for the faults section, under the kind key
 * "faults-and-exceptions" and a Portuguese display name.
 */
namespace track.application.Reporting.Advanced;

public sealed class AdvancedFaultsAndExceptionsDataProvider : AdvancedDailySummarySectionDataProviderBase
{
    public override string ReportKindKey => "faults-and-exceptions";

    public override string DisplayName => "Faltas e exceções";

    protected override AdvancedDailySummarySection Section => AdvancedDailySummarySection.Faults;
}
