/*
 * Carries the prepared text and lists for a company analysis panel as an immutable record, with
 * properties that turn absent lists into empty arrays so callers can enumerate without null
 * checks.
 */
namespace Mivarel.Presentation;

/// <summary>
/// The hero and major event parameters are optional; if omitted, their lists stay null and their
/// texts stay empty.
/// </summary>
public sealed record FundDetailCompanyAnalysisVisual(
    string CompanyNameText,
    IReadOnlyList<FundDetailRadarBarVisual> DimensionBars,
    IReadOnlyList<FundDetailCompanyDimensionVisual> DimensionCards,
    string DimensionSummaryText,
    IReadOnlyList<FundDetailCompanyRelatedFundVisual> RelatedFunds,
    IReadOnlyList<FundDetailCompanyRelatedManagerVisual> RelatedManagers,
    string RelatedFundsTitle,
    string RelatedManagersTitle,
    IReadOnlyList<FundDetailHoldingsMetricTile>? HeroMetrics = null,
    string HeroStarText = "",
    string HeroSubtitleText = "",
    IReadOnlyList<FundDetailCompanyMajorEventVisual>? MajorEvents = null,
    string MajorEventsTitle = "大事件")
{
    public IReadOnlyList<FundDetailHoldingsMetricTile> ResolvedHeroMetrics => HeroMetrics ?? Array.Empty<FundDetailHoldingsMetricTile>();
    /// <summary>
    /// Nullable annotations are not enforced at runtime, so a null passed for DimensionCards still
    /// resolves to an empty array here.
    /// </summary>
    public IReadOnlyList<FundDetailCompanyDimensionVisual> ResolvedDimensionCards => DimensionCards ?? Array.Empty<FundDetailCompanyDimensionVisual>();
    public IReadOnlyList<FundDetailCompanyMajorEventVisual> ResolvedMajorEvents => MajorEvents ?? Array.Empty<FundDetailCompanyMajorEventVisual>();
}
