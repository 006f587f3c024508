namespace Mivarel.Presentation;

/// <summary>
/// Immutable panel visibility for the trend area, built by FundDetailTrendViewTabPresenter.Build,
/// plus coming-soon banner state.
/// </summary>
public sealed record FundDetailTrendViewTabVisual(
    FundDetailTrendViewTab ActiveTab,
    bool ShowHistoryChart,
    bool ShowManagerAnalysisPanel,
    bool ShowCompanyAnalysisPanel,
    bool ShowFundRatingPanel,
    bool ShowComingSoon,
    string ComingSoonText);
