/*
 * Sealed records carrying fund comparison data: a performance row, a site rating, a manager and an
 * industry weight; every numeric field is nullable, so a missing figure stays null instead of
 * zero.
 */
namespace Mivarel.Application.Funds
{
    public sealed record FundComparePerf(
        string Date, double? Nav, double? AccNav,
        double? DayPct, double? WeekPct, double? MonthPct,
        double? Y3mPct, double? HalfPct, double? Y1Pct, double? Y3Pct, double? YtdPct);

    public sealed record FundCompareSiteRating(
        double? Star, double? Cagr, double? MaxDrawdown, double? Sharpe,
        double? PeerPct, int? PeerCount, string ReportDate, string Category, string Source);

    public sealed record FundCompareManager(
        int? PersonCode, string Name, double? Star,
        string StarText, string StartDate, string ProfileHref);

    /// <summary>
    /// Records compare by value, so two industries with equal Name, Weight and Code count as equal,
    /// for example in a HashSet.
    /// </summary>
    public sealed record FundCompareIndustry(string Name, double? Weight, string Code);
}
