using System.Threading;

namespace Mivarel.Presentation;

/// <summary>
/// 指数行情浏览：加载代号与 index/board 近期加载戳。
/// 仅跟踪加载代号与节流时间，不包含筛选等业务专属状态。
/// 除 LoadGeneration 使用原子读写外，其余成员均在 UI 线程读写。
/// </summary>
public sealed class IndexMarketBrowseLoadState {
    private int _loadGeneration;

    /// <summary>
    /// 异步加载代号。UI 线程读写；加载线程内递增。
    /// </summary>
    public int LoadGeneration {
        // Volatile access lets a loader thread see the newest value through the property; bumps go
        // through Interlocked instead.
        get => Volatile.Read(ref _loadGeneration);
        set => Volatile.Write(ref _loadGeneration, value);
    }

    /// <summary>
    /// 上次 index 浏览加载完成的时间戳（Ticks）。UI 线程读写。
    /// </summary>
    public long IndexBrowseLastLoadTick { get; set; }

    /// <summary>
    /// 上次 board 浏览加载完成的时间戳（Ticks）。UI 线程读写。
    /// </summary>
    public long ListedBrowseLastLoadTick { get; set; }

    /// <summary>
    /// 行业、概念板块预热是否完成。UI 线程读写。
    /// </summary>
    public bool IndustryBoardWarmDone { get; set; }

    /// <summary>
    /// 递增加载代号并返回新值。
    /// </summary>
    public int BumpLoadGeneration() {
        return Interlocked.Increment(ref _loadGeneration);
    }

    /// <summary>
    /// 判断指定的加载结果是否属于当前代号。生成号不匹配时应丢弃。
    /// </summary>
    public bool MatchesLoadGeneration(int generation) {
        // A bump or Clear after a load starts makes that load's result stale.
        return generation == LoadGeneration;
    }

    /// <summary>
    /// 重置所有状态为初始值；加载代号则递增，使未完成的加载失效。
    /// </summary>
    public void Clear() {
        // Bumping instead of resetting keeps any generation captured before Clear from matching again.
        BumpLoadGeneration();
        IndexBrowseLastLoadTick = 0;
        ListedBrowseLastLoadTick = 0;
        IndustryBoardWarmDone = false;
    }
}
