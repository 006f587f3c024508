/*
 * Three index caches: daily bars per code, minute bars per code and timeframe key, and a long
 * since-version cursor for daily data.
 */
using Mivarel.Application.AppNode;

namespace Mivarel.Application.Market;

public interface IIndexDailyCacheStore
{
    bool TryLoad(string code, out IReadOnlyList<MarketDailyBar> bars);
    void Save(string code, IReadOnlyList<MarketDailyBar> bars);
    /// <summary>
    /// Only the daily store has a bulk invalidate.
    /// </summary>
    void InvalidateAll();
}

public interface IIndexMinuteCacheStore
{
    /// <summary>
    /// Minute bars are keyed by both code and tfKey, so each timeframe is cached separately.
    /// </summary>
    bool TryLoad(string code, string tfKey, out IReadOnlyList<MarketMinuteBar> bars);
    void Save(string code, string tfKey, IReadOnlyList<MarketMinuteBar> bars);
}

public interface IIndexDailyCursorStore
{
    /// <summary>
    /// Returns a long directly rather than through a bool try pattern, so the absence of a cursor
    /// has to show in the value itself.
    /// </summary>
    long TryGetSinceVersion();
    void SaveSinceVersion(long nextVersion);
}
