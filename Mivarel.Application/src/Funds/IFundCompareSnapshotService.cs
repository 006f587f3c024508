/*
 * Immutable records that carry a multi-fund comparison: one snapshot holds the per-fund entries,
 * holding overlap, industry and market links and the verdict, and another holds NAV point lists in
 * a string-keyed dictionary plus a benchmark series.
 */
namespace Mivarel.Application.Funds;

/// <summary>多基对比：持仓、同行业/市场背景、规则总论。</summary>
public sealed record FundCompareVerdict(
    IReadOnlyList<FundCompareVerdictSection> Sections,
    IReadOnlyList<string> Points,
    string Disclaimer,
    bool LlmEnabled);

/// <summary>
/// GeneratedAt, Timezone and TradeDate are plain strings, so no date format is enforced by this
/// record.
/// </summary>
public sealed record FundCompareSnapshot(
    string GeneratedAt,
    string Timezone,
    string TradeDate,
    int MaxCodes,
    IReadOnlyList<string> Codes,
    IReadOnlyList<FundCompareFundEntry> Funds,
    FundCompareHoldOverlap HoldOverlap,
    IReadOnlyList<FundCompareIndustryMarketLink> IndustryMarketLinks,
    bool SectorsOk,
    FundCompareVerdict Verdict);

/// <summary>
/// The benchmark uses the same point type as the fund series, with its own code and name.
/// </summary>
public sealed record FundCompareBenchmarkSeries(
    string Code,
    string Name,
    IReadOnlyList<FundCompareNavPoint> Points);

/// <summary>多基对比叠加图：归一化 NAV + 可选相对基准。</summary>
public sealed record FundCompareSeriesSnapshot(
    string Range,
    IReadOnlyList<string> Codes,
    IReadOnlyDictionary<string, IReadOnlyList<FundCompareNavPoint>> Series,
    FundCompareBenchmarkSeries Benchmark);

/// <summary>
/// All three fields are nullable, so an item may lack a code, a name or a percentage.
/// </summary>
public sealed record FundCompareMarketStripItem(string? Code, string? Name, double? Pct);
