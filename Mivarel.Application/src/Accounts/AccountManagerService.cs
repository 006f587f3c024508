using System.Collections.Concurrent;
using System.Text.Json;

namespace Mivarel.Application.Accounts;

/// <summary>
/// Outcome of a what-if deal simulation: the resulting profit row plus the deal rows behind it.
/// ErrorMessage defaults to null, so a result built without it carries no error; callers read the
/// rows alongside it rather than instead of it, since nothing here ties the two together.
/// </summary>
public sealed record DealWhatIfResult(
    DealWhatIfProfitRow Profit,
    IReadOnlyList<DealWhatIfDealRow> Deals,
    string? ErrorMessage = null);

/// <summary>A favorite-fund record (a flat 6-field shape).</summary>
public sealed record FavoriteFundRecord(string FundCode, string FundName, DateTime AddedAt, string InvestType = "", string InvestStyle = "", string ProductUniverse = "F");

/// <summary>One daily point for one account trend series.</summary>
public sealed record AccountBenchmarkPoint(int StatDate, decimal IndexValue);

/// <summary>An account trend/benchmark comparison series.</summary>
public sealed record AccountBenchmarkSeries(string Name, IReadOnlyList<AccountBenchmarkPoint> Points, string Source);

/// <summary>
/// Client health preferences: risk tolerance, risk level and liquidity need, with their source, remark and update time.
/// </summary>
public sealed record AccountHealthPref(
    ClientRiskTolerance Risk, string RiskLevel, bool NeedInstantLiquidity, string Source, string Remark, string UpdatedAt)
{
    /// <summary>True when a risk tolerance is set (<c>Risk != 0</c>).</summary>
    public bool HasRisk => Risk != ClientRiskTolerance.Unspecified;
}
