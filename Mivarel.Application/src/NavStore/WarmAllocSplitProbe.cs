/*
 * Gathers allocation byte totals and row counters for named segments of a warm-prime run into one
 * probe that is reached through a static slot. Begin creates a fresh probe and publishes it,
 * Current reads it, and End clears it, so Current returns null outside a Begin/End span.
 * AllocDelta turns a start value from GC.GetAllocatedBytesForCurrentThread into bytes allocated
 * since then. Every counter is changed and read with Interlocked, so concurrent segments can add
 * to the same probe.
 */
namespace Mivarel.Application.NavStore;

/// <summary>
/// Performance diagnostic for the warm-prime path. Captures per-segment
/// allocation totals and row counters so they can be reported as named chunks.
/// </summary>
public sealed class WarmAllocSplitProbe
{
    // One shared instance, published with volatile reads and writes.
    private static WarmAllocSplitProbe? _current;
    public static WarmAllocSplitProbe? Current => Volatile.Read(ref _current);
    /// <summary>
    /// Replaces any probe already in the slot, so counts from an earlier run never carry over; a
    /// caller still holding the older probe can keep adding to it, but it is no longer Current.
    /// </summary>
    public static WarmAllocSplitProbe Begin()
    {
        var probe = new WarmAllocSplitProbe();
        Volatile.Write(ref _current, probe);
        return probe;
    }
    /// <summary>
    /// Only empties the slot; the probe returned by Begin keeps its totals and can still be read
    /// afterwards.
    /// </summary>
    public static void End() => Volatile.Write(ref _current, null);
    /// <summary>
    /// The allocation counter is per thread, so the start and end values must come from the same
    /// thread. If work resumes on another thread the difference can be negative, and it is clamped
    /// to 0. For example, start 1000 and now 1400 gives 400, while start 1000 and now 900 gives 0.
    /// </summary>
    public static long AllocDelta(long startBytes)
    {
        var delta = GC.GetAllocatedBytesForCurrentThread() - startBytes;
        return delta > 0 ? delta : 0;
    }

    /// <summary>
    /// Byte totals per segment, starting at 0 and changed only through the matching Add method.
    /// </summary>
    private long _resolveBytes;
    private long _latestBinBytes;
    private long _moneyBinBytes;
    private long _enrichBytes;
    private long _readonlyWrapBytes;
    private long _prologueBytes;
    private long _whenAllBytes;
    private long _pairCtorBytes;
    private long _latestLoopBytes;
    private long _latestWrapperBytes;
    /// <summary>
    /// Row and lookup-hit counters for the latest loop, filled only through AddLatestLoopCounters.
    /// </summary>
    private long _latestRowCount;
    private long _latestNamesHit;
    private long _latestNamesMiss;
    private long _latestMetaHit;
    private long _latestMetaMiss;
    private long _latestWithFundName;
    private long _latestWithMeta;
    private long _storeCallBytes;
    private long _buildLatestBytes;
    private long _latCloseBytes;

    /// <summary>
    /// Interlocked.Read keeps 64-bit reads whole even on 32-bit platforms, where a plain long read
    /// could tear.
    /// </summary>
    public long ResolveBytes => Interlocked.Read(ref _resolveBytes);
    public long LatestBinBytes => Interlocked.Read(ref _latestBinBytes);
    public long MoneyBinBytes => Interlocked.Read(ref _moneyBinBytes);
    public long EnrichBytes => Interlocked.Read(ref _enrichBytes);
    public long ReadonlyWrapBytes => Interlocked.Read(ref _readonlyWrapBytes);
    public long PrologueBytes => Interlocked.Read(ref _prologueBytes);
    public long WhenAllBytes => Interlocked.Read(ref _whenAllBytes);
    public long PairCtorBytes => Interlocked.Read(ref _pairCtorBytes);
    public long LatestLoopBytes => Interlocked.Read(ref _latestLoopBytes);
    public long LatestWrapperBytes => Interlocked.Read(ref _latestWrapperBytes);
    public long LatestRowCount => Interlocked.Read(ref _latestRowCount);
    public long LatestNamesHit => Interlocked.Read(ref _latestNamesHit);
    public long LatestNamesMiss => Interlocked.Read(ref _latestNamesMiss);
    public long LatestMetaHit => Interlocked.Read(ref _latestMetaHit);
    public long LatestMetaMiss => Interlocked.Read(ref _latestMetaMiss);
    public long LatestWithFundNameCount => Interlocked.Read(ref _latestWithFundName);
    public long LatestWithMetaCount => Interlocked.Read(ref _latestWithMeta);
    public long StoreCallBytes => Interlocked.Read(ref _storeCallBytes);
    public long BuildLatestBytes => Interlocked.Read(ref _buildLatestBytes);
    public long LatCloseBytes => Interlocked.Read(ref _latCloseBytes);

    public void AddResolve(long bytes) => Interlocked.Add(ref _resolveBytes, bytes);
    public void AddLatestBin(long bytes) => Interlocked.Add(ref _latestBinBytes, bytes);
    public void AddMoneyBin(long bytes) => Interlocked.Add(ref _moneyBinBytes, bytes);
    public void AddEnrich(long bytes) => Interlocked.Add(ref _enrichBytes, bytes);
    public void AddReadonlyWrap(long bytes) => Interlocked.Add(ref _readonlyWrapBytes, bytes);
    public void AddPrologue(long bytes) => Interlocked.Add(ref _prologueBytes, bytes);
    public void AddWhenAll(long bytes) => Interlocked.Add(ref _whenAllBytes, bytes);
    public void AddPairCtor(long bytes) => Interlocked.Add(ref _pairCtorBytes, bytes);
    public void AddLatestWrapper(long bytes) => Interlocked.Add(ref _latestWrapperBytes, bytes);

    /// <summary>
    /// Each counter is added on its own, so a reader running at the same time may see some counters
    /// from this call updated and others not yet.
    /// </summary>
    public void AddLatestLoopCounters(long rowCount, long namesHit, long namesMiss, long metaHit, long metaMiss, long withFundNameCount, long withMetaCount, long loopBytes)
    {
        Interlocked.Add(ref _latestRowCount, rowCount);
        Interlocked.Add(ref _latestNamesHit, namesHit);
        Interlocked.Add(ref _latestNamesMiss, namesMiss);
        Interlocked.Add(ref _latestMetaHit, metaHit);
        Interlocked.Add(ref _latestMetaMiss, metaMiss);
        Interlocked.Add(ref _latestWithFundName, withFundNameCount);
        Interlocked.Add(ref _latestWithMeta, withMetaCount);
        Interlocked.Add(ref _latestLoopBytes, loopBytes);
    }

    public void AddStoreCall(long bytes) => Interlocked.Add(ref _storeCallBytes, bytes);
    public void AddBuildLatest(long bytes) => Interlocked.Add(ref _buildLatestBytes, bytes);
    public void AddLatClose(long bytes) => Interlocked.Add(ref _latCloseBytes, bytes);
}
