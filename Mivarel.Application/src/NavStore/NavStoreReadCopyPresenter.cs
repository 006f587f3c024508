/*
 * Supplies the NavStore read side's UI text and a set of read-path counters. Each copy property
 * passes a message key and a Chinese default text to UiMessages.Get. NavStoreHotPathProbe keeps
 * four 64-bit counters that are touched only through Interlocked, so separate threads can record
 * and read them. Its static Ambient property holds one shared probe and stays null until a host
 * assigns it. SQLite opens are split into whitelisted and hot counts by file name alone.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Application.NavStore;

public static class NavStoreReadCopyPresenter
{
    /// <summary>
    /// These are expression-bodied getters, so the lookup runs again on every access and nothing is
    /// cached here.
    /// </summary>
    public static string SqliteHotPathDisabled => UiMessages.Get(
        "NavStoreReadSqliteHotPathDisabled",
        "当前未启用 SQLite 热路径，请安装二进制净值包。");

    public static string PrivateNoMoneyBoard => UiMessages.Get(
        "NavStoreReadPrivateNoMoneyBoard",
        "私募无货币净值页。");

    public static string CollectiveLatestBoardMissing => UiMessages.Get(
        "NavStoreReadCollectiveLatestBoardMissing",
        "集合理财最新净值盘未安装（缺少 board.collective.latest.bin）。"
    );

    public static string PrivateLatestBoardMissing => UiMessages.Get(
        "NavStoreReadPrivateLatestBoardMissing",
        "私募最新净值盘未安装（缺少 board.private.latest.bin）。"
    );

    public static string CollectiveMoneyBoardMissing => UiMessages.Get(
        "NavStoreReadCollectiveMoneyBoardMissing",
        "集合理财货币净值盘未安装（缺少 board.collective.money.bin）。"
    );

    public static string FavoriteEmptyHeader => UiMessages.Get(
        "NavStoreReadFavoriteEmptyHeader",
        "自选基金（暂无记录）");

    public static string FavoriteEmptyHint => UiMessages.Get(
        "NavStoreReadFavoriteEmptyHint",
        "当前还没有默认自选基金，可先从基金详情页加入默认自选。");

    public static string FavoriteNoMatchHint => UiMessages.Get(
        "NavStoreReadFavoriteNoMatchHint",
        "当前自选基金暂未命中最新净值快照。");

    public static string MoneyFavoriteEmptyHeader => UiMessages.Get(
        "NavStoreReadMoneyFavoriteEmptyHeader",
        "自选货币（暂无记录）");

    public static string MoneyFavoriteEmptyHint => UiMessages.Get(
        "NavStoreReadMoneyFavoriteEmptyHint",
        "当前还没有命中“货币基金”条件的默认自选记录。");

    public static string MoneyFavoriteNoMatchHint => UiMessages.Get(
        "NavStoreReadMoneyFavoriteNoMatchHint",
        "当前自选货币暂未命中最新净值快照。");
}

/// <summary>
/// Read-side contracts for NavStore.
/// </summary>
public sealed record NavStoreAvailability(NavStoreAvailabilityKind Kind, string Message);

/// <summary>
/// Read-side hot-path counters. Disabled by default; hosts set
/// <see cref="Ambient"/> only while collecting measurements.
/// </summary>
public sealed class NavStoreHotPathProbe
{
    /// <summary>
    /// Static and process-wide, with no locking of its own; it starts null, so null means no probe
    /// is collecting.
    /// </summary>
    public static NavStoreHotPathProbe? Ambient { get; set; }

    /// <summary>
    /// Each counter is read and written only through Interlocked, so 64-bit values are not torn on
    /// 32-bit runtimes.
    /// </summary>
    private long _sqliteRepositoryFactoryHits;
    private long _whitelistedSqliteOpenCount;
    private long _hotSqliteOpenCount;
    /// <summary>
    /// Holds only the most recent board-list duration in ticks, not a running total.
    /// </summary>
    private long _lastBoardListElapsedTicks;

    public long SqliteRepositoryFactoryHits => Interlocked.Read(ref _sqliteRepositoryFactoryHits);
    public long HotSqliteOpenCount => Interlocked.Read(ref _hotSqliteOpenCount);
    public long WhitelistedSqliteOpenCount => Interlocked.Read(ref _whitelistedSqliteOpenCount);
    /// <summary>
    /// Converts ticks to milliseconds: for example, 25,000 ticks / 10,000 = 2.5 ms.
    /// </summary>
    public double LastBoardListElapsedMilliseconds => Interlocked.Read(ref _lastBoardListElapsedTicks) / (double)TimeSpan.TicksPerMillisecond;

    /// <summary>
    /// Each field is zeroed in a separate step, so a concurrent reader may see some counters
    /// cleared and others not yet cleared.
    /// </summary>
    public void Reset()
    {
        Interlocked.Exchange(ref _sqliteRepositoryFactoryHits, 0);
        Interlocked.Exchange(ref _whitelistedSqliteOpenCount, 0);
        Interlocked.Exchange(ref _hotSqliteOpenCount, 0);
        Interlocked.Exchange(ref _lastBoardListElapsedTicks, 0);
    }

    public void RecordSqliteRepositoryFactory() =>
        Interlocked.Increment(ref _sqliteRepositoryFactoryHits);

    /// <summary>
    /// Uses Exchange rather than Add, so each call replaces the previous duration.
    /// </summary>
    public void RecordBoardListElapsed(TimeSpan elapsed) =>
        Interlocked.Exchange(ref _lastBoardListElapsedTicks, elapsed.Ticks);

    /// <summary>
    /// Counts every open in exactly one of the two counters.
    /// </summary>
    public void RecordSqliteOpen(string dbPath)
    {
        if (IsWhitelisted(dbPath))
            Interlocked.Increment(ref _whitelistedSqliteOpenCount);
        else
            Interlocked.Increment(ref _hotSqliteOpenCount);
    }

    public static bool IsWhitelisted(string dbPath)
    {
        // Null, empty or whitespace paths are treated as hot opens.
        if (string.IsNullOrWhiteSpace(dbPath)) return false;
        // Strips outer whitespace and then outer double quotes before taking the file name; for
        // example, "\"C:\\data\\Meta.DB\"" gives Meta.DB.
        var fileName = Path.GetFileName(dbPath.Trim().Trim('"'));
        // Only the file name is compared, case-insensitively, so control.db or meta.db in any
        // directory is whitelisted.
        return fileName.Equals("control.db", StringComparison.OrdinalIgnoreCase) ||
               fileName.Equals("meta.db", StringComparison.OrdinalIgnoreCase);
    }
}
