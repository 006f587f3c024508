/*
 * Decides, without I/O, whether a chart payload is shown, only cached or dropped by comparing it
 * with the mutable timing state. Shared checks run first in fixed order: empty payload, stale
 * write sequence, then chart key. The arrival kind then picks a rule: REST full loads need both
 * generation and view revision to match, WS increments need a matching view revision, the same
 * trade day and a non-rewinding tail, and older pages need a matching generation and must not
 * shorten the series. The Bump and Allocate helpers advance counters, and MarkApplied raises the
 * applied watermarks after a result is shown.
 */
namespace Mivarel.Application.Market;

public readonly record struct IndexMarketChartArrival(
    IndexMarketChartArrivalKind Kind,
    IndexMarketChartSessionKey ChartKey,
    long RequestGeneration,
    long ViewRevision,
    long WriteSequence,
    string TradeDay,
    long DataTail,
    int SeriesLength,
    bool EmptyPayload);

/// <summary>
/// AcceptedWriteSequence is 0 on every Reject; Reason is one of the fixed tags passed in this
/// class.
/// </summary>
public readonly record struct IndexMarketChartCoordinatorResult(
    IndexMarketChartApplyDecision Decision,
    long AcceptedWriteSequence,
    string? Reason);

/// <summary>
/// Pure timing gate: decides whether an arriving payload may advance the chart.
/// RequestGeneration bumps only on explicit refresh; WS never bumps it.
/// </summary>
public static class IndexMarketChartRequestCoordinator
{
    /// <summary>
    /// Each counter helper returns the new value, and BeginRequest puts the bumped generation into
    /// its stamp.
    /// </summary>
    public static long BumpRequestGeneration(IndexMarketChartTimingState state)
    {
        ArgumentNullException.ThrowIfNull(state);
        state.RequestGeneration += 1;
        return state.RequestGeneration;
    }

    /// <summary>
    /// Raising the view revision turns in-flight REST responses into cache-only results and makes
    /// WS pushes stamped with the old revision get rejected.
    /// </summary>
    public static long BumpViewRevision(IndexMarketChartTimingState state)
    {
        ArgumentNullException.ThrowIfNull(state);
        state.ViewRevision += 1;
        return state.ViewRevision;
    }

    public static long AllocateWriteSequence(IndexMarketChartTimingState state)
    {
        ArgumentNullException.ThrowIfNull(state);
        state.WriteSequence += 1;
        return state.WriteSequence;
    }

    public static void BindChartKey(
        IndexMarketChartTimingState state,
        IndexMarketChartSessionKey key)
    {
        ArgumentNullException.ThrowIfNull(state);
        state.ChartKey = key;
    }

    /// <summary>Explicit manual/external refresh — only entry that advances RequestGeneration for REST.</summary>
    public static long ExplicitRefresh(IndexMarketChartTimingState state)
        => BumpRequestGeneration(state);

    public static IndexMarketChartCoordinatorResult Decide(
        IndexMarketChartTimingState state,
        in IndexMarketChartArrival arrival)
    {
        ArgumentNullException.ThrowIfNull(state);

        // A SeriesLength of zero or below counts as empty even when EmptyPayload is false.
        if (arrival.EmptyPayload || arrival.SeriesLength <= 0)
        {
            return Reject("empty_payload");
        }

        // A sequence of 0 or below means none was assigned and skips this check; with 5 applied,
        // an arrival with 5 is rejected and one with 6 passes.
        if (arrival.WriteSequence > 0 && arrival.WriteSequence <= state.AppliedWriteSequence)
        {
            return Reject("stale_write_sequence");
        }

        // Keys are equal exactly when their ToString forms match ordinally.
        if (!KeysEqual(state.ChartKey, arrival.ChartKey))
        {
            return Reject("chart_key_mismatch");
        }

        return arrival.Kind switch
        {
            IndexMarketChartArrivalKind.RestFull => DecideRestFull(state, in arrival),
            IndexMarketChartArrivalKind.WsIncrement => DecideWsIncrement(state, in arrival),
            IndexMarketChartArrivalKind.OlderPage => DecideOlderPage(state, in arrival),
            _ => Reject("unknown_kind"),
        };
    }

    /// <summary>
    /// Sequence, data tail and series length only move forward (equal tail and length are
    /// accepted), while the trade day is always overwritten, with null becoming empty. With length
    /// 500 applied, a 240-point payload leaves 500.
    /// </summary>
    public static void MarkApplied(
        IndexMarketChartTimingState state,
        long writeSequence,
        string tradeDay,
        long dataTail,
        int seriesLength)
    {
        ArgumentNullException.ThrowIfNull(state);
        if (writeSequence > state.AppliedWriteSequence)
        {
            state.AppliedWriteSequence = writeSequence;
        }

        state.AppliedTradeDay = tradeDay ?? string.Empty;
        if (dataTail >= state.AppliedDataTail)
        {
            state.AppliedDataTail = dataTail;
        }

        if (seriesLength >= state.AppliedSeriesLength)
        {
            state.AppliedSeriesLength = seriesLength;
        }
    }

    /// <summary>
    /// A response that matches both counters is applied; a mismatch in either one downgrades it to
    /// cache-only with its positive sequence or 0, so an outdated response is kept without
    /// replacing the current view.
    /// </summary>
    private static IndexMarketChartCoordinatorResult DecideRestFull(
        IndexMarketChartTimingState state,
        in IndexMarketChartArrival arrival)
    {
        // REST 旧请求: 与新请求比对 (Generation, ViewRevision); 旧响应不弹回当前视图.
        if (arrival.RequestGeneration == state.RequestGeneration
            && arrival.ViewRevision == state.ViewRevision)
        {
            // An arrival without its own sequence takes state.WriteSequence + 1, but the counter
            // is not advanced here; only AllocateWriteSequence moves it.
            return Apply(arrival.WriteSequence > 0 ? arrival.WriteSequence : state.WriteSequence + 1, "rest_full");
        }

        if (arrival.RequestGeneration != state.RequestGeneration
            || arrival.ViewRevision != state.ViewRevision)
        {
            return new(
                IndexMarketChartApplyDecision.WriteCacheOnly,
                arrival.WriteSequence > 0 ? arrival.WriteSequence : 0,
                "rest_stale_timing");
        }

        return Reject("rest_rejected");
    }

    /// <summary>
    /// The request generation is not compared here, because pushes are not tied to a REST request;
    /// only the view revision must match.
    /// </summary>
    private static IndexMarketChartCoordinatorResult DecideWsIncrement(
        IndexMarketChartTimingState state,
        in IndexMarketChartArrival arrival)
    {
        if (arrival.ViewRevision != state.ViewRevision)
        {
            return Reject("ws_view_revision_mismatch");
        }

        // An empty trade day on either side skips this check, so the first push after a reset, or
        // a push without a day, passes.
        if (!string.IsNullOrEmpty(state.AppliedTradeDay)
            && !string.IsNullOrEmpty(arrival.TradeDay)
            && !string.Equals(state.AppliedTradeDay, arrival.TradeDay, StringComparison.Ordinal))
        {
            return Reject("ws_trade_day_mismatch");
        }

        // Equal tails pass, so a push that repeats the latest tail is still applied.
        if (arrival.DataTail < state.AppliedDataTail)
        {
            return Reject("ws_data_tail_rewind");
        }

        // WS 短分钟 payload 短于已展示日K: 首次 ref 必须挡在 SessionCache 前; 活跃日K不被截断替换
        if (state.AppliedSeriesLength > 0 && arrival.SeriesLength < state.AppliedSeriesLength)
        {
            // A shorter push is rejected only when the state key is Daily and the arrival key is
            // Minute, with modes compared case-insensitively; any other shorter push still
            // applies.
            if (string.Equals(state.ChartKey.ChartMode, "Daily", StringComparison.OrdinalIgnoreCase)
                && string.Equals(arrival.ChartKey.ChartMode, "Minute", StringComparison.OrdinalIgnoreCase))
            {
                return Reject("ws_must_not_replace_daily_with_short_minute");
            }
        }

        return Apply(arrival.WriteSequence > 0 ? arrival.WriteSequence : state.WriteSequence + 1, "ws_increment");
    }

    /// <summary>
    /// Generation must match, but the view revision may differ. In that case the page applies only
    /// if it is strictly longer: with 300 applied and a moved view, 300 is rejected and 360
    /// applies, while with an unchanged view 300 applies.
    /// </summary>
    private static IndexMarketChartCoordinatorResult DecideOlderPage(
        IndexMarketChartTimingState state,
        in IndexMarketChartArrival arrival)
    {
        // 视图外加载更早页: Generation 在 ExplicitRefresh 创建, 低频 ViewRevision 变化不应吞掉追溯结果.
        if (arrival.RequestGeneration != state.RequestGeneration)
        {
            return Reject("older_page_request_mismatch");
        }

        if (state.AppliedSeriesLength > 0 && arrival.SeriesLength < state.AppliedSeriesLength)
        {
            return Reject("older_page_must_not_shorten");
        }

        // ViewRevision 变化时允许: 用户手动拖动/钳制后, 旧请求发出的追溯页仍有价值.
        if (arrival.ViewRevision != state.ViewRevision)
        {
            // 只接受真正更长的追溯页
            if (arrival.SeriesLength > state.AppliedSeriesLength)
            {
                return Apply(
                    arrival.WriteSequence > 0 ? arrival.WriteSequence : state.WriteSequence + 1,
                    "older_page_view_moved");
            }

            return Reject("older_page_view_mismatch");
        }

        return Apply(
            arrival.WriteSequence > 0 ? arrival.WriteSequence : state.WriteSequence + 1,
            "older_page");
    }

    /// <summary>
    /// The sequence carried here is the one MarkApplied records once the caller shows the payload.
    /// </summary>
    private static IndexMarketChartCoordinatorResult Apply(long writeSequence, string reason)
        => new(IndexMarketChartApplyDecision.ApplyCurrent, writeSequence, reason);

    private static IndexMarketChartCoordinatorResult CacheOnly(long writeSequence, string reason)
        => new(IndexMarketChartApplyDecision.WriteCacheOnly, writeSequence, reason);

    private static IndexMarketChartCoordinatorResult Reject(string reason)
        => new(IndexMarketChartApplyDecision.Reject, 0, reason);

    /// <summary>
    /// Same ordinal string-form comparison as IndexMarketChartSessionKeyFactory.KeysEqual.
    /// </summary>
    private static bool KeysEqual(IndexMarketChartSessionKey a, IndexMarketChartSessionKey b)
        => string.Equals(a.ToString(), b.ToString(), StringComparison.Ordinal);
}
