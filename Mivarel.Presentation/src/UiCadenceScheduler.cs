namespace Mivarel.Presentation;

/// <summary>
/// 主窗口观测 tick 的统一节流调度器（纯逻辑，仅依赖 BCL）。
/// <para>
/// 口径：
/// <list type="bullet">
///   <item><description>每个观测经 <see cref="Register"/> 注册（key + intervalProvider + onTick），各自独立 cadence。</description></item>
///   <item><description>调度器本身不 tick，由外部基础定时器周期调用 <see cref="OnBaseTick"/> 驱动。</description></item>
///   <item><description>首次触发有宽限：上次触发时间视为注册那一刻。</description></item>
///   <item><description>暂停期间 <see cref="OnBaseTick"/> 不触发任何观测，也不前进上次触发时间；已注册条目保留。</description></item>
///   <item><description>时钟回拨（now 小于上次触发时间）时不触发、不更新该观测的上次触发时间。</description></item>
///   <item><description>intervalProvider 返回 &lt;= 0 时按 1s 处理。</description></item>
///   <item><description>回调同步触发且在锁外执行；onTick 内重入 <see cref="OnBaseTick"/> 时改用新分配的列表，不覆盖外层缓冲。跨线程并发由调用方保证。</description></item>
/// </list>
/// </para>
/// </summary>
public sealed class UiCadenceScheduler
{
    // ---- 观测 key 常量 ----
    public const string KeyStatusBar = "statusbar";
    /// <summary>
    /// Keys are matched ordinally and are case-sensitive; registering the same key again replaces
    /// the earlier entry.
    /// </summary>
    public const string KeyStatusBarIndexQuotes = "statusbar-index-quotes";
    public const string KeyIndexMarket = "index-market";
    public const string KeyBoardGuzhi = "board-guzhi";
    public const string KeyFundDetailGuzhiTrend = "fund-detail-guzhi-trend";
    public const string KeyLinkMonitorAuto = "link-monitor-auto";
    public const string KeyHistManifestDiag = "hist-manifest-diag";

    /// <summary>
    /// 所有观测条目集合。Entry 含 IntervalProvider + OnTick + LastFireTickMs 三字段，
    /// 供 <see cref="CollectDue"/> 在 <see cref="_gate"/> 锁内遍历，锁外回调 onTick。
    /// </summary>
    private readonly Dictionary<string, Entry> _entries = new(StringComparer.Ordinal);

    /// <summary>
    /// 条目集合的锁。回调始终不持锁触发（防 onTick 内 Register/Unregister 的重入死锁）。
    /// </summary>
    private readonly object _gate = new();

    /// <summary>
    /// 重入标志：顶层 <see cref="OnBaseTick"/> 运行期间为 true。
    /// 重入时走 <see cref="OnBaseTickAllocating"/> 分配新列表，避免覆盖顶层的 _dueBuffer / _firedBuffer。
    /// </summary>
    private bool _ticking;

    /// <summary>
    /// 顶层 OnBaseTick 复用的到期收集列表，每次调用先清空再填充 (key, onTick)。
    /// </summary>
    private readonly List<(string Key, Action OnTick)> _dueBuffer = new(8);

    /// <summary>
    /// 顶层 OnBaseTick 复用的返回缓冲，每次调用先清空再填充已触发的 key，返回该引用（非副本）。
    /// </summary>
    private readonly List<string> _firedBuffer = new(8);

    /// <summary>
    /// 统一暂停标志。false（默认）= 正常轮询；true = OnBaseTick 整体跳过。
    /// </summary>
    public bool IsPaused { get; private set; }

    /// <summary>当前已注册观测数。注销后立即收缩；注册同 key 覆盖则不增数。</summary>
    public int SubscriberCount
    {
        // The count is read under the lock because Register and Unregister may run from inside
        // onTick callbacks.
        get
        {
            lock (_gate)
            {
                return _entries.Count;
            }
        }
    }

    /// <summary>设置暂停标志；不修改 interval 配置，也不修改上次触发时间。</summary>
    public void SetPaused(bool paused) => IsPaused = paused;

    /// <summary>
    /// 注册观测。重复注册同 key 会覆盖之前的 interval / onTick / 上次触发时间锚点。
    /// <paramref name="nowTickMs"/> 为新条目的首次锚点；不传则取 <see cref="Environment.TickCount64"/>。
    /// </summary>
    public void Register(string key, Func<TimeSpan> intervalProvider, Action onTick, long? nowTickMs = null)
    {
        // A blank key is rejected, so the dictionary never holds an empty key.
        ArgumentException.ThrowIfNullOrWhiteSpace(key);
        ArgumentNullException.ThrowIfNull(intervalProvider);
        ArgumentNullException.ThrowIfNull(onTick);

        // nowTickMs 可注入（ut 传入可控基线），未传则回落到 Environment.TickCount64。
        var lastFireAnchor = nowTickMs ?? Environment.TickCount64;

        // Re-registering resets the anchor, so an existing observation waits a full interval
        // again.
        lock (_gate)
        {
            // 首次锚点 = 注册时刻，首个到期判定从此起算。
            _entries[key] = new Entry(intervalProvider, onTick, lastFireAnchor);
        }
    }

    /// <summary>注销观测；不存在的 key 返回 false。</summary>
    public bool Unregister(string key)
    {
        lock (_gate)
        {
            return _entries.Remove(key);
        }
    }

    /// <summary>用于 ut 与运行时调试：检查指定 key 是否已注册。</summary>
    public bool Contains(string key)
    {
        lock (_gate)
        {
            return _entries.ContainsKey(key);
        }
    }

    /// <summary>
    /// 基础 cadence 的统一入口：对每个观测计算距上次触发的差值，达到 interval 时触发回调并更新上次触发时间。
    /// 返回本次实际触发回调的 key 列表（暂停期或无到期时返回空列表）。
    /// </summary>
    public IReadOnlyList<string> OnBaseTick(long nowTickMs)
    {
        // A paused tick returns before CollectDue, so no anchors move; when it resumes, overdue
        // entries fire once, not once per missed interval.
        if (IsPaused) return Array.Empty<string>();

        // onTick 回调内重入时改用新分配的列表，不覆盖顶层缓冲。
        if (_ticking) return OnBaseTickAllocating(nowTickMs);

        // _ticking is not synchronized; it protects only same-thread reentry from onTick, not
        // concurrent callers.
        _ticking = true;
        try
        {
            // 步骤1：收集到期条目到 _dueBuffer（复用 List 实例）。
            CollectDue(nowTickMs, _dueBuffer);

            // 无到期时返回共享空表，不触碰 _firedBuffer。
            if (_dueBuffer.Count == 0) return Array.Empty<string>();

            // 步骤2：清空返回缓冲，逐项 onTick 回调后填入。
            _firedBuffer.Clear();
            // A callback that throws stops the loop. Entries still in the list have already had
            // their anchors advanced, so they skip this round without firing.
            foreach (var (key, onTick) in _dueBuffer)
            {
                onTick();
                _firedBuffer.Add(key);
            }

            // The shared buffer is returned, so the caller must copy it before the next top-level
            // tick clears it.
            return _firedBuffer;
        }
        finally
        {
            _ticking = false;
        }
    }

    /// <summary>
    /// <see cref="OnBaseTick"/> 的重入分支：分配新列表执行，避免覆盖外层缓冲。
    /// </summary>
    private IReadOnlyList<string> OnBaseTickAllocating(long nowTickMs)
    {
        // A reentrant call needs its own lists because the outer loop is still iterating
        // _dueBuffer.
        var due = new List<(string Key, Action OnTick)>(8);
        CollectDue(nowTickMs, due);

        if (due.Count == 0) return Array.Empty<string>();

        var fired = new List<string>(due.Count);
        foreach (var (key, onTick) in due)
        {
            onTick();
            fired.Add(key);
        }

        return fired;
    }

    /// <summary>
    /// 收集到期的观测到 <paramref name="due"/>（先清空），并更新到期条目的 LastFireTickMs。
    /// </summary>
    private void CollectDue(long nowTickMs, List<(string Key, Action OnTick)> due)
    {
        // Clearing happens before the lock; the due list belongs to the caller and is not shared
        // with other threads.
        due.Clear();
        lock (_gate)
        {
            foreach (var kvp in _entries)
            {
                // The provider runs under the lock, so it must not call back into this scheduler
                // from another thread.
                var interval = kvp.Value.IntervalProvider();

                // interval <= 0 时按 1s 处理。
                if (interval <= TimeSpan.Zero) interval = TimeSpan.FromSeconds(1);

                // If the clock goes back, elapsed is negative and never reaches the interval of at
                // least 1s, so nothing fires and the anchor stays put.
                var elapsedMs = nowTickMs - kvp.Value.LastFireTickMs;

                // The interval is cut to whole milliseconds. Example: 1.5 s fires once 1500 ms
                // have elapsed.
                if (elapsedMs >= (long)interval.TotalMilliseconds)
                {
                    // The anchor becomes now, not the old anchor plus the interval, so late ticks
                    // push later fires back instead of catching up.
                    kvp.Value.LastFireTickMs = nowTickMs;
                    due.Add((kvp.Key, kvp.Value.OnTick));
                }
            }
        }
    }

    /// <summary>
    /// 观测条目：interval 提供器 + 回调 + 上一次触发的 tick 时间（毫秒）。
    /// </summary>
    private sealed class Entry
    {
        public Entry(Func<TimeSpan> intervalProvider, Action onTick, long lastFireTickMs)
        {
            IntervalProvider = intervalProvider;
            OnTick = onTick;
            LastFireTickMs = lastFireTickMs;
        }

        public Func<TimeSpan> IntervalProvider { get; }

        public Action OnTick { get; }

        public long LastFireTickMs { get; set; }
    }
}
