/*
 * Serves read requests for fund NAV boards, per-fund histories, corporate events and point-in-time
 * unit values, all taken from the currently active local data version. When local data is not
 * ready, it falls back to an online snapshot client. Nearly every public method first awaits
 * ResolveVersionSnapshotAsync, which caches one version context under a lock until
 * InvalidateVersionSnapshot clears it. The method then chooses between binary board/hist stores
 * and, only when allowed, per-shard SQLite repositories. Opened binary stores are cached beside
 * the context under the same lock, so one invalidation drops both together. Stored unit values are
 * integers scaled by one million, dates are yyyymmdd integers, and dates below 19000101 are
 * rejected as unset.
 */
using System.Diagnostics;
using System.Collections.Concurrent;
using System.IO;
using Mivarel.Domain.NavStore;

namespace Mivarel.Application.NavStore;

/// <summary>
/// 阅读端 NAV 只读服务：版本解析 + shard 路由 + 仓储查询 + 快照展示投影。
/// </summary>
public sealed class NavStoreReadService
{
    /// <summary>
    /// Supplies the active version context. Its result is held in _versionSnapshot, so it runs once
    /// per generation until an invalidation clears the cache.
    /// </summary>
    private readonly INavActiveVersionResolver _activeVersionResolver;
    /// <summary>
    /// Path-keyed repository factories used only on the SQLite fallback path. The constructor
    /// validates them only when that fallback is enabled, so they may be null otherwise.
    /// </summary>
    private readonly Func<string, IFundLatestSnapshotRepository> _latestRepositoryFactory;
    private readonly Func<string, IFundNavHistoryRepository> _historyRepositoryFactory;
    private readonly Func<string, IFundMoneyNavHistoryRepository> _moneyHistoryRepositoryFactory;
    /// <summary>
    /// Online snapshot client. When it is null, each online fallback returns an unavailable board,
    /// a null or an empty result instead of fetching.
    /// </summary>
    private readonly IFundReportSnapshot2Client? _snapshot2Client;
    private readonly INavShardRouter _shardRouter;
    private readonly NavBoardPresenter _navBoardPresenter;
    /// <summary>
    /// The board and history-board loaders consult this flag. The point-in-time resolvers further
    /// down use the binary stores whenever the files and factories are present, regardless of it.
    /// </summary>
    private readonly bool _preferBinaryHotPath;
    /// <summary>
    /// Gates every SQLite repository path. When false, board loaders go online with the
    /// SqliteHotPathDisabled message and history boards return an unavailable board.
    /// </summary>
    private readonly bool _allowSqliteHotPathFallback;
    /// <summary>
    /// A null factory disables the matching binary path. Each Get*Store method calls its factory
    /// with the null-forgiving operator, so callers must check the factory first.
    /// </summary>
    private readonly Func<string, INavHotBoardStore>? _hotBoardFactory;
    private readonly Func<string, INavHotHistoryStore>? _hotHistoryFactory;
    private readonly Func<string, INavEventStore>? _eventStoreFactory;
    /// <summary>
    /// Optional probe that is told each time a SQLite repository factory is about to be used.
    /// </summary>
    private readonly NavStoreHotPathProbe? _hotPathProbe;
    /// <summary>
    /// Invoked at the end of InvalidateVersionSnapshot, outside the lock, so external binary caches
    /// can drop their data as well.
    /// </summary>
    private readonly Action? _invalidateBinaryHotCaches;
    /// <summary>
    /// Disk cache of warm board pairs, keyed by the active version string.
    /// </summary>
    private readonly IBoardHotWarmPairCacheStore? _warmPairDiskCache;
    /// <summary>
    /// Guards the cached version context, its generation counter, the three cached store/path pairs
    /// and the built-board cache. Every read and write of those fields happens inside this lock.
    /// </summary>
    private readonly object _versionSnapshotSync = new();
    /// <summary>
    /// Lets only one ResolveAsync call run at a time, so concurrent first reads share a single
    /// resolution instead of each resolving.
    /// </summary>
    private readonly SemaphoreSlim _versionSnapshotResolveGate = new(1, 1);
    /// <summary>
    /// Incremented by every invalidation. A resolve that started under an older generation discards
    /// its result and tries again.
    /// </summary>
    private long _versionSnapshotGeneration;
    private NavStoreVersionContext? _versionSnapshot;
    /// <summary>
    /// Only one board store is held at a time. Asking GetHotBoardStore for a different path, such
    /// as a collective sibling file after the public one, replaces it with a newly created store.
    /// </summary>
    private string? _hotBoardStorePath;
    private INavHotBoardStore? _hotBoardStore;
    private string? _hotHistoryStorePath;
    private INavHotHistoryStore? _hotHistoryStore;
    private string? _eventStorePath;
    private INavEventStore? _eventStore;
    /// <summary>
    /// Case-insensitive path-keyed cache that is cleared on invalidation together with the cached
    /// stores.
    /// </summary>
    private readonly Dictionary<string, (string Stamp, NavBoardSnapshot Snapshot)> _builtLatestBoardCache
        = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// 二进制 NAV 包读取失败时回调（参数为出错文件的相对路径）。
    /// </summary>
    public Action<string>? OnBinaryReadFailure { get; set; }

    /// <summary>
    /// A null resolver, router or presenter throws at once. The three repository factories are
    /// checked only when SQLite fallback is enabled, so a binary-only setup may pass null for them.
    /// </summary>
    public NavStoreReadService(
        INavActiveVersionResolver activeVersionResolver,
        Func<string, IFundLatestSnapshotRepository> latestRepositoryFactory,
        Func<string, IFundNavHistoryRepository> historyRepositoryFactory,
        Func<string, IFundMoneyNavHistoryRepository> moneyHistoryRepositoryFactory,
        IFundReportSnapshot2Client? snapshot2Client,
        INavShardRouter shardRouter,
        NavBoardPresenter navBoardPresenter,
        bool preferBinaryHotPath = true,
        Func<string, INavHotBoardStore>? hotBoardFactory = null,
        Func<string, INavHotHistoryStore>? hotHistoryFactory = null,
        NavStoreHotPathProbe? hotPathProbe = null,
        bool allowSqliteHotPathFallback = false,
        Func<string, INavEventStore>? eventStoreFactory = null,
        Action? invalidateBinaryHotCaches = null,
        IBoardHotWarmPairCacheStore? warmPairDiskCache = null)
    {
        _activeVersionResolver = activeVersionResolver ?? throw new ArgumentNullException(nameof(activeVersionResolver));
        if (allowSqliteHotPathFallback)
        {
            if (latestRepositoryFactory is null || historyRepositoryFactory is null || moneyHistoryRepositoryFactory is null)
            {
                throw new ArgumentException("SQLite fallback requires all repository factories.");
            }
        }

        _latestRepositoryFactory = latestRepositoryFactory;
        _historyRepositoryFactory = historyRepositoryFactory;
        _moneyHistoryRepositoryFactory = moneyHistoryRepositoryFactory;
        _snapshot2Client = snapshot2Client;
        _shardRouter = shardRouter ?? throw new ArgumentNullException(nameof(shardRouter));
        _navBoardPresenter = navBoardPresenter ?? throw new ArgumentNullException(nameof(navBoardPresenter));
        _preferBinaryHotPath = preferBinaryHotPath;
        _allowSqliteHotPathFallback = allowSqliteHotPathFallback;
        _hotBoardFactory = hotBoardFactory;
        _hotHistoryFactory = hotHistoryFactory;
        _hotPathProbe = hotPathProbe;
        _eventStoreFactory = eventStoreFactory;
        _invalidateBinaryHotCaches = invalidateBinaryHotCaches;
        _warmPairDiskCache = warmPairDiskCache;
    }

    public Task<NavBoardSnapshot> LoadLatestBoardAsync(CancellationToken cancellationToken)
        => LoadLatestBoardAsync(ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Private and collective universes are served only from sibling binary files. The public
    /// universe tries the binary board first, then SQLite if allowed, then the online snapshot.
    /// Binary is chosen only when the active path ends in board.latest.bin and a board factory was
    /// supplied.
    /// </summary>
    public async Task<NavBoardSnapshot> LoadLatestBoardAsync(ChromeNavUniverse universe, CancellationToken cancellationToken)
    {
        if (universe == ChromeNavUniverse.Private)
        {
            return await LoadPrivateLatestBoardAsync(cancellationToken);
        }

        if (universe == ChromeNavUniverse.Collective)
        {
            return await LoadCollectiveLatestBoardAsync(cancellationToken);
        }

        BoardShellActivateProbe.NotifyRead();
        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);

        if (CanReadLatest(versionSnapshot))
        {
            if (_preferBinaryHotPath && IsBinaryBoardPath(versionSnapshot.LatestDbPath) && _hotBoardFactory is not null)
            {
                return await LoadBinaryLatestBoardAsync(versionSnapshot.LatestDbPath, cancellationToken);
            }

            if (!_allowSqliteHotPathFallback)
            {
                // Local data exists but is not the binary board and SQLite is disabled. The online
                // snapshot is tried, with a message explaining the disabled path as the failure
                // text.
                return await TryLoadOnlineLatestBoardAsync(
                    NavStoreReadCopyPresenter.SqliteHotPathDisabled,
                    cancellationToken);
            }

            _hotPathProbe?.RecordSqliteRepositoryFactory();
            var repository = _latestRepositoryFactory(versionSnapshot.LatestDbPath);
            var rows = await repository.ListLatestAsync(NavStoreQueryOptions.Default, cancellationToken);
            return _navBoardPresenter.BuildLatest(rows);
        }

        // The version is not Ready or names no latest path. Its availability message becomes the
        // text shown if the online fallback also fails.
        return await TryLoadOnlineLatestBoardAsync(versionSnapshot.Availability.Message, cancellationToken);
    }

    /// <summary>
    /// Returns the disk-cached pair for the active version when one exists. Otherwise it loads the
    /// latest and money surfaces concurrently and, when the pair reports IsBinary, saves it in the
    /// background for later reads of the same version.
    /// </summary>
    public async Task<BoardHotWarmPair> LoadHotBoardWarmPairAsync(CancellationToken cancellationToken)
    {
        string? activeVersion = null;
        // Any exception while resolving the version or reading the cache, cancellation included,
        // is swallowed so the fresh load below still runs. activeVersion stays null only if the
        // resolve itself failed, and saving is then skipped.
        try
        {
            var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken).ConfigureAwait(false);
            activeVersion = versionSnapshot.ActiveVersion;
            if (_warmPairDiskCache is not null
                && !string.IsNullOrWhiteSpace(activeVersion)
                && _warmPairDiskCache.TryLoad(activeVersion, out var cachedPair, out _)
                && cachedPair is not null)
            {
                return cachedPair;
            }
        }
        catch
        {
        }

        // The probe splits allocated bytes into prologue, wait and construction phases. The
        // counter is per thread, so a delta taken across an await covers only work done on the
        // measuring thread.
        var warm = WarmAllocSplitProbe.Begin();
        var prologueStart = GC.GetAllocatedBytesForCurrentThread();
        // Both tasks are started before either is awaited, so the two surfaces load in parallel.
        var latestTask = LoadHotBoardSurfaceAsync(LegacyBoardSection.LatestNav, cancellationToken);
        var moneyTask = LoadHotBoardSurfaceAsync(LegacyBoardSection.MoneyNav, cancellationToken);
        warm.AddPrologue(WarmAllocSplitProbe.AllocDelta(prologueStart));
        var whenAllStart = GC.GetAllocatedBytesForCurrentThread();
        await Task.WhenAll(latestTask, moneyTask).ConfigureAwait(false);
        warm.AddWhenAll(WarmAllocSplitProbe.AllocDelta(whenAllStart));
        var pairCtorStart = GC.GetAllocatedBytesForCurrentThread();
        // These awaits only unwrap results that are already complete after WhenAll.
        var latest = await latestTask.ConfigureAwait(false);
        var money = await moneyTask.ConfigureAwait(false);
        var pair = new BoardHotWarmPair(latest, money);
        warm.AddPairCtor(WarmAllocSplitProbe.AllocDelta(pairCtorStart));
        // Only pairs reporting IsBinary are written back, and only when a non-blank version key is
        // known.
        if (_warmPairDiskCache is not null
            && !string.IsNullOrWhiteSpace(activeVersion)
            && pair.IsBinary)
        {
            // The values are copied into locals so the queued delegate holds fixed references. The
            // save runs on the thread pool and its outcome is not observed, so this method returns
            // without waiting on disk I/O.
            var savedVersion = activeVersion;
            var savedPair = pair;
            var saveRepository = _warmPairDiskCache;
            ThreadPool.UnsafeQueueUserWorkItem(_ =>
            {
                saveRepository.TrySave(savedVersion, savedPair, out string _);
            }, null);
        }

        return pair;
    }

    /// <summary>热加载两条本地 NAV 面：<see cref="LegacyBoardSection.LatestNav"/> 与 <see cref="LegacyBoardSection.MoneyNav"/>。</summary>
    public Task<BoardHotWarmSurface> LoadHotBoardSurfaceAsync(LegacyBoardSection section, CancellationToken cancellationToken)
        => LoadHotBoardSurfaceAsync(section, ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Rejects any section other than the two hot ones. Collective and private surfaces are tagged
    /// BinaryPackage whenever they contain rows, because those universes are read only from binary
    /// files. Public surfaces are tagged BinaryPackage only when the direct binary branch below is
    /// taken.
    /// </summary>
    public async Task<BoardHotWarmSurface> LoadHotBoardSurfaceAsync(
        LegacyBoardSection section,
        ChromeNavUniverse universe,
        CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();

        if (!BoardSessionWarmContract.IsHotBoardSection(section))
        {
            throw new ArgumentOutOfRangeException(
                nameof(section),
                section,
                "Only LatestNav and MoneyNav are hot board sections.");
        }

        if (universe is ChromeNavUniverse.Collective or ChromeNavUniverse.Private)
        {
            var board = section == LegacyBoardSection.MoneyNav
                ? await LoadMoneyLatestBoardAsync(universe, cancellationToken)
                : await LoadLatestBoardAsync(universe, cancellationToken);

            return new BoardHotWarmSurface(
                board,
                board.Rows.Count > 0 ? BoardHotWarmSource.BinaryPackage : BoardHotWarmSource.NonBinaryFallback);
        }

        // The resolve allocation is credited to the warm probe only if the continuation resumed on
        // the same thread. GetAllocatedBytesForCurrentThread counts per thread, so a delta across
        // a thread switch would compare two unrelated counters.
        var warmSplit = WarmAllocSplitProbe.Current;
        var resolveThreadId = Environment.CurrentManagedThreadId;
        var resolveAllocStart = GC.GetAllocatedBytesForCurrentThread();
        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        if (warmSplit != null && Environment.CurrentManagedThreadId == resolveThreadId)
        {
            warmSplit.AddResolve(WarmAllocSplitProbe.AllocDelta(resolveAllocStart));
        }

        // A Corrupted version context raises OnBinaryReadFailure here, before any fallback is
        // chosen.
        NotifyBinaryReadFailureIfCorrupted(versionSnapshot);

        if (CanReadLatest(versionSnapshot)
            && _preferBinaryHotPath
            && IsBinaryBoardPath(versionSnapshot.LatestDbPath)
            && _hotBoardFactory is not null)
        {
            var snapshot = section == LegacyBoardSection.MoneyNav
                ? await LoadBinaryMoneyLatestBoardAsync(versionSnapshot.LatestDbPath, cancellationToken)
                : await LoadBinaryLatestBoardAsync(versionSnapshot.LatestDbPath, cancellationToken);

            return new BoardHotWarmSurface(snapshot, BoardHotWarmSource.BinaryPackage);
        }

        // The fallback calls the public overloads, which resolve the version again (normally a
        // cached read) and then pick SQLite or online loading.
        var fallback = section == LegacyBoardSection.MoneyNav
            ? await LoadMoneyLatestBoardAsync(cancellationToken)
            : await LoadLatestBoardAsync(cancellationToken);

        return new BoardHotWarmSurface(fallback, BoardHotWarmSource.NonBinaryFallback);
    }

    public Task<NavBoardSnapshot> LoadBoardAsync(LegacyBoardLoadRequest request, CancellationToken cancellationToken)
        => LoadBoardAsync(request, ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Routes by section. The two history sections use code, name and date range and ignore the
    /// universe. The favorite sections filter the universe's full board to the request's fund
    /// codes. LatestNav and any unlisted section load the full latest board.
    /// </summary>
    public Task<NavBoardSnapshot> LoadBoardAsync(LegacyBoardLoadRequest request, ChromeNavUniverse universe, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        return request.Section switch
        {
            LegacyBoardSection.MoneyNav => LoadMoneyLatestBoardAsync(universe, cancellationToken),
            LegacyBoardSection.HistoryNav => LoadFundHistoryBoardAsync(
                request.FundCode,
                request.FundName,
                request.FromTradeDate,
                request.ToTradeDate,
                cancellationToken),
            LegacyBoardSection.MoneyHistory => LoadMoneyFundHistoryBoardAsync(
                request.FundCode,
                request.FundName,
                request.FromTradeDate,
                request.ToTradeDate,
                cancellationToken),
            LegacyBoardSection.FavoriteFunds => LoadLatestBoardByCodesAsync(
                request.Funds.Select(static record => record.FundCode).ToArray(),
                universe,
                cancellationToken),
            LegacyBoardSection.MoneyFavoriteFunds => LoadMoneyLatestBoardByCodesAsync(
                request.Funds.Select(static record => record.FundCode).ToArray(),
                universe,
                cancellationToken),
            _ => LoadLatestBoardAsync(universe, cancellationToken),
        };
    }

    public Task<NavBoardSnapshot> LoadLatestBoardByCodesAsync(IReadOnlyList<string> fundCodes, CancellationToken cancellationToken)
        => LoadLatestBoardByCodesAsync(fundCodes, ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Loads the whole board for the universe and filters it in memory. A failed or unavailable
    /// board therefore passes through unchanged when it has no rows.
    /// </summary>
    public async Task<NavBoardSnapshot> LoadLatestBoardByCodesAsync(
        IReadOnlyList<string> fundCodes,
        ChromeNavUniverse universe,
        CancellationToken cancellationToken)
    {
        var snapshot = await LoadLatestBoardAsync(universe, cancellationToken);
        return FilterSnapshotByCodes(
            snapshot,
            fundCodes,
            NavStoreReadCopyPresenter.FavoriteEmptyHeader,
            NavStoreReadCopyPresenter.FavoriteEmptyHint,
            NavStoreReadCopyPresenter.FavoriteNoMatchHint);
    }

    public Task<IReadOnlyList<FundLatestSnapshotRow>> LoadLatestSnapshotsByCodesAsync(
        IReadOnlyList<string> fundCodes,
        CancellationToken cancellationToken)
        => LoadLatestSnapshotsByCodesAsync(fundCodes, ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Returns raw latest rows for the given codes without building a board. Missing codes, a
    /// version that is not ready, a non-binary latest path, no board factory or an absent universe
    /// file all yield an empty list rather than an error or an online fallback.
    /// </summary>
    public async Task<IReadOnlyList<FundLatestSnapshotRow>> LoadLatestSnapshotsByCodesAsync(
        IReadOnlyList<string> fundCodes,
        ChromeNavUniverse universe,
        CancellationToken cancellationToken)
    {
        if (fundCodes is null || fundCodes.Count == 0)
        {
            return Array.Empty<FundLatestSnapshotRow>();
        }

        // Codes are trimmed and deduplicated case-insensitively and blank entries are dropped, so
        // a list of only blanks returns empty before storage is touched.
        var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in fundCodes)
        {
            if (!string.IsNullOrWhiteSpace(raw))
            {
                wanted.Add(raw.Trim());
            }
        }

        if (wanted.Count == 0)
        {
            return Array.Empty<FundLatestSnapshotRow>();
        }

        BoardShellActivateProbe.NotifyRead();
        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadLatest(context)
            || !IsBinaryBoardPath(context.LatestDbPath)
            || _hotBoardFactory is null)
        {
            return Array.Empty<FundLatestSnapshotRow>();
        }

        // The universe path is derived from the public latest path, so the public path must itself
        // be the binary board, as checked above, even when a collective or private file is read.
        var boardPath = ResolveLatestBoardPathForUniverse(context.LatestDbPath, universe);
        if (string.IsNullOrWhiteSpace(boardPath) || !File.Exists(boardPath))
        {
            return Array.Empty<FundLatestSnapshotRow>();
        }

        var store = GetHotBoardStore(boardPath);
        return await store.GetLatestByCodesAsync(wanted, cancellationToken);
    }

    /// <summary>由<em>公开</em>最新 NAV 板块路径推导同目录下集合/私募最新板块路径。</summary>
    public static string? ResolveLatestBoardPathForUniverse(string? publicLatestBoardPath, ChromeNavUniverse universe)
    {
        // Public, and any other value, returns the input path unchanged. Collective and private
        // return the named file in the same directory, or null when the input is blank or has no
        // directory part.
        if (universe == ChromeNavUniverse.Collective)
        {
            return TryResolveSiblingBoardPath(publicLatestBoardPath, "board.collective.latest.bin");
        }

        if (universe == ChromeNavUniverse.Private)
        {
            return TryResolveSiblingBoardPath(publicLatestBoardPath, "board.private.latest.bin");
        }

        return publicLatestBoardPath;
    }

    public Task<NavBoardSnapshot> LoadMoneyLatestBoardAsync(CancellationToken cancellationToken)
        => LoadMoneyLatestBoardAsync(ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Private has no money board and returns a fixed unavailable board without resolving the
    /// version. Collective reads its sibling files. Public follows the same binary, SQLite, then
    /// online order as the latest board.
    /// </summary>
    public async Task<NavBoardSnapshot> LoadMoneyLatestBoardAsync(ChromeNavUniverse universe, CancellationToken cancellationToken)
    {
        if (universe == ChromeNavUniverse.Private)
        {
            return _navBoardPresenter.BuildUnavailable(NavStoreReadCopyPresenter.PrivateNoMoneyBoard);
        }

        if (universe == ChromeNavUniverse.Collective)
        {
            return await LoadCollectiveMoneyLatestBoardAsync(cancellationToken);
        }

        BoardShellActivateProbe.NotifyRead();
        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);

        if (CanReadLatest(versionSnapshot))
        {
            if (_preferBinaryHotPath && IsBinaryBoardPath(versionSnapshot.LatestDbPath) && _hotBoardFactory is not null)
            {
                return await LoadBinaryMoneyLatestBoardAsync(versionSnapshot.LatestDbPath, cancellationToken);
            }

            if (!_allowSqliteHotPathFallback)
            {
                return await TryLoadOnlineMoneyLatestBoardAsync(
                    NavStoreReadCopyPresenter.SqliteHotPathDisabled,
                    cancellationToken);
            }

            _hotPathProbe?.RecordSqliteRepositoryFactory();
            var repository = _latestRepositoryFactory(versionSnapshot.LatestDbPath);
            var rows = await repository.ListMoneyLatestAsync(NavStoreQueryOptions.Default, cancellationToken);
            return _navBoardPresenter.BuildMoneyLatest(rows);
        }

        return await TryLoadOnlineMoneyLatestBoardAsync(versionSnapshot.Availability.Message, cancellationToken);
    }

    private async Task<NavBoardSnapshot> LoadBinaryLatestBoardAsync(string boardPath, CancellationToken cancellationToken)
        => await LoadBinaryLatestBoardAsync(boardPath, ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// FileNotFoundException and InvalidDataException are reported through OnBinaryReadFailure and
    /// then rethrown, so callers still see the failure. Any other exception propagates without the
    /// report.
    /// </summary>
    private async Task<NavBoardSnapshot> LoadBinaryLatestBoardAsync(
        string boardPath,
        ChromeNavUniverse universe,
        CancellationToken cancellationToken)
    {
        var store = GetHotBoardStore(boardPath);
        IReadOnlyList<FundLatestSnapshotRow> rows;
        try
        {
            rows = await store.ListLatestAsync(NavStoreQueryOptions.Default, cancellationToken);
        }
        catch (Exception ex) when (ex is FileNotFoundException or InvalidDataException)
        {
            NotifyBinaryReadFailure(ex, boardPath);
            throw;
        }

        return _navBoardPresenter.BuildLatest(rows, universe);
    }

    /// <summary>
    /// A missing sibling file or a missing board factory gives a collective-specific unavailable
    /// board. This universe has no SQLite or online fallback here.
    /// </summary>
    private async Task<NavBoardSnapshot> LoadCollectiveLatestBoardAsync(CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();
        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        var boardPath = TryResolveSiblingBoardPath(versionSnapshot.LatestDbPath, "board.collective.latest.bin");
        if (string.IsNullOrWhiteSpace(boardPath) || !File.Exists(boardPath) || _hotBoardFactory is null)
        {
            return _navBoardPresenter.BuildUnavailable(NavStoreReadCopyPresenter.CollectiveLatestBoardMissing);
        }

        return await LoadBinaryLatestBoardAsync(boardPath, ChromeNavUniverse.Collective, cancellationToken);
    }

    /// <summary>
    /// Same flow as the collective loader, but with the private latest file and the private
    /// unavailable text.
    /// </summary>
    private async Task<NavBoardSnapshot> LoadPrivateLatestBoardAsync(CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();
        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        var boardPath = TryResolveSiblingBoardPath(versionSnapshot.LatestDbPath, "board.private.latest.bin");
        if (string.IsNullOrWhiteSpace(boardPath) || !File.Exists(boardPath) || _hotBoardFactory is null)
        {
            return _navBoardPresenter.BuildUnavailable(NavStoreReadCopyPresenter.PrivateLatestBoardMissing);
        }

        return await LoadBinaryLatestBoardAsync(boardPath, ChromeNavUniverse.Private, cancellationToken);
    }

    /// <summary>
    /// Availability depends on the collective money file existing beside the collective latest
    /// path. The store itself is opened on the collective latest path and asked for money rows.
    /// </summary>
    private async Task<NavBoardSnapshot> LoadCollectiveMoneyLatestBoardAsync(CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();
        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        var latestPath = TryResolveSiblingBoardPath(versionSnapshot.LatestDbPath, "board.collective.latest.bin");
        if (string.IsNullOrWhiteSpace(latestPath) || _hotBoardFactory is null)
        {
            return _navBoardPresenter.BuildUnavailable(NavStoreReadCopyPresenter.CollectiveMoneyBoardMissing);
        }

        var moneyPath = Path.Combine(Path.GetDirectoryName(latestPath) ?? string.Empty, "board.collective.money.bin");
        if (!File.Exists(moneyPath))
        {
            return _navBoardPresenter.BuildUnavailable(NavStoreReadCopyPresenter.CollectiveMoneyBoardMissing);
        }

        return await LoadBinaryMoneyLatestBoardAsync(latestPath, ChromeNavUniverse.Collective, cancellationToken);
    }

    /// <summary>
    /// Returns null for a blank path or for a path with no directory part. Otherwise it joins that
    /// directory with fileName, so board.latest.bin in directory X maps to board.private.latest.bin
    /// in X.
    /// </summary>
    private static string? TryResolveSiblingBoardPath(string? publicLatestBoardPath, string fileName)
    {
        if (string.IsNullOrWhiteSpace(publicLatestBoardPath) || string.IsNullOrWhiteSpace(fileName))
        {
            return null;
        }

        var directory = Path.GetDirectoryName(publicLatestBoardPath);
        if (string.IsNullOrWhiteSpace(directory))
        {
            return null;
        }

        return Path.Combine(directory, fileName);
    }

    private static string? TryResolveCollectiveLatestPath(string? publicLatestBoardPath)
        => TryResolveSiblingBoardPath(publicLatestBoardPath, "board.collective.latest.bin");

    private async Task<NavBoardSnapshot> LoadBinaryMoneyLatestBoardAsync(string boardPath, CancellationToken cancellationToken)
        => await LoadBinaryMoneyLatestBoardAsync(boardPath, ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Reads all money rows, fills missing previous-day fields from the hist package of the same
    /// version context, then builds the board. Because the enrich step runs inside the measured
    /// span, its allocations are included in the money-bin delta.
    /// </summary>
    private async Task<NavBoardSnapshot> LoadBinaryMoneyLatestBoardAsync(
        string boardPath,
        ChromeNavUniverse universe,
        CancellationToken cancellationToken)
    {
        var binAllocStart = GC.GetAllocatedBytesForCurrentThread();
        var store = GetHotBoardStore(boardPath);
        IReadOnlyList<FundMoneyLatestSnapshotRow> rows;
        try
        {
            rows = await store.ListMoneyLatestAsync(new NavStoreQueryOptions(0, null), cancellationToken);
        }
        catch (Exception ex) when (ex is FileNotFoundException or InvalidDataException)
        {
            NotifyBinaryReadFailure(ex, boardPath);
            throw;
        }

        // The caller has already resolved the version, so this returns the cached context unless
        // an invalidation happened in between.
        var versionContext = await ResolveVersionSnapshotAsync(cancellationToken);
        rows = EnrichMoneyBoardPrevFromHist(rows, versionContext, cancellationToken);

        var snapshot = _navBoardPresenter.BuildMoneyLatest(rows, universe);
        WarmAllocSplitProbe.Current?.AddMoneyBin(WarmAllocSplitProbe.AllocDelta(binAllocStart));
        return snapshot;
    }

    /// <summary>
    /// 货币板块「前净值日」兜底：前日字段缺失的行由版本化 <c>hist</c> 二进制包补齐前日交易日与前日收益字段。
    /// </summary>
    private IReadOnlyList<FundMoneyLatestSnapshotRow> EnrichMoneyBoardPrevFromHist(
        IReadOnlyList<FundMoneyLatestSnapshotRow> rows,
        NavStoreVersionContext context,
        CancellationToken cancellationToken)
    {
        // Returns the input list untouched when there are no rows or no readable binary hist
        // directory. Either way, the output has one row per input row in the same order.
        if (rows.Count == 0
            || _hotHistoryFactory is null
            || !CanReadHistory(context)
            || !IsBinaryHistDirectory(context.HistoryDirectory))
        {
            return rows;
        }

        // The output array is indexed like the input. Each parallel iteration writes only its own
        // slot, so order is kept without any locking.
        var hist = GetHotHistoryStore(context.HistoryDirectory);
        var enriched = new FundMoneyLatestSnapshotRow[rows.Count];
        var filled = 0;
        var missing = 0;
        var swHist = Stopwatch.StartNew();
        var allocHist = GC.GetAllocatedBytesForCurrentThread();

        // Rows are independent, so the hist lookups run in parallel. The counters use Interlocked
        // because many iterations update them at once. A cancelled token makes Parallel.For throw
        // instead of returning a partly filled array.
        Parallel.For(0, rows.Count, new ParallelOptions { CancellationToken = cancellationToken }, i =>
        {
            var row = rows[i];
            try
            {
                // 前日交易日 <= 19000101 视为「未补齐」，需由 hist 补齐。
                if (row.PrevTradeDate is int prevDate && prevDate > 19000101)
                {
                    enriched[i] = row;
                    Interlocked.Increment(ref filled);
                    return;
                }

                // Asks hist for the record before the row's own trade date. On success the row is
                // copied with only the three previous-day fields replaced.
                if (hist.TryGetMoneyPrevious(
                        row.FundCode,
                        row.TradeDate,
                        out var prevTradeDate,
                        out var prevMw,
                        out var prevQr))
                {
                    enriched[i] = row with
                    {
                        PrevTradeDate = prevTradeDate,
                        PrevMwfsy = prevMw,
                        PrevQrnhsyl = prevQr,
                    };
                    Interlocked.Increment(ref filled);
                }
                else
                {
                    enriched[i] = row;
                    Interlocked.Increment(ref missing);
                }
            }
            catch (Exception)
            {
                // A lookup that throws for one row counts as missing and keeps the original row,
                // so one bad fund does not abort the whole board.
                enriched[i] = row;
                Interlocked.Increment(ref missing);
            }
        });

        swHist.Stop();
        // Writes fill counts and elapsed time to Trace. filled also counts rows that already had a
        // valid previous date.
        Trace.WriteLine($"[NavStore] money-hist-prev-enrich filled={filled} missing={missing} rows={rows.Count} elapsedMs={swHist.ElapsedMilliseconds}");
        WarmAllocSplitProbe.Current?.AddEnrich(WarmAllocSplitProbe.AllocDelta(allocHist));

        return enriched;
    }

    /// <summary>
    /// Keeps only the requested codes, in the order they were requested, and renumbers NoText from
    /// 1. For example, wanted [B, A] over a board listing A then B returns B as "1" and A as "2".
    /// Trimming, deduplication and matching here are ordinal and case-sensitive.
    /// </summary>
    private static NavBoardSnapshot FilterSnapshotByCodes(
        NavBoardSnapshot snapshot,
        IReadOnlyList<string> fundCodes,
        string emptyHeaderText,
        string emptyHintText,
        string noMatchHintText)
    {
        ArgumentNullException.ThrowIfNull(snapshot);
        ArgumentNullException.ThrowIfNull(fundCodes);

        var wanted = fundCodes
            .Where(static code => !string.IsNullOrWhiteSpace(code))
            .Select(static code => code.Trim())
            .Distinct(StringComparer.Ordinal)
            .ToArray();

        // When no usable codes are given, the result is an Empty board with the caller's
        // empty-list texts, whatever the source board held.
        if (wanted.Length == 0)
        {
            return new NavBoardSnapshot(
                NavBoardAvailability.Empty,
                emptyHeaderText,
                emptyHintText,
                Array.Empty<NavBoardRow>());
        }

        // An empty source board is returned as it is, keeping its own availability and message
        // rather than the no-match hint.
        if (snapshot.Rows.Count == 0)
        {
            return snapshot;
        }

        // When a code appears on more than one row, only the first row is kept.
        var byCode = snapshot.Rows
            .GroupBy(static row => row.Code, StringComparer.Ordinal)
            .ToDictionary(static group => group.Key, static group => group.First(), StringComparer.Ordinal);
        var filtered = new List<NavBoardRow>(wanted.Length);

        foreach (var code in wanted)
        {
            if (byCode.TryGetValue(code, out var row))
            {
                filtered.Add(row with { NoText = (filtered.Count + 1).ToString() });
            }
        }

        // Codes were given but none is on the board, so the board's header is kept and the
        // no-match hint is shown.
        if (filtered.Count == 0)
        {
            return new NavBoardSnapshot(
                NavBoardAvailability.Empty,
                snapshot.HeaderText,
                noMatchHintText,
                Array.Empty<NavBoardRow>());
        }

        return snapshot with { Rows = filtered };
    }

    public Task<NavBoardSnapshot> LoadMoneyLatestBoardByCodesAsync(
        IReadOnlyList<string> fundCodes,
        CancellationToken cancellationToken)
        => LoadMoneyLatestBoardByCodesAsync(fundCodes, ChromeNavUniverse.Public, cancellationToken);

    /// <summary>
    /// Money counterpart of LoadLatestBoardByCodesAsync, using the money favorite texts for the
    /// empty and no-match cases.
    /// </summary>
    public async Task<NavBoardSnapshot> LoadMoneyLatestBoardByCodesAsync(
        IReadOnlyList<string> fundCodes,
        ChromeNavUniverse universe,
        CancellationToken cancellationToken)
    {
        var snapshot = await LoadMoneyLatestBoardAsync(universe, cancellationToken);
        return FilterSnapshotByCodes(
            snapshot,
            fundCodes,
            NavStoreReadCopyPresenter.MoneyFavoriteEmptyHeader,
            NavStoreReadCopyPresenter.MoneyFavoriteEmptyHint,
            NavStoreReadCopyPresenter.MoneyFavoriteNoMatchHint);
    }

    /// <summary>
    /// A blank code returns the no-selection board before the version is resolved. The binary hist
    /// store is used when it is preferred and present. Otherwise SQLite reads the code's shard file
    /// when allowed, and failing that an unavailable board is returned.
    /// </summary>
    public async Task<NavBoardSnapshot> LoadFundHistoryBoardAsync(
        string? fundCode,
        string? fundName,
        int fromTradeDate,
        int toTradeDate,
        CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();

        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return _navBoardPresenter.BuildNoSelectedFund();
        }

        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadHistory(versionSnapshot))
        {
            return _navBoardPresenter.BuildUnavailable(versionSnapshot.Availability.Message);
        }

        var normalizedFundCode = fundCode.Trim();
        if (_preferBinaryHotPath && IsBinaryHistDirectory(versionSnapshot.HistoryDirectory) && _hotHistoryFactory is not null)
        {
            var store = GetHotHistoryStore(versionSnapshot.HistoryDirectory);
            var binRows = await store.ListByFundAsync(normalizedFundCode, fromTradeDate, toTradeDate, cancellationToken);
            return _navBoardPresenter.BuildHistory(normalizedFundCode, fundName, binRows);
        }

        if (!_allowSqliteHotPathFallback)
        {
            return _navBoardPresenter.BuildUnavailable(NavStoreReadCopyPresenter.SqliteHotPathDisabled);
        }

        _hotPathProbe?.RecordSqliteRepositoryFactory();
        var shard = _shardRouter.GetShard(fundCode);
        // The shard number is formatted with two digits, so shard 7 maps to normal_07.db inside
        // the history directory.
        var shardPath = Path.Combine(versionSnapshot.HistoryDirectory, $"normal_{shard:00}.db");
        var repository = _historyRepositoryFactory(shardPath);
        var rows = await repository.ListByFundAsync(normalizedFundCode, fromTradeDate, toTradeDate, cancellationToken);
        return _navBoardPresenter.BuildHistory(normalizedFundCode, fundName, rows);
    }

    /// <summary>
    /// Returns the unit-value series in ascending trade-date order, dropping rows with missing or
    /// non-positive values. Each stored integer is divided by one million, so 1234567 becomes
    /// 1.234567. Any unavailable source gives an empty list rather than a message.
    /// </summary>
    public async Task<IReadOnlyList<(int TradeDate, decimal UnitNav)>> LoadUnitNavSeriesAsync(
        string? fundCode,
        int fromTradeDate,
        int toTradeDate,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return Array.Empty<(int, decimal)>();
        }

        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadHistory(versionSnapshot))
        {
            return Array.Empty<(int, decimal)>();
        }

        var normalizedFundCode = fundCode.Trim();
        IReadOnlyList<FundNavHistoryRow> rows;
        if (_preferBinaryHotPath && IsBinaryHistDirectory(versionSnapshot.HistoryDirectory) && _hotHistoryFactory is not null)
        {
            var store = GetHotHistoryStore(versionSnapshot.HistoryDirectory);
            rows = await store.ListByFundAsync(normalizedFundCode, fromTradeDate, toTradeDate, cancellationToken);
        }
        else if (_allowSqliteHotPathFallback && _historyRepositoryFactory is not null)
        {
            var shard = _shardRouter.GetShard(normalizedFundCode);
            var shardPath = Path.Combine(versionSnapshot.HistoryDirectory, $"normal_{shard:00}.db");
            var repository = _historyRepositoryFactory(shardPath);
            rows = await repository.ListByFundAsync(normalizedFundCode, fromTradeDate, toTradeDate, cancellationToken);
        }
        else
        {
            return Array.Empty<(int, decimal)>();
        }

        return rows
            .Where(r => r.UnitNav.HasValue && r.UnitNav.Value > 0)
            .OrderBy(r => r.TradeDate)
            .Select(r => (r.TradeDate, Nav: (decimal)r.UnitNav!.Value / 1_000_000m))
            .Where(t => t.Nav > 0m)
            .ToList();
    }

    /// <summary>
    /// Events are read only when the version names an events directory and an event store factory
    /// exists; the availability kind is not checked. Dividends and then splits are read one after
    /// the other.
    /// </summary>
    public async Task<FundDetailTrendEventsSnapshot> LoadFundTrendEventsAsync(string? fundCode, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return FundDetailTrendEventsSnapshot.Empty;
        }

        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        if (string.IsNullOrWhiteSpace(versionSnapshot.EventsDirectory) || _eventStoreFactory is null)
        {
            return FundDetailTrendEventsSnapshot.Empty;
        }

        var normalizedFundCode = fundCode.Trim();
        var eventStore = GetEventStore(versionSnapshot.EventsDirectory);
        var dividends = await eventStore.ListDividendsAsync(normalizedFundCode, cancellationToken);
        var splits = await eventStore.ListSplitsAsync(normalizedFundCode, cancellationToken);
        return new FundDetailTrendEventsSnapshot(dividends, splits);
    }

    /// <summary>
    /// Returns null unless a binary hist directory, a hist factory, an events directory and an
    /// event factory are all available. It then replays the fund's rows with its dividends and
    /// splits, using the replayer's default mismatch tolerance.
    /// </summary>
    public async Task<NavBinAdjustedReplayResult?> ReplayFundAdjustedHistoryAsync(
        string? fundCode,
        int fromTradeDate,
        int toTradeDate,
        CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return null;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadHistory(context)
            || !IsBinaryHistDirectory(context.HistoryDirectory)
            || _hotHistoryFactory is null
            || string.IsNullOrWhiteSpace(context.EventsDirectory)
            || _eventStoreFactory is null)
        {
            return null;
        }

        var normalized = fundCode.Trim();
        var store = GetHotHistoryStore(context.HistoryDirectory);
        var rows = await store.ListByFundAsync(normalized, fromTradeDate, toTradeDate, cancellationToken);
        var events = GetEventStore(context.EventsDirectory);
        var dividends = await events.ListDividendsAsync(normalized, cancellationToken);
        var splits = await events.ListSplitsAsync(normalized, cancellationToken);
        return NavBinAdjustedNavReplayer.Replay(rows, dividends, splits, NavBinAdjustedNavReplayer.DefaultMismatchToleranceScaled);
    }

    /// <summary>
    /// Money counterpart of LoadFundHistoryBoardAsync. It follows the same source order, uses
    /// money_NN.db shard files for SQLite, and flags the no-selection board as money history.
    /// </summary>
    public async Task<NavBoardSnapshot> LoadMoneyFundHistoryBoardAsync(
        string? fundCode,
        string? fundName,
        int fromTradeDate,
        int toTradeDate,
        CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();

        if (string.IsNullOrWhiteSpace(fundCode))
        {
            return _navBoardPresenter.BuildNoSelectedFund(isMoneyHistory: true);
        }

        var versionSnapshot = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadHistory(versionSnapshot))
        {
            return _navBoardPresenter.BuildUnavailable(versionSnapshot.Availability.Message);
        }

        var normalizedFundCode = fundCode.Trim();
        if (_preferBinaryHotPath && IsBinaryHistDirectory(versionSnapshot.HistoryDirectory) && _hotHistoryFactory is not null)
        {
            var store = GetHotHistoryStore(versionSnapshot.HistoryDirectory);
            var binRows = await store.ListMoneyByFundAsync(fundCode.Trim(), fromTradeDate, toTradeDate, cancellationToken);
            return _navBoardPresenter.BuildMoneyHistory(normalizedFundCode, fundName, binRows);
        }

        if (!_allowSqliteHotPathFallback)
        {
            return _navBoardPresenter.BuildUnavailable(NavStoreReadCopyPresenter.SqliteHotPathDisabled);
        }

        _hotPathProbe?.RecordSqliteRepositoryFactory();
        var shard = _shardRouter.GetShard(fundCode);
        var shardPath = Path.Combine(versionSnapshot.HistoryDirectory, $"money_{shard:00}.db");
        var repository = _moneyHistoryRepositoryFactory(shardPath);
        var rows = await repository.ListByFundAsync(fundCode.Trim(), fromTradeDate, toTradeDate, cancellationToken);
        return _navBoardPresenter.BuildMoneyHistory(normalizedFundCode, fundName, rows);
    }

    /// <summary>
    /// Checks for a money history row on exactly tradeDate by querying the one-day range from
    /// tradeDate to tradeDate. A blank code, a date below 19000101, unreadable history or no usable
    /// source all answer false.
    /// </summary>
    public async Task<bool> HasMoneyNavOnDateAsync(string? fundCode, int tradeDate, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(fundCode) || tradeDate < 19000101)
        {
            return false;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadHistory(context))
        {
            return false;
        }

        var fund = fundCode.Trim();
        if (_preferBinaryHotPath && IsBinaryHistDirectory(context.HistoryDirectory) && _hotHistoryFactory is not null)
        {
            var store = GetHotHistoryStore(context.HistoryDirectory);
            var rows = await store.ListMoneyByFundAsync(fund, tradeDate, tradeDate, cancellationToken);
            return rows.Count > 0;
        }

        if (!_allowSqliteHotPathFallback || _moneyHistoryRepositoryFactory is null)
        {
            return false;
        }

        var shard = _shardRouter.GetShard(fund);
        var path = Path.Combine(context.HistoryDirectory, $"money_{shard:00}.db");
        var repository = _moneyHistoryRepositoryFactory(path);
        var hits = await repository.ListByFundAsync(fund, tradeDate, tradeDate, cancellationToken);
        return hits.Count > 0;
    }

    /// <summary>
    /// Returns the public compare board, which is built with BuildLatestCompareEnrich rather than
    /// the plain BuildLatest used by the online fallback.
    /// </summary>
    public async Task<NavBoardSnapshot?> TryBuildLatestFromSnapshot2Async(CancellationToken cancellationToken)
    {
        var snapshot2Boards = await TryBuildCompareBoardsFromSnapshot2Async(cancellationToken);
        return snapshot2Boards.latestBoard;
    }

    /// <summary>
    /// Public returns the compare-enriched latest board. Collective and private fetch their own
    /// payload and build a plain latest board for that universe. Null means no client, a failed
    /// fetch or an empty payload.
    /// </summary>
    public async Task<NavBoardSnapshot?> TryBuildCompareBoardForUniverseAsync(
        ChromeNavUniverse universe,
        CancellationToken cancellationToken)
    {
        var fundUniverse = universe switch
        {
            ChromeNavUniverse.Collective => FundReportSnapshot2Universe.Collective,
            ChromeNavUniverse.Private => FundReportSnapshot2Universe.Private,
            _ => FundReportSnapshot2Universe.Public,
        };

        if (fundUniverse == FundReportSnapshot2Universe.Public)
        {
            var publicBoards = await TryBuildCompareBoardsFromSnapshot2Async(fundUniverse, cancellationToken);
            return publicBoards.latestBoard;
        }

        var payload = await TryGetSnapshot2PayloadAsync(fundUniverse, cancellationToken);
        if (payload is null || payload.Items.Count == 0)
        {
            return null;
        }

        return _navBoardPresenter.BuildLatest(payload, universe);
    }

    /// <summary>
    /// Always returns a non-null case-insensitive map, which is empty when the public payload is
    /// missing or has no items.
    /// </summary>
    public async Task<IReadOnlyDictionary<string, string>> TryGetSetupDateByCodeAsync(CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();
        var payload = await TryGetSnapshot2PayloadAsync(cancellationToken);
        if (payload is null || payload.Items.Count == 0)
        {
            return new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        return IndexSetupDatesByCode(payload.Items);
    }

    /// <summary>由快照2条目构建设立日索引。</summary>
    public static IReadOnlyDictionary<string, string> IndexSetupDatesByCode(
        IReadOnlyList<FundReportSnapshot2Item> items)
        => SetupDateIndexer.Index(items);

    /// <summary>
    /// Both sets come from the same public payload. When it is missing or empty, both are empty
    /// case-insensitive sets.
    /// </summary>
    public async Task<(IReadOnlySet<string> LatestHiddenFundCodes, IReadOnlySet<string> MoneyHiddenFundCodes)>
        TryGetStartupHiddenFundCodesAsync(CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();
        var payload = await TryGetSnapshot2PayloadAsync(cancellationToken);
        if (payload is null || payload.Items.Count == 0)
        {
            return (
                new HashSet<string>(StringComparer.OrdinalIgnoreCase),
                new HashSet<string>(StringComparer.OrdinalIgnoreCase));
        }

        return (
            StartupBoardLifecycleFilter.CollectLatestHiddenFundCodes(payload.Items),
            StartupBoardLifecycleFilter.CollectMoneyHiddenFundCodes(payload.Items));
    }

    private Task<FundReportSnapshot2Payload?> TryGetSnapshot2PayloadAsync(CancellationToken cancellationToken)
        => TryGetSnapshot2PayloadAsync(FundReportSnapshot2Universe.Public, cancellationToken);

    /// <summary>
    /// Every exception from the client, cancellation included, becomes null, so callers treat a
    /// failed fetch the same as an absent client.
    /// </summary>
    private async Task<FundReportSnapshot2Payload?> TryGetSnapshot2PayloadAsync(
        FundReportSnapshot2Universe universe,
        CancellationToken cancellationToken)
    {
        if (_snapshot2Client is null)
        {
            return null;
        }

        try
        {
            return await _snapshot2Client.GetSnapshotAsync(cancellationToken, universe);
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Last resort for the public latest board, built from the public online payload. An
    /// unavailable board carrying unavailableMessage is returned when there is no client or the
    /// fetch throws.
    /// </summary>
    private async Task<NavBoardSnapshot> TryLoadOnlineLatestBoardAsync(string unavailableMessage, CancellationToken cancellationToken)
    {
        if (_snapshot2Client is null)
        {
            return _navBoardPresenter.BuildUnavailable(unavailableMessage);
        }

        try
        {
            var payload = await _snapshot2Client
                .GetSnapshotAsync(cancellationToken, FundReportSnapshot2Universe.Public);
            return _navBoardPresenter.BuildLatest(payload);
        }
        catch
        {
            return _navBoardPresenter.BuildUnavailable(unavailableMessage);
        }
    }

    /// <summary>
    /// Same as the latest fallback, but builds the money board with BuildMoneyLatest from the
    /// public payload.
    /// </summary>
    private async Task<NavBoardSnapshot> TryLoadOnlineMoneyLatestBoardAsync(string unavailableMessage, CancellationToken cancellationToken)
    {
        if (_snapshot2Client is null)
        {
            return _navBoardPresenter.BuildUnavailable(unavailableMessage);
        }

        try
        {
            var payload = await _snapshot2Client
                .GetSnapshotAsync(cancellationToken, FundReportSnapshot2Universe.Public);
            return _navBoardPresenter.BuildMoneyLatest(payload);
        }
        catch
        {
            return _navBoardPresenter.BuildUnavailable(unavailableMessage);
        }
    }

    /// <summary>
    /// 由快照2构建最新表与货币表的对比板块，并一并返回启动隐藏代码集合与设立日索引。
    /// </summary>
    public async Task<(
        NavBoardSnapshot? latestBoard,
        NavBoardSnapshot? moneyBoard,
        IReadOnlySet<string> latestHiddenFundCodes,
        IReadOnlySet<string> moneyHiddenFundCodes,
        IReadOnlyDictionary<string, string> setupDateByCode)>
        TryBuildCompareBoardsFromSnapshot2Async(CancellationToken cancellationToken)
        => await TryBuildCompareBoardsFromSnapshot2Async(FundReportSnapshot2Universe.Public, cancellationToken);

    /// <summary>
    /// Fetches one payload and derives all five results from it, so they stay consistent with each
    /// other. A missing or empty payload returns null boards with an empty case-insensitive set for
    /// each code set and an empty case-insensitive setup-date map.
    /// </summary>
    public async Task<(
        NavBoardSnapshot? latestBoard,
        NavBoardSnapshot? moneyBoard,
        IReadOnlySet<string> latestHiddenFundCodes,
        IReadOnlySet<string> moneyHiddenFundCodes,
        IReadOnlyDictionary<string, string> setupDateByCode)>
        TryBuildCompareBoardsFromSnapshot2Async(FundReportSnapshot2Universe universe, CancellationToken cancellationToken)
    {
        BoardShellActivateProbe.NotifyRead();
        var payload = await TryGetSnapshot2PayloadAsync(universe, cancellationToken);
        if (payload is null || payload.Items.Count == 0)
        {
            return (
                null,
                null,
                new HashSet<string>(StringComparer.OrdinalIgnoreCase),
                new HashSet<string>(StringComparer.OrdinalIgnoreCase),
                new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase));
        }

        return (
            _navBoardPresenter.BuildLatestCompareEnrich(payload),
            _navBoardPresenter.BuildMoneyCompareEnrich(payload),
            StartupBoardLifecycleFilter.CollectLatestHiddenFundCodes(payload.Items),
            StartupBoardLifecycleFilter.CollectMoneyHiddenFundCodes(payload.Items),
            IndexSetupDatesByCode(payload.Items));
    }

    /// <summary>
    /// 按指定交易日精确查 <c>unit_nav</c>：优先 latest 板当日/前日值，否则查 hist 当日行。
    /// </summary>
    public async Task<IReadOnlyDictionary<string, ListedFundNavPoint>> ResolveExactUnitNavForTradeDateAsync(
        IReadOnlyList<string> fundCodes,
        int tradeDateYyyymmdd,
        CancellationToken cancellationToken)
    {
        // Maps each trimmed code to its point for exactly the given date, and codes with no exact
        // match are left out. An empty input or a date below 19000101 returns the empty map.
        var map = new Dictionary<string, ListedFundNavPoint>(StringComparer.OrdinalIgnoreCase);
        if (fundCodes.Count == 0 || tradeDateYyyymmdd < 19000101)
        {
            return map;
        }

        var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in fundCodes)
        {
            if (!string.IsNullOrWhiteSpace(raw))
            {
                wanted.Add(raw.Trim());
            }
        }

        if (wanted.Count == 0)
        {
            return map;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        // pending starts as all wanted codes. Each code answered by the board is removed, so only
        // the remaining codes go to hist.
        var pending = new HashSet<string>(wanted, StringComparer.OrdinalIgnoreCase);
        // The board phase reads the public binary latest file. A row answers the date either
        // through its current value or, when the board has moved one trading day past it, through
        // its previous value.
        if (CanReadLatest(context) && IsBinaryBoardPath(context.LatestDbPath) && _hotBoardFactory is not null)
        {
            var store = GetHotBoardStore(context.LatestDbPath);
            var rows = await store.ListLatestAsync(new NavStoreQueryOptions(0, null), cancellationToken);
            foreach (var row in rows)
            {
                if (!pending.Contains(row.FundCode))
                {
                    continue;
                }

                if (row.TradeDate == tradeDateYyyymmdd
                    && row.UnitNav is long rowNav
                    && rowNav > 0)
                {
                    map[row.FundCode] = new ListedFundNavPoint(
                        row.FundCode,
                        tradeDateYyyymmdd,
                        (decimal)rowNav / 1_000_000m);
                    pending.Remove(row.FundCode);
                    continue;
                }

                // 日常数据已推进到下一交易日时，最新板主表的前净值日仍可作为同一截止日的精确匹配。
                if (row.PrevTradeDate is int prevDate
                    && prevDate == tradeDateYyyymmdd
                    && row.PrevUnitNav is long prevNav
                    && prevNav > 0)
                {
                    map[row.FundCode] = new ListedFundNavPoint(
                        row.FundCode,
                        tradeDateYyyymmdd,
                        (decimal)prevNav / 1_000_000m);
                    pending.Remove(row.FundCode);
                }
            }
        }

        // Returns early when the board answered every code or when no binary hist is available.
        if (pending.Count == 0
            || !CanReadHistory(context)
            || !IsBinaryHistDirectory(context.HistoryDirectory)
            || _hotHistoryFactory is null)
        {
            return map;
        }

        var hot = GetHotHistoryStore(context.HistoryDirectory);
        // Parallelism is the processor count clamped to between 2 and 8: one core gives 2, four
        // give 4 and sixteen give 8.
        var degree = Math.Clamp(Environment.ProcessorCount, 2, 8);
        // A concurrent dictionary collects hits because the lambdas run on several threads. It is
        // copied into map afterwards, so map itself is touched by only one thread.
        var bag = new ConcurrentDictionary<string, ListedFundNavPoint>(StringComparer.OrdinalIgnoreCase);
        await Parallel.ForEachAsync(
            pending,
            new ParallelOptions { MaxDegreeOfParallelism = degree, CancellationToken = cancellationToken },
            async (code, token) =>
            {
                // Queries the single-day range and takes the first row on that date with a
                // positive value. Funds with no such row are left out.
                var series = await hot.ListByFundAsync(code, tradeDateYyyymmdd, tradeDateYyyymmdd, token).ConfigureAwait(false);
                if (series.FirstOrDefault(r => r.TradeDate == tradeDateYyyymmdd && r.UnitNav is > 0)?.UnitNav is long n && n > 0)
                {
                    bag[code] = new ListedFundNavPoint(code, tradeDateYyyymmdd, (decimal)n / 1_000_000m);
                }
            }).ConfigureAwait(false);
        foreach (var pair in bag)
        {
            map[pair.Key] = pair.Value;
        }

        return map;
    }

    /// <summary>
    /// 每代码从最新板 <c>board.latest.bin</c> 取最近一笔有效单位净值及其交易日（优先当日，否则前日）。
    /// </summary>
    public async Task<IReadOnlyDictionary<string, ListedFundNavPoint>> ResolveLatestUnitNavPointAsync(
        IReadOnlyList<string> fundCodes,
        CancellationToken cancellationToken)
    {
        // For each wanted code on the public binary latest board, takes the current value and date
        // when valid, otherwise the previous value and date. Codes not on the board, or with
        // neither value valid, are absent. There is no hist fallback here.
        var map = new Dictionary<string, ListedFundNavPoint>(StringComparer.OrdinalIgnoreCase);
        if (fundCodes.Count == 0)
        {
            return map;
        }

        var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in fundCodes)
        {
            if (!string.IsNullOrWhiteSpace(raw))
            {
                wanted.Add(raw.Trim());
            }
        }

        if (wanted.Count == 0)
        {
            return map;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadLatest(context) || !IsBinaryBoardPath(context.LatestDbPath) || _hotBoardFactory is null)
        {
            return map;
        }

        var rows = await GetHotBoardStore(context.LatestDbPath)
            .ListLatestAsync(new NavStoreQueryOptions(0, null), cancellationToken);
        foreach (var row in rows)
        {
            if (!wanted.Contains(row.FundCode))
            {
                continue;
            }

            // A valid current value wins. The previous value is used only when the current one is
            // missing, non-positive or dated below 19000101.
            if (row.TradeDate >= 19000101
                && row.UnitNav is long currentNav
                && currentNav > 0)
            {
                map[row.FundCode] = new ListedFundNavPoint(
                    row.FundCode,
                    row.TradeDate,
                    (decimal)currentNav / 1_000_000m);
                continue;
            }

            if (row.PrevTradeDate is int prevDate
                && prevDate >= 19000101
                && row.PrevUnitNav is long prevNav
                && prevNav > 0)
            {
                map[row.FundCode] = new ListedFundNavPoint(
                    row.FundCode,
                    prevDate,
                    (decimal)prevNav / 1_000_000m);
            }
        }

        return map;
    }

    /// <summary>
    /// 每代码取 <c>trade_date &lt;= asOf</c> 的最近一笔公募单位净值：
    /// 优先 hist 二进制序列，再由最新板 <c>board.latest.bin</c> 的当日/前日值补充。
    /// </summary>
    public async Task<IReadOnlyDictionary<string, decimal>> ResolveUnitNavAsOfAsync(
        IReadOnlyList<string> fundCodes,
        int asOfYyyymmdd,
        CancellationToken cancellationToken)
    {
        // The result is keyed by trimmed code. Hist supplies the newest value on or before asOf,
        // and the board may then override it under the rules listed below. Codes found in neither
        // source are absent.
        var map = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        if (fundCodes.Count == 0 || asOfYyyymmdd < 19000101)
        {
            return map;
        }

        var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in fundCodes)
        {
            if (!string.IsNullOrWhiteSpace(raw))
            {
                wanted.Add(raw.Trim());
            }
        }

        if (wanted.Count == 0)
        {
            return map;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);

        // hist bin per-code 最近 trade_date <= asOf 行的 unit_nav
        var histHitDate = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        if (CanReadHistory(context)
            && IsBinaryHistDirectory(context.HistoryDirectory)
            && _hotHistoryFactory is not null)
        {
            var hot = GetHotHistoryStore(context.HistoryDirectory);
            // asOf 可能落在非交易日（周末或节假日），放宽查询窗口至 asOf - 400 天，
            // 确保能拿到上一个交易日的净值。
            var fromDate = ShiftYyyymmdd(asOfYyyymmdd, -400);
            // Codes are queried one after another, not in parallel.
            foreach (var code in wanted)
            {
                var series = await hot.ListByFundAsync(code, fromDate, asOfYyyymmdd, cancellationToken);
                // Picks the newest row on or before asOf with a positive value. The query window
                // already ends at asOf, so later rows cannot be chosen.
                var hit = series
                    .Where(r => r.TradeDate <= asOfYyyymmdd && r.UnitNav is not null && r.UnitNav.Value > 0)
                    .OrderByDescending(r => r.TradeDate)
                    .FirstOrDefault();
                if (hit?.UnitNav is long n && n > 0)
                {
                    map[code] = (decimal)n / 1_000_000m;
                    histHitDate[code] = hit.TradeDate;
                }
            }
        }

        // 最新板 board.latest.bin 补充：
        // - hist 命中日 == asOf → 保留 hist 值
        // - latest.TradeDate == asOf  → 用 latest.unit_nav（本日）
        // - latest.PrevTradeDate == asOf → 用 latest.prev_unit_nav（前日）
        // - latest.TradeDate <= asOf 且晚于 hist 命中日 → 用 latest.unit_nav
        if (CanReadLatest(context) && IsBinaryBoardPath(context.LatestDbPath) && _hotBoardFactory is not null)
        {
            var store = GetHotBoardStore(context.LatestDbPath);
            var rows = await store.ListLatestAsync(new NavStoreQueryOptions(0, null), cancellationToken);
            foreach (var row in rows)
            {
                if (!wanted.Contains(row.FundCode))
                {
                    continue;
                }

                // A code without a hist hit leaves histDate at 0, so the last fallback accepts any
                // board row dated on or before asOf.
                histHitDate.TryGetValue(row.FundCode, out var histDate);
                if (histDate == asOfYyyymmdd)
                {
                    continue; // hist 已命中 asOf 当日
                }

                // 优先本日 unit_nav（trade_date == asOf）
                if (row.TradeDate == asOfYyyymmdd
                    && row.UnitNav is long currentNav
                    && currentNav > 0)
                {
                    map[row.FundCode] = (decimal)currentNav / 1_000_000m;
                    continue;
                }

                // 其次前日 prev_unit_nav（prev_trade_date == asOf）
                if (row.PrevTradeDate is int prevDate
                    && prevDate == asOfYyyymmdd
                    && row.PrevUnitNav is long histPrevNav
                    && histPrevNav > 0)
                {
                    map[row.FundCode] = (decimal)histPrevNav / 1_000_000m;
                    continue;
                }

                // 兜底：latest 早于 asOf 且晚于 hist 命中日时，用 latest.unit_nav
                if (row.TradeDate <= asOfYyyymmdd
                    && row.TradeDate > histDate
                    && row.UnitNav is long fallbackNav
                    && fallbackNav > 0)
                {
                    // Example: hist hit D-3, board row dated D-1, asOf D. Neither earlier check
                    // matches D, and since D-1 is on or before D and after D-3, the board value
                    // replaces the hist value.
                    map[row.FundCode] = (decimal)fallbackNav / 1_000_000m;
                }
            }
        }

        return map;
    }

    /// <summary>
    /// Applies the same rules as ResolveUnitNavAsOfAsync to several as-of dates, but reads each
    /// code's hist series once and answers each date by binary search. Dates below 19000101 are
    /// dropped and duplicates merged, giving one map per remaining date.
    /// </summary>
    public async Task<IReadOnlyDictionary<int, IReadOnlyDictionary<string, decimal>>> ResolveUnitNavAsOfBatchAsync(
        IReadOnlyList<string> fundCodes,
        IReadOnlyList<int> asOfYyyymmddList,
        CancellationToken cancellationToken)
    {
        var ordered = asOfYyyymmddList.Where(d => d >= 19000101).Distinct().OrderBy(d => d).ToList();
        var result = new Dictionary<int, IReadOnlyDictionary<string, decimal>>();
        if (ordered.Count == 0)
        {
            return result;
        }

        // With a single date or no codes there is nothing to share, so each date is delegated to
        // the single-date method.
        if (ordered.Count == 1 || fundCodes.Count == 0)
        {
            foreach (var asOf in ordered)
            {
                result[asOf] = await ResolveUnitNavAsOfAsync(fundCodes, asOf, cancellationToken).ConfigureAwait(false);
            }

            return result;
        }

        var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in fundCodes)
        {
            if (!string.IsNullOrWhiteSpace(raw))
            {
                wanted.Add(raw.Trim());
            }
        }

        // When every code is blank, each valid date still gets an empty map, so callers can index
        // the result by any requested date.
        if (wanted.Count == 0)
        {
            foreach (var asOf in ordered)
            {
                result[asOf] = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
            }

            return result;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken).ConfigureAwait(false);

        // ordered is sorted ascending, so its first and last entries are the earliest and latest
        // as-of dates.
        var minDate = ordered[0];
        var maxAsOf = ordered[^1];
        // One hist window covers every date, from 400 days before the earliest asOf through the
        // latest asOf. For the earliest date this matches the single-date window.
        var fromDate = ShiftYyyymmdd(minDate, -400);

        var histSeries = new Dictionary<string, List<(int TradeDate, decimal UnitNav)>>(StringComparer.OrdinalIgnoreCase);
        if (CanReadHistory(context)
            && IsBinaryHistDirectory(context.HistoryDirectory)
            && _hotHistoryFactory is not null)
        {
            var hot = GetHotHistoryStore(context.HistoryDirectory);
            foreach (var code in wanted)
            {
                var series = await hot.ListByFundAsync(code, fromDate, maxAsOf, cancellationToken).ConfigureAwait(false);
                var pts = new List<(int TradeDate, decimal UnitNav)>(series.Count);
                // The list is sorted ascending and keeps only positive values, so it is ready for
                // binary search by date.
                foreach (var r in series.OrderBy(r => r.TradeDate))
                {
                    if (r.UnitNav is long un && un > 0)
                    {
                        pts.Add((r.TradeDate, (decimal)un / 1_000_000m));
                    }
                }

                histSeries[code] = pts;
            }
        }

        // The board is read once and reused for every as-of date.
        IReadOnlyList<FundLatestSnapshotRow>? latestRows = null;
        if (CanReadLatest(context) && IsBinaryBoardPath(context.LatestDbPath) && _hotBoardFactory is not null)
        {
            latestRows = await GetHotBoardStore(context.LatestDbPath)
                .ListLatestAsync(new NavStoreQueryOptions(0, null), cancellationToken)
                .ConfigureAwait(false);
        }

        foreach (var asOf in ordered)
        {
            var dict = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
            var histHitDate = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

            foreach (var code in wanted)
            {
                if (!histSeries.TryGetValue(code, out var series) || series.Count == 0)
                {
                    continue;
                }

                // The comparer looks only at TradeDate. An exact hit returns its index; otherwise
                // the complement gives the insertion point, and one step back is the last earlier
                // date. For dates [d1, d3, d5] and asOf d4, the insertion point is 2, so index 1
                // (d3) is used. For an asOf before d1 the index becomes -1 and no hist value is
                // set.
                var pos = series.BinarySearch((asOf, 0m), Comparer<(int TradeDate, decimal UnitNav)>.Create((a, b) => a.TradeDate.CompareTo(b.TradeDate)));
                if (pos < 0)
                {
                    pos = ~pos;
                    pos--;
                }

                if (pos >= 0)
                {
                    dict[code] = series[pos].UnitNav;
                    histHitDate[code] = series[pos].TradeDate;
                }
            }

            // The overlay rules match the single-date method and are applied per date against the
            // same board rows.
            if (latestRows is not null)
            {
                foreach (var row in latestRows)
                {
                    if (!wanted.Contains(row.FundCode))
                    {
                        continue;
                    }

                    histHitDate.TryGetValue(row.FundCode, out var histDate);
                    if (histDate == asOf)
                    {
                        continue;
                    }

                    if (row.TradeDate == asOf && row.UnitNav is long currentNav && currentNav > 0)
                    {
                        dict[row.FundCode] = (decimal)currentNav / 1_000_000m;
                        continue;
                    }

                    if (row.PrevTradeDate is int prevDate
                        && prevDate == asOf
                        && row.PrevUnitNav is long histPrevNav
                        && histPrevNav > 0)
                    {
                        dict[row.FundCode] = (decimal)histPrevNav / 1_000_000m;
                        continue;
                    }

                    if (row.TradeDate <= asOf
                        && row.TradeDate > histDate
                        && row.UnitNav is long fallbackNav
                        && fallbackNav > 0)
                    {
                        dict[row.FundCode] = (decimal)fallbackNav / 1_000_000m;
                    }
                }
            }

            result[asOf] = dict;
        }

        return result;
    }

    /// <summary>
    /// 按 hist 二进制序列计算各基金在 [start, end] 闭区间内的收益；无可读 hist 时各代码为 null。
    /// </summary>
    /// <returns>键为规范化后的基金代码。</returns>
    public async Task<IReadOnlyDictionary<string, double?>> ResolveAdjNavIntervalReturnsAsync(
        IReadOnlyList<string> fundCodes,
        int startYyyymmdd,
        int endYyyymmdd,
        CancellationToken cancellationToken)
    {
        // Result keys are codes after NormalizeFundCode, compared ordinally; codes that normalize
        // to empty and repeats are skipped. Each kept code maps to its computed return, or to null
        // when no binary hist is readable or the computation yields none.
        var result = new Dictionary<string, double?>(StringComparer.Ordinal);
        if (fundCodes.Count == 0 || startYyyymmdd < 19000101 || endYyyymmdd < 19000101)
        {
            return result;
        }

        // A reversed range is swapped rather than rejected, so start and end may be passed in
        // either order.
        if (startYyyymmdd > endYyyymmdd)
        {
            (startYyyymmdd, endYyyymmdd) = (endYyyymmdd, startYyyymmdd);
        }

        var wanted = new List<string>();
        var seen = new HashSet<string>(StringComparer.Ordinal);
        foreach (var raw in fundCodes)
        {
            var code = NavFundCodeRules.NormalizeFundCode(raw);
            if (code.Length == 0 || !seen.Add(code))
            {
                continue;
            }

            wanted.Add(code);
        }

        if (wanted.Count == 0)
        {
            return result;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        if (!CanReadHistory(context)
            || !IsBinaryHistDirectory(context.HistoryDirectory)
            || _hotHistoryFactory is null)
        {
            foreach (var code in wanted)
            {
                result[code] = null;
            }

            return result;
        }

        var hot = GetHotHistoryStore(context.HistoryDirectory);
        // 从 startDate 前 60 天起查，避免 startDate 落在非交易日时查不到基期；
        // 基期由 <see cref="NavAdjNavIntervalRules.TryComputeReturnFromHistory"/> 确定。
        var fromDate = ShiftYyyymmdd(startYyyymmdd, -60);
        var toDate = endYyyymmdd;
        // Uses the same 2-to-8 parallelism clamp as the exact-date lookup. Each code's series is
        // fetched and reduced independently, and the results are gathered in a concurrent
        // dictionary.
        var degree = Math.Clamp(Environment.ProcessorCount, 2, 8);
        var bag = new ConcurrentDictionary<string, double?>(StringComparer.Ordinal);
        await Parallel.ForEachAsync(
            wanted,
            new ParallelOptions { MaxDegreeOfParallelism = degree, CancellationToken = cancellationToken },
            async (code, token) =>
            {
                var series = await hot.ListByFundAsync(code, fromDate, toDate, token).ConfigureAwait(false);
                var value = NavAdjNavIntervalRules.TryComputeReturnFromHistory(
                    series,
                    startYyyymmdd,
                    endYyyymmdd);
                bag[code] = value;
            }).ConfigureAwait(false);
        // Results are copied in wanted order, and a code absent from the bag maps to null.
        foreach (var code in wanted)
        {
            result[code] = bag.TryGetValue(code, out var v) ? v : null;
        }

        return result;
    }

    /// <summary>
    /// 在 statDate 之前（不含）取最近的历史交易日 yyyymmdd。
    /// 优先级：latest.bin tradeDate（早于 statDate 时）/ prevTradeDate
    ///          → hist 序列中早于 statDate 的最近交易日。
    /// 失败一律回退到 null。
    /// </summary>
    public async Task<int?> ResolvePreviousNavDateAsync(
        IReadOnlyList<string> fundCodes,
        int statDateYyyymmdd,
        CancellationToken cancellationToken)
    {
        // Returns one date for the whole set, the latest date strictly before statDate across all
        // wanted funds, or null. Blank-only lists and dates below 19000101 give null.
        if (fundCodes.Count == 0 || statDateYyyymmdd < 19000101)
        {
            return null;
        }

        var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in fundCodes)
        {
            if (!string.IsNullOrWhiteSpace(raw))
            {
                wanted.Add(raw.Trim());
            }
        }
        if (wanted.Count == 0)
        {
            return null;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        // Holds the running maximum across funds; 0 means nothing has been found yet.
        var dateOld = 0;

        // 1) latest.bin 板块字段 prev_tradate
        if (CanReadLatest(context) && IsBinaryBoardPath(context.LatestDbPath) && _hotBoardFactory is not null)
        {
            var rows = await GetHotBoardStore(context.LatestDbPath)
                .ListLatestAsync(new NavStoreQueryOptions(0, null), cancellationToken);
            foreach (var row in rows)
            {
                if (!wanted.Contains(row.FundCode))
                {
                    continue;
                }
                // Rows dated after statDate are skipped entirely, even if their previous date
                // falls before it.
                if (row.TradeDate > statDateYyyymmdd)
                {
                    continue;
                }
                // A row already dated before statDate is itself the nearest earlier trading day.
                if ((row.TradeDate < statDateYyyymmdd ? row.TradeDate : row.PrevTradeDate) is not int td)
                {
                    continue;
                }
                // td must lie strictly between 19000101 and statDate. With statDate S, a row dated
                // S-2 gives td = S-2, while a row dated exactly S contributes its previous trade
                // date instead.
                if (td <= 19000101 || td >= statDateYyyymmdd)
                {
                    continue;
                }
                if (td > dateOld)
                {
                    dateOld = td;
                }
            }

            // Any board hit returns at once, so hist is consulted only when the board produced
            // nothing; dateOld is then still 0.
            if (dateOld > 19000101)
            {
                return dateOld;
            }
        }

        // 2) hist 兜底 — 每支基金取 < statDate 的最近一笔
        if (!CanReadHistory(context) || !IsBinaryHistDirectory(context.HistoryDirectory) || _hotHistoryFactory is null)
        {
            return null;
        }

        var hot = GetHotHistoryStore(context.HistoryDirectory);
        var fromDate = ShiftYyyymmdd(statDateYyyymmdd, -400);
        // Hist is read one code after another; a fund with no valid date before statDate adds
        // nothing.
        foreach (var code in wanted)
        {
            var series = await hot.ListByFundAsync(code, fromDate, statDateYyyymmdd, cancellationToken);
            var dates = series
                .Where(r => r.TradeDate <= statDateYyyymmdd && r.UnitNav is not null && r.UnitNav.Value > 0L)
                .Select(r => r.TradeDate)
                .Distinct()
                .OrderByDescending(d => d)
                .ToList();
            // dates[0] = 最近一笔，dates[1] = 其前一交易日
            if (dates.Count >= 1)
            {
                // If the newest valid date is before statDate, it is this fund's answer. If it
                // equals statDate, the next date down is used, and a fund whose only row is on
                // statDate gives 0. For example, dates [S, S-3] yield S-3.
                var candidate = dates[0] < statDateYyyymmdd ? dates[0] : dates.Count >= 2 ? dates[1] : 0;
                if (candidate > dateOld)
                {
                    dateOld = candidate;
                }
            }
        }

        return dateOld > 19000101 ? dateOld : null;
    }

    /// <summary>
    /// 所给基金中最近一笔有效公募单位净值对应的交易日。
    /// 优先级：latest.bin 板块 rows 的最大 trade_date
    ///          → hist 序列中最后一笔 unit_nav 的 trade_date。
    /// 失败返回 null。
    /// </summary>
    public async Task<int?> ResolveLatestNavDateAsync(
        IReadOnlyList<string> fundCodes,
        CancellationToken cancellationToken)
    {
        // Returns the latest valid trade date across all wanted funds, taken from both the board
        // and hist. Unlike the previous-date method, both sources are always consulted when
        // available.
        if (fundCodes.Count == 0)
        {
            return null;
        }

        var wanted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var raw in fundCodes)
        {
            if (!string.IsNullOrWhiteSpace(raw))
            {
                wanted.Add(raw.Trim());
            }
        }
        if (wanted.Count == 0)
        {
            return null;
        }

        var context = await ResolveVersionSnapshotAsync(cancellationToken);
        var dateNew = 0;
        // 1) latest.bin 板块 — per-fund 各自 trade_date
        if (CanReadLatest(context) && IsBinaryBoardPath(context.LatestDbPath) && _hotBoardFactory is not null)
        {
            var rows = await GetHotBoardStore(context.LatestDbPath)
                .ListLatestAsync(new NavStoreQueryOptions(0, null), cancellationToken);
            foreach (var row in rows)
            {
                if (!wanted.Contains(row.FundCode))
                {
                    continue;
                }
                if (row.TradeDate > dateNew && row.UnitNav is not null && row.UnitNav.Value > 0L)
                {
                    dateNew = row.TradeDate;
                }
            }
        }

        // 2) hist 兜底 — per-code 取最后一笔 unit_nav 的 trade_date（截至今天）
        if (CanReadHistory(context) && IsBinaryHistDirectory(context.HistoryDirectory) && _hotHistoryFactory is not null)
        {
            var hot = GetHotHistoryStore(context.HistoryDirectory);
            // The hist window ends at the local current date and starts 4000 days earlier, so rows
            // dated after today or before the window are ignored.
            var toDate = ToYyyymmdd(DateTime.Today);
            var fromDate = ShiftYyyymmdd(toDate, -4000); // ~11 年窗口
            foreach (var code in wanted)
            {
                var series = await hot.ListByFundAsync(code, fromDate, toDate, cancellationToken);
                // DefaultIfEmpty(0) lets Max run on a fund with no valid rows; such a fund then
                // contributes nothing.
                var latestHit = series
                    .Where(r => r.UnitNav is not null && r.UnitNav.Value > 0L)
                    .Select(r => r.TradeDate)
                    .DefaultIfEmpty(0)
                    .Max();
                if (latestHit > dateNew)
                {
                    dateNew = latestHit;
                }
            }
        }

        return dateNew > 19000101 ? dateNew : null;
    }

    /// <summary>
    /// Packs a date as year*10000 + month*100 + day, the yyyymmdd integer form used throughout.
    /// </summary>
    private static int ToYyyymmdd(DateTime date)
        => date.Year * 10_000 + date.Month * 100 + date.Day;

    /// <summary>
    /// Unpacks yyyymmdd, shifts by calendar days so month and year boundaries roll over correctly,
    /// and repacks. For example, the first day of a month shifted by -1 gives the last day of the
    /// previous month. An input that is not a valid calendar date, or a shift out of DateTime
    /// range, returns the input unchanged.
    /// </summary>
    private static int ShiftYyyymmdd(int yyyymmdd, int dayDelta)
    {
        var y = yyyymmdd / 10_000;
        var m = (yyyymmdd / 100) % 100;
        var d = yyyymmdd % 100;
        try
        {
            var dt = new DateTime(y, m, d).AddDays(dayDelta);
            return dt.Year * 10_000 + dt.Month * 100 + dt.Day;
        }
        catch
        {
            return yyyymmdd;
        }
    }

    /// <summary>
    /// Bumping the generation inside the lock makes any in-flight resolve discard its result. The
    /// cached context and all three cached stores are dropped together, so the next read reopens
    /// stores for whichever version resolves next. The external callback runs after the lock is
    /// released.
    /// </summary>
    public void InvalidateVersionSnapshot()
    {
        lock (_versionSnapshotSync)
        {
            _versionSnapshotGeneration++;
            _versionSnapshot = null;
            _hotBoardStorePath = null;
            _hotBoardStore = null;
            _hotHistoryStorePath = null;
            _hotHistoryStore = null;
            _eventStorePath = null;
            _eventStore = null;
            _builtLatestBoardCache.Clear();
        }

        _invalidateBinaryHotCaches?.Invoke();
    }

    /// <summary>
    /// Latest data is usable only when the version is Ready and names a latest path. Whether that
    /// path is the binary board is checked separately.
    /// </summary>
    private static bool CanReadLatest(NavStoreVersionContext context)
    {
        return context.Availability.Kind == NavStoreAvailabilityKind.Ready
               && !string.IsNullOrWhiteSpace(context.LatestDbPath);
    }

    /// <summary>
    /// The fast path returns the cached context under the lock. Otherwise callers queue on the
    /// semaphore, recheck the cache because another caller may have filled it while they waited,
    /// and resolve while recording the current generation.
    /// </summary>
    private async Task<NavStoreVersionContext> ResolveVersionSnapshotAsync(CancellationToken cancellationToken)
    {
        while (true)
        {
            long generation;
            lock (_versionSnapshotSync)
            {
                if (_versionSnapshot is not null)
                {
                    return _versionSnapshot;
                }

                generation = _versionSnapshotGeneration;
            }

            await _versionSnapshotResolveGate.WaitAsync(cancellationToken).ConfigureAwait(false);
            try
            {
                lock (_versionSnapshotSync)
                {
                    if (_versionSnapshot is not null)
                    {
                        return _versionSnapshot;
                    }

                    generation = _versionSnapshotGeneration;
                }

                var context = await _activeVersionResolver.ResolveAsync(cancellationToken).ConfigureAwait(false);
                lock (_versionSnapshotSync)
                {
                    // An invalidation happened during ResolveAsync, so this result may describe a
                    // superseded version. continue passes through finally, releasing the gate, and
                    // loops to resolve again.
                    if (generation != _versionSnapshotGeneration)
                    {
                        continue;
                    }

                    // The cache is written only here while the gate is held, so it is still empty
                    // at this point and the freshly resolved context is stored.
                    _versionSnapshot ??= context;
                    return _versionSnapshot;
                }
            }
            finally
            {
                _versionSnapshotResolveGate.Release();
            }
        }
    }

    /// <summary>
    /// Raises OnBinaryReadFailure only for a Corrupted context, with a relative path that the
    /// repair presenter derives from the availability message.
    /// </summary>
    private void NotifyBinaryReadFailureIfCorrupted(NavStoreVersionContext context)
    {
        if (context.Availability.Kind != NavStoreAvailabilityKind.Corrupted)
        {
            return;
        }

        var relativePath = NavBinReadFailureRepairPresenter.ResolveCorruptProbeRelativePath(context.Availability.Message);
        OnBinaryReadFailure?.Invoke(relativePath);
    }

    /// <summary>
    /// Forwards the failure only when a non-blank relative path can be derived from the exception
    /// and the hinted path; otherwise nothing is reported.
    /// </summary>
    private void NotifyBinaryReadFailure(Exception exception, string? boardPathHint)
    {
        var relativePath = NavBinReadFailureRepairPresenter.TryResolveRelativePath(exception, boardPathHint);
        if (string.IsNullOrWhiteSpace(relativePath))
        {
            return;
        }

        OnBinaryReadFailure?.Invoke(relativePath);
    }

    /// <summary>
    /// History is usable only when the version is Ready and names a history directory.
    /// </summary>
    private static bool CanReadHistory(NavStoreVersionContext context)
    {
        return context.Availability.Kind == NavStoreAvailabilityKind.Ready
               && !string.IsNullOrWhiteSpace(context.HistoryDirectory);
    }

    /// <summary>
    /// Only a path ending in board.latest.bin counts as the binary board, compared
    /// case-insensitively. The collective and private sibling names do not match, and their loaders
    /// do not call this check.
    /// </summary>
    private static bool IsBinaryBoardPath(string? path)
    {
        return !string.IsNullOrWhiteSpace(path)
               && path.EndsWith("board.latest.bin", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The last path segment must be hist, compared case-insensitively. Trailing separators are
    /// trimmed first, so a directory path ending in a separator still matches.
    /// </summary>
    private static bool IsBinaryHistDirectory(string? historyDirectory)
    {
        if (string.IsNullOrWhiteSpace(historyDirectory))
        {
            return false;
        }

        var name = Path.GetFileName(historyDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
        return string.Equals(name, "hist", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Reuses the single cached store while the path matches case-insensitively; otherwise it
    /// creates a new store through the factory. It shares the version lock, so an invalidation
    /// cannot interleave with a replacement.
    /// </summary>
    private INavHotBoardStore GetHotBoardStore(string boardPath)
    {
        lock (_versionSnapshotSync)
        {
            if (_hotBoardStore is null || !string.Equals(_hotBoardStorePath, boardPath, StringComparison.OrdinalIgnoreCase))
            {
                _hotBoardStore = _hotBoardFactory!(boardPath);
                _hotBoardStorePath = boardPath;
            }

            return _hotBoardStore;
        }
    }

    /// <summary>
    /// Same single-slot caching as the board store, keyed by history directory; callers check
    /// _hotHistoryFactory before calling.
    /// </summary>
    private INavHotHistoryStore GetHotHistoryStore(string historyDirectory)
    {
        lock (_versionSnapshotSync)
        {
            if (_hotHistoryStore is null || !string.Equals(_hotHistoryStorePath, historyDirectory, StringComparison.OrdinalIgnoreCase))
            {
                _hotHistoryStore = _hotHistoryFactory!(historyDirectory);
                _hotHistoryStorePath = historyDirectory;
            }

            return _hotHistoryStore;
        }
    }

    /// <summary>
    /// Same single-slot caching for the event store, keyed by events directory; callers check
    /// _eventStoreFactory before calling.
    /// </summary>
    private INavEventStore GetEventStore(string eventsDirectory)
    {
        lock (_versionSnapshotSync)
        {
            if (_eventStore is null || !string.Equals(_eventStorePath, eventsDirectory, StringComparison.OrdinalIgnoreCase))
            {
                _eventStore = _eventStoreFactory!(eventsDirectory);
                _eventStorePath = eventsDirectory;
            }

            return _eventStore;
        }
    }
}
