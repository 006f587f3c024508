/*
 * Immutable records that carry fund NAV history, as-of NAV batches, home snapshot sections and
 * market stream events; they hold data only, with value equality from record semantics.
 */
namespace Mivarel.Application.AppNode;

public sealed record FundBoardNavAsOfBatch(
    string Date,
    string Kind,
    string Universe,
    int Count,
    IReadOnlyList<FundBoardNavAsOfItem> Items);

/// <summary>
/// The three NAV values are nullable, so a point can lack any of them; the last three parameters
/// default to null and may be omitted.
/// </summary>
public sealed record FundNavHistoryPoint(
    int TradeDateYmd,
    double? UnitNav,
    double? AccNav,
    double? AdjNav,
    double? Mwfsy = null,
    double? Qrnhsyl = null,
    string? Source = null);

public sealed record FundNavHistoryBatch(
    string FundCode,
    string FromDate,
    string ToDate,
    string SetupDate,
    bool Eof,
    IReadOnlyList<FundNavHistoryPoint> Items,
    string Kind = "nav",
    string? CarryPeriod = null,
    string? CarryDayRule = null,
    int? CarryDay = null);

public sealed record HomeSnapshotData(
    string SnapshotVersion,
    int? StaleSeconds,
    IReadOnlyDictionary<string, string> Sections);

/// <summary>
/// Being abstract, this cannot be created directly; only derived events such as the quote batch
/// below can.
/// </summary>
public abstract record MarketStreamEvent;

public sealed record MarketStreamQuoteBatchEvent(MarketQuoteBatch Batch) : MarketStreamEvent;
