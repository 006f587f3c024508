/*
 * Wraps the request coordinator for UI callers. BeginRequest binds a chart key, clears the applied
 * watermarks when the key changes, and returns a stamp holding a fresh request generation and the
 * current view revision. The caller later passes that stamp with the arrived payload into Decide,
 * which builds an arrival and hands it to the coordinator. An ApplyCurrent verdict is recorded
 * through MarkApplied, and a WriteCacheOnly verdict can be stored as a session through
 * TryWriteCacheOnly. The two Capture helpers fill either the daily-bar side or the minute-array
 * side of a series snapshot, passing null for the other side.
 */
using System.Collections.Immutable;

namespace Mivarel.Application.Market;

/// <summary>
/// Taken when a request starts and sent back with its response, so Decide can compare it against
/// the timing state as it stands on arrival.
/// </summary>
public readonly record struct IndexMarketChartRequestStamp(
    IndexMarketChartSessionKey Key,
    long RequestGeneration,
    long ViewRevision);

public static class IndexMarketChartApplyGate
{
    /// <summary>
    /// A null tradeDay becomes empty, and the WS trade-day check treats an empty day as unknown
    /// rather than as a mismatch.
    /// </summary>
    public static IndexMarketChartCoordinatorResult Decide(
        IndexMarketChartTimingState state,
        IndexMarketChartArrivalKind kind,
        in IndexMarketChartRequestStamp stamp,
        long writeSequence,
        string tradeDay,
        long dataTail,
        int seriesLength,
        bool emptyPayload)
    {
        ArgumentNullException.ThrowIfNull(state);
        var arrival = new IndexMarketChartArrival(
            kind,
            stamp.Key,
            stamp.RequestGeneration,
            stamp.ViewRevision,
            writeSequence,
            tradeDay ?? string.Empty,
            dataTail,
            seriesLength,
            emptyPayload);
        return IndexMarketChartRequestCoordinator.Decide(state, in arrival);
    }

    /// <summary>
    /// The watermarks are reset before the key is rebound because the comparison needs the old key.
    /// Keeping them across a key change would let the previous chart's stale-sequence and shorten
    /// checks reject the new chart's payloads: applied sequence 7 on key A, then switch to B, and
    /// B's payload with sequence 3 would be rejected as stale.
    /// </summary>
    public static IndexMarketChartRequestStamp BeginRequest(
        IndexMarketChartTimingState state,
        IndexMarketChartSessionKey key)
    {
        ArgumentNullException.ThrowIfNull(state);
        if (!IndexMarketChartSessionKeyFactory.KeysEqual(state.ChartKey, key))
        {
            state.AppliedWriteSequence = 0;
            state.AppliedTradeDay = string.Empty;
            state.AppliedDataTail = 0;
            state.AppliedSeriesLength = 0;
        }

        IndexMarketChartRequestCoordinator.BindChartKey(state, key);
        // After this bump, any REST response stamped with an earlier generation falls to
        // WriteCacheOnly in DecideRestFull.
        var generation = IndexMarketChartRequestCoordinator.BumpRequestGeneration(state);
        return new(key, generation, state.ViewRevision);
    }

    /// <summary>
    /// Only an ApplyCurrent result reaches the coordinator; every other decision returns without
    /// touching state, so callers can run this right after each Decide.
    /// </summary>
    public static void MarkApplied(
        IndexMarketChartTimingState state,
        in IndexMarketChartCoordinatorResult result,
        string tradeDay,
        long dataTail,
        int seriesLength)
    {
        if (result.Decision != IndexMarketChartApplyDecision.ApplyCurrent)
        {
            return;
        }

        IndexMarketChartRequestCoordinator.MarkApplied(
            state,
            result.AcceptedWriteSequence,
            tradeDay,
            dataTail,
            seriesLength);
    }

    /// <summary>
    /// Returns false without writing for any decision other than WriteCacheOnly; otherwise it
    /// stores a schema-1 session built from the stamp and view window and returns what
    /// store.TryWrite reports.
    /// </summary>
    public static bool TryWriteCacheOnly(
        IndexMarketChartSessionStore store,
        in IndexMarketChartRequestStamp stamp,
        in IndexMarketChartCoordinatorResult result,
        IndexMarketChartSeriesSnapshot series,
        ImmutableArray<IndexMarketChartIndicatorSnapshot> indicators,
        int viewStart,
        int viewCount)
    {
        ArgumentNullException.ThrowIfNull(store);
        if (result.Decision != IndexMarketChartApplyDecision.WriteCacheOnly)
        {
            return false;
        }

        var estimatedBytes = IndexMarketChartSessionCapture.EstimateBytes(series, indicators);
        // A cache-only result carries 0 when the arrival had no write sequence, and the session
        // then records 1, so the stored sequence is always positive.
        var session = new IndexMarketChartSession(
            stamp.Key,
            SchemaVersion: 1,
            series,
            indicators,
            viewStart,
            viewCount,
            stamp.RequestGeneration,
            stamp.ViewRevision,
            result.AcceptedWriteSequence > 0 ? result.AcceptedWriteSequence : 1,
            estimatedBytes);
        return store.TryWrite(session);
    }

    /// <summary>
    /// Daily snapshots carry only the bar list; every minute-array argument is null and
    /// serverNativeTf is false.
    /// </summary>
    public static IndexMarketChartSeriesSnapshot CaptureDailySeries(
        string fingerprint,
        string tradeDay,
        IReadOnlyList<IndexMarketChartOhlcBarDto> dailyBars)
        => IndexMarketChartSessionCapture.CaptureSeries(
            fingerprint,
            tradeDay,
            dailyBars,
            prices: null,
            avgPrices: null,
            minuteKeys: null,
            volumes: null,
            amounts: null,
            tradeDates: null,
            opens: null,
            highs: null,
            lows: null,
            prevClose: null,
            serverNativeTf: false);

    /// <summary>
    /// Minute snapshots leave dailyBars null; prices is the only array that is not declared
    /// nullable.
    /// </summary>
    public static IndexMarketChartSeriesSnapshot CaptureMinuteSeries(
        string fingerprint,
        string tradeDay,
        IReadOnlyList<double> prices,
        IReadOnlyList<double>? avgPrices,
        IReadOnlyList<int>? minuteKeys,
        IReadOnlyList<double>? volumes,
        IReadOnlyList<double>? amounts,
        IReadOnlyList<string>? tradeDates,
        IReadOnlyList<double>? opens,
        IReadOnlyList<double>? highs,
        IReadOnlyList<double>? lows,
        double? prevClose,
        bool serverNativeTf)
        => IndexMarketChartSessionCapture.CaptureSeries(
            fingerprint,
            tradeDay,
            dailyBars: null,
            prices,
            avgPrices,
            minuteKeys,
            volumes,
            amounts,
            tradeDates,
            opens,
            highs,
            lows,
            prevClose,
            serverNativeTf);
}

/// <summary>Per-key world state owned by UI layer (single-threaded).</summary>
public sealed class IndexMarketChartTimingState
{
    public IndexMarketChartSessionKey ChartKey { get; set; }

    public long RequestGeneration { get; set; }

    public long ViewRevision { get; set; }

    /// <summary>
    /// Advanced only by AllocateWriteSequence; Decide offers WriteSequence + 1 as the accepted
    /// sequence for arrivals that carry none.
    /// </summary>
    public long WriteSequence { get; set; }

    /// <summary>
    /// Arrivals with a positive sequence at or below this are rejected as stale; MarkApplied never
    /// lowers it, and BeginRequest resets it to 0 on a key change.
    /// </summary>
    public long AppliedWriteSequence { get; set; }

    public string AppliedTradeDay { get; set; } = string.Empty;

    /// <summary>
    /// Like AppliedSeriesLength, this only grows through MarkApplied; a WS tail below it is
    /// rejected as a rewind.
    /// </summary>
    public long AppliedDataTail { get; set; }

    public int AppliedSeriesLength { get; set; }
}
