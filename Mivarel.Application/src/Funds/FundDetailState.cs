/*
 * Holds one fund's detail view as ready-to-show strings (identity, net values, period returns,
 * management, allocation, holdings, status and two page URLs), plus a list of manager profiles.
 */
namespace Mivarel.Application.Funds;

/// <summary>
/// The leading 27 parameters are required; the trailing ones default to "---", or to loading
/// messages for dividend and split, so a state can be built before those figures arrive and later
/// updated with a with-expression.
/// </summary>
public sealed record FundDetailState(
    string TitleText,
    string SubtitleText,
    string CodeText,
    string NameText,
    string InvestTypeText,
    string InvestStyleText,
    string LatestDateText,
    string NavText,
    string DayCompareText,
    string WeekCompareText,
    string MonthCompareText,
    string InvestTargetText,
    string InvestRangeText,
    string RiskLevelText,
    string CompanyText,
    string TrusteeText,
    string ManagerText,
    string ManagerDetailText,
    string StrategyText,
    string BenchmarkText,
    string AllocationText,
    string IndustryAllocationText,
    string HoldingText,
    string HintText,
    string StatusText,
    string IndexPageUrl,
    string NavPageUrl,

    string DayChangeText = "---",
    string DayRisePctText = "---",
    string PrevDateText = "---",
    string PrevNavText = "---",
    string PrevAccNavText = "---",

    string QuarterRiseText = "---",
    string HalfYearRiseText = "---",
    string YearRiseText = "---",
    string ThisYearRiseText = "---",
    string TwoYearRiseText = "---",
    string ThreeYearRiseText = "---",
    string FiveYearRiseText = "---",
    string SinceInceptionRiseText = "---",

    string LatestShareText = "---",
    string HolderCountText = "---",
    string CumulativeDividendText = "---",
    string PurchaseStatusText = "---",

    string DividendText = "正在加载分红数据",
    string SplitText = "正在加载拆分数据",

    string AccNavText = "---")
{
    /// <summary>
    /// Outside the positional list, this can only be set through an initializer; it defaults to an
    /// empty array, not null, so readers can enumerate it directly.
    /// </summary>
    public IReadOnlyList<FundManagerProfile> ManagerProfiles { get; init; } =
        Array.Empty<FundManagerProfile>();
}
