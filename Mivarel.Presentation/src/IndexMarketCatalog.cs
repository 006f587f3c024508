/*
 * Keeps the current index lists in four arrays: the first three entries, the status bar list, the
 * board list and the splice list. All four are guarded by one lock and start out as built-in
 * defaults. ApplyRemoteGroups swaps in new arrays, and ResetToDefaults restores the defaults.
 * Remote groups are merged with the default board list by normalized code and sorted by
 * OrderEntries. Forced-tail codes go last in a fixed order, and the rest sort by category, A-share
 * section, SortOrder and code. Lookups strip SH/SZ/BJ prefixes and treat 000300 and 399300 as the
 * same index.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 指数行情列表与 Symbols 展示顺序的共享目录。
/// 工具栏使用 <see cref="BoardListEntries"/>（完整列表）；状态栏使用 <see cref="StatusBarEntries"/>。
/// </summary>
public static class IndexMarketCatalog
{
    /// <summary>市场窗口「全部」：强制置底可转债指数（顺序固定）。</summary>
    private static readonly string[] ForcedTailBoardCodeOrder =
    {
        "000832",
        "931078",
        "950041"
    };

    /// <summary>目录前三项（默认：上证 / 深成 / 沪深300）。</summary>
    public static IndexMarketEntry[] Entries
    {
        get
        {
            // Writers replace whole arrays instead of editing them, so the lock only has to guard
            // reading the reference. A reader gets either the old snapshot or the new one.
            lock (SyncRoot)
            {
                return _entries;
            }
        }
    }

    /// <summary>状态栏展示：上证 / 深成 / 沪深300 等（远程合并后可含其它代码）。</summary>
    public static IndexMarketEntry[] StatusBarEntries
    {
        get
        {
            // Same snapshot read as Entries. After a remote apply this is the supplied status bar
            // list as given, without merging or sorting.
            lock (SyncRoot)
            {
                return _statusBarEntries;
            }
        }
    }

    /// <summary>工具栏下拉：与市场深度「全部」同序（A 股指数 + 全球指数 + 虚拟货币等杂项）。</summary>
    public static IndexMarketEntry[] BoardListEntries
    {
        get
        {
            // Same snapshot read as Entries. After a remote apply it is the same array instance as
            // SpliceListEntries.
            lock (SyncRoot)
            {
                return _boardListEntries;
            }
        }
    }

    /// <summary>分时拼接下拉：与 <see cref="BoardListEntries"/> 同一份合并目录。</summary>
    public static IndexMarketEntry[] SpliceListEntries
    {
        get
        {
            // Same snapshot read as Entries.
            lock (SyncRoot)
            {
                return _spliceListEntries;
            }
        }
    }

    /// <summary>默认分时图指数（上证指数）。</summary>
    public static IndexMarketEntry Default => Entries[0];

    /// <summary>是否已成功应用远程目录（至少一组非空）。</summary>
    public static bool IsRemoteCatalogApplied { get; private set; }

    /// <summary>
    /// 应用远程目录：各组可独立为空（该组沿用当前数据）。状态栏组仅用于状态栏，不进入下拉列表。
    /// </summary>
    public static void ApplyRemoteGroups(
        IReadOnlyList<IndexMarketEntry>? board,
        IReadOnlyList<IndexMarketEntry>? statusBar,
        IReadOnlyList<IndexMarketEntry>? splice,
        IReadOnlyList<IndexMarketEntry>? global = null,
        IReadOnlyList<IndexMarketEntry>? valuation = null,
        IReadOnlyList<IndexMarketEntry>? industry = null)
    {
        // All swaps happen under one lock, so a reader never sees a new board list paired with old
        // first-three entries.
        lock (SyncRoot)
        {
            var hasBoard = board is { Count: > 0 };
            var hasGlobal = global is { Count: > 0 };
            var hasValuation = valuation is { Count: > 0 };
            var hasIndustry = industry is { Count: > 0 };
            // Empty groups are passed on as null so Merge skips them. The unified list is rebuilt
            // from the local defaults plus the supplied groups, not from the lists currently in
            // place.
            if (hasBoard || hasGlobal || hasValuation || hasIndustry)
            {
                var unified = MergeBoardList(
                    hasBoard ? board : null,
                    hasValuation ? valuation : null,
                    hasIndustry ? industry : null,
                    hasGlobal ? global : null);
                // The board and splice lists share one array, so later updates must keep replacing
                // it rather than changing it in place.
                _boardListEntries = unified;
                _spliceListEntries = unified;
                // The first three entries are the first three of the sorted unified list, so they
                // change whenever OrderEntries puts other codes in front.
                _entries = unified.Take(3).ToArray();
            }
            // The status bar group is copied as supplied. Its codes are not normalized or filtered
            // by ExcludedBoardCodes.
            if (statusBar is { Count: > 0 })
            {
                _statusBarEntries = statusBar.ToArray();
            }

            // The flag reflects only this call. If every group is empty, it becomes false while
            // the lists keep their earlier contents.
            IsRemoteCatalogApplied = hasBoard || hasGlobal || hasValuation || hasIndustry || statusBar is { Count: > 0 };
        }
    }

    /// <summary>
    /// Restores the shared default arrays. The board and splice lists again point to one instance.
    /// </summary>
    public static void ResetToDefaults()
    {
        lock (SyncRoot)
        {
            _entries = DefaultEntries;
            _statusBarEntries = DefaultStatusBarEntries;
            _boardListEntries = DefaultBoardListEntries;
            _spliceListEntries = DefaultBoardListEntries;
            IsRemoteCatalogApplied = false;
        }
    }

    /// <summary>市场深度「全部」：合并 board 与 global 后排序（另见 <see cref="MergeBoardList"/>）。</summary>
    public static IndexMarketEntry[] MergeAndSort(
        IReadOnlyList<IndexMarketEntry> board,
        IReadOnlyList<IndexMarketEntry> global)
    {
        // Unlike MergeBoardList, this does not start from the defaults, only trims codes without
        // stripping prefixes, and skips no excluded codes. Keys are case-insensitive, so "hsi" and
        // "HSI" collide.
        var byCode = new Dictionary<string, IndexMarketEntry>(StringComparer.OrdinalIgnoreCase);

        // This local function hides the static Merge inside this method.
        void Merge(IReadOnlyList<IndexMarketEntry> source, bool overwrite, string origin)
        {
            foreach (var e in source)
            {
                if (string.IsNullOrWhiteSpace(e.Code))
                {
                    continue;
                }

                var code = e.Code.Trim();
                // Only entries still marked AShare, which is the record's default category, are
                // passed to IndexMarketCategoryResolver.Resolve with their origin tag. Entries
                // with any other category keep it.
                var category = e.Category == IndexMarketCategory.AShare
                    ? IndexMarketCategoryResolver.Resolve(null, code, e.DisplayName, origin)
                    : e.Category;
                var normalized = e with { Code = code, Category = category };

                // With overwrite, a later duplicate replaces an earlier one. Without it, the entry
                // only fills codes that are still missing.
                if (overwrite || !byCode.ContainsKey(code))
                {
                    byCode[code] = normalized;
                }
            }
        }

        // Board runs first and overwrites, then global only adds codes that board lacks, so board
        // wins on shared codes.
        Merge(board, overwrite: true, "board");
        Merge(global, overwrite: false, "global");
        return OrderEntries(byCode.Values);
    }

    /// <summary>强制置底的可转债指数代码。</summary>
    public static bool IsForcedTailBoardCode(string? code)
    {
        // Prefixes are stripped first, so "SZ931078" also counts. The literals repeat
        // ForcedTailBoardCodeOrder, which ForcedTailRank ranks by, so both must list the same
        // codes.
        var api = NormalizeApiCode(code);
        return api is "000832" or "931078" or "950041";
    }

    /// <summary>
    /// Returns the code's position in the forced-tail order. For example, "sh931078" normalizes to
    /// "931078" and gets rank 1.
    /// </summary>
    private static int ForcedTailRank(string? code)
    {
        var api = NormalizeApiCode(code);
        for (var i = 0; i < ForcedTailBoardCodeOrder.Length; i++)
        {
            if (string.Equals(ForcedTailBoardCodeOrder[i], api, StringComparison.OrdinalIgnoreCase))
            {
                return i;
            }
        }

        // Every other code gets the same rank of 3, so this sort key does not separate them.
        return ForcedTailBoardCodeOrder.Length;
    }

    public static IndexMarketEntry[] MergeBoardList(
        IReadOnlyList<IndexMarketEntry>? board,
        IReadOnlyList<IndexMarketEntry>? valuation,
        IReadOnlyList<IndexMarketEntry>? industry,
        IReadOnlyList<IndexMarketEntry>? global)
    {
        // Keys are normalized codes compared case-insensitively. A remote "SH000016" therefore
        // replaces the default "000016".
        var byCode = new Dictionary<string, IndexMarketEntry>(StringComparer.OrdinalIgnoreCase);

        // The defaults go in first without overwriting. Each remote group then overwrites in the
        // order board, valuation, industry, global. If board and global both contain "HSI", the
        // global entry is kept.
        Merge(DefaultBoardListEntries, overwrite: false, byCode);
        Merge(board, overwrite: true, byCode);
        Merge(valuation, overwrite: true, byCode);
        Merge(industry, overwrite: true, byCode);
        Merge(global, overwrite: true, byCode);

        return OrderEntries(byCode.Values);
    }

    /// <summary>
    /// Forced-tail codes sort after everything else in their fixed order. For example, 000832 comes
    /// after BTCUSD even though it is AShare. The rest sort by the Category enum value, then
    /// ListSection for A-share only (0 for others), then SortOrder, then code as the final
    /// tie-break.
    /// </summary>
    private static IndexMarketEntry[] OrderEntries(IEnumerable<IndexMarketEntry> entries) =>
        entries
            .OrderBy(e => IsForcedTailBoardCode(e.Code) ? 1 : 0)
            .ThenBy(e => ForcedTailRank(e.Code))
            .ThenBy(e => (int)e.Category)
            .ThenBy(e => e.Category == IndexMarketCategory.AShare ? (int)e.ListSection : 0)
            .ThenBy(e => e.SortOrder)
            .ThenBy(e => e.Code, StringComparer.OrdinalIgnoreCase)
            .ToArray();

    /// <summary>
    /// Returns null for a blank code or a code found in no list.
    /// </summary>
    public static IndexMarketEntry? FindByCode(string? code)
    {
        if (string.IsNullOrWhiteSpace(code))
        {
            return null;
        }

        // Matching is done through ApiCodesMatch, so prefixed codes and either 300 code are found.
        var normalized = ResolveCatalogApiCode(code);
        lock (SyncRoot)
        {
            // The first hit wins, searching the first three, then the status bar, board and splice
            // lists. For example, "000680" is not among the default first three, so the status
            // bar's short name "科创综" is returned before the board's "科创综指".
            return _entries.FirstOrDefault(entry => ApiCodesMatch(entry.Code, normalized)) ??
                   _statusBarEntries.FirstOrDefault(entry => ApiCodesMatch(entry.Code, normalized)) ??
                   _boardListEntries.FirstOrDefault(entry => ApiCodesMatch(entry.Code, normalized)) ??
                   _spliceListEntries.FirstOrDefault(entry => ApiCodesMatch(entry.Code, normalized));
        }
    }

    /// <summary>
    /// True only for the two exact strings after trimming, using an ordinal, case-sensitive
    /// comparison.
    /// </summary>
    public static bool IsIndexMarketEntry(string? text)
    {
        var s = (text ?? string.Empty).Trim();
        return string.Equals(s, "指数", StringComparison.Ordinal)
               || string.Equals(s, "沪深指数", StringComparison.Ordinal);
    }

    /// <summary>
    /// Codes are joined as stored. An empty list gives "".
    /// </summary>
    public static string CodesCsv => string.Join(",", Entries.Select(entry => entry.Code));

    public static string BoardCodesCsv => string.Join(",", BoardListEntries.Select(entry => entry.Code));

    public static string StatusBarCodesCsv => string.Join(",", StatusBarEntries.Select(entry => entry.Code));

    /// <summary>分时拼接列表拉取用的逗号连接代码（与 <see cref="SpliceListEntries"/> 一致）。</summary>
    public static string SpliceCodesCsv => string.Join(",", SpliceListEntries.Select(entry => entry.Code));

    /// <summary>
    /// Trims, uppercases and drops a leading SH, SZ or BJ. For example, " sh000001" becomes
    /// "000001" and "hsi" becomes "HSI". Null gives "". Any code that starts with those letters
    /// loses them too.
    /// </summary>
    public static string NormalizeApiCode(string? code)
    {
        var value = (code ?? string.Empty).Trim().ToUpperInvariant();
        if (value.StartsWith("SH", StringComparison.Ordinal) ||
            value.StartsWith("SZ", StringComparison.Ordinal) ||
            value.StartsWith("BJ", StringComparison.Ordinal))
        {
            return value[2..];
        }

        return value;
    }

    /// <summary>沪深300 的两种代码（000300 与 399300）视为同一指数。</summary>
    public static string CanonicalMatchCode(string? code)
    {
        // Both 300 codes map to "399300". For example, "SH000300" becomes "000300" and then
        // "399300".
        var api = NormalizeApiCode(code);
        return api is "000300" or "399300" ? "399300" : api;
    }

    /// <summary>请求行情时沪深300 使用 399300。</summary>
    public static string ResolveCatalogApiCode(string? code)
    {
        // Only "000300" is rewritten. Prefixed input is normalized first, so "sz000300" gives
        // "399300".
        var api = NormalizeApiCode(code);
        return string.Equals(api, "000300", StringComparison.OrdinalIgnoreCase) ? "399300" : api;
    }

    /// <summary>
    /// Both sides are canonicalized, so "sh000300" matches "399300".
    /// </summary>
    public static bool ApiCodesMatch(string? a, string? b) =>
        string.Equals(CanonicalMatchCode(a), CanonicalMatchCode(b), StringComparison.OrdinalIgnoreCase);

    /// <summary>本地默认统一列表。</summary>
    private static IndexMarketEntry[] BuildDefaultUnifiedList() =>
        OrderEntries(new List<IndexMarketEntry>
        {
                new("1A0001", "上证指数", IndexMarketCategory.AShare, 10, IndexMarketListSection.AShareBroad),
                new("399001", "深证成指", IndexMarketCategory.AShare, 20, IndexMarketListSection.AShareBroad),
                new("399300", "沪深300", IndexMarketCategory.AShare, 30, IndexMarketListSection.AShareBroad),
                new("399006", "创业板指", IndexMarketCategory.AShare, 35, IndexMarketListSection.AShareBroad),
                new("000680", "科创综指", IndexMarketCategory.AShare, 40, IndexMarketListSection.AShareBroad),
                new("899050", "北证50", IndexMarketCategory.AShare, 50, IndexMarketListSection.AShareBroad),
                new("399330", "深证100", IndexMarketCategory.AShare, 60, IndexMarketListSection.AShareBroad),
                new("399005", "中小板指", IndexMarketCategory.AShare, 70, IndexMarketListSection.AShareBroad),
                new("000016", "上证50", IndexMarketCategory.AShare, 110, IndexMarketListSection.AShareBenchmark),
                new("000903", "中证A100", IndexMarketCategory.AShare, 115, IndexMarketListSection.AShareBenchmark),
                new("000905", "中证500", IndexMarketCategory.AShare, 120, IndexMarketListSection.AShareBenchmark),
                new("000852", "中证1000", IndexMarketCategory.AShare, 130, IndexMarketListSection.AShareBenchmark),
                new("000906", "中证800", IndexMarketCategory.AShare, 140, IndexMarketListSection.AShareBenchmark),
                new("000015", "红利指数", IndexMarketCategory.AShare, 150, IndexMarketListSection.AShareBenchmark),
                new("000688", "科创50", IndexMarketCategory.AShare, 160, IndexMarketListSection.AShareBenchmark),
                new("399673", "创业板50", IndexMarketCategory.AShare, 170, IndexMarketListSection.AShareBenchmark),
                new("399997", "中证白酒", IndexMarketCategory.AShare, 210, IndexMarketListSection.AShareIndustry),
                new("399808", "中证新能源", IndexMarketCategory.AShare, 220, IndexMarketListSection.AShareIndustry),
                new("399967", "中证军工", IndexMarketCategory.AShare, 230, IndexMarketListSection.AShareIndustry),
                new("399975", "证券公司", IndexMarketCategory.AShare, 240, IndexMarketListSection.AShareIndustry),
                new("399290", "创新药", IndexMarketCategory.AShare, 250, IndexMarketListSection.AShareIndustry),
                new("399811", "中证半导体", IndexMarketCategory.AShare, 260, IndexMarketListSection.AShareIndustry),
                new("399438", "国证医药", IndexMarketCategory.AShare, 270, IndexMarketListSection.AShareIndustry),
                new("000935", "中证信息", IndexMarketCategory.AShare, 280, IndexMarketListSection.AShareIndustry),
                new("HSI", "恒生指数", IndexMarketCategory.HongKong, 10),
                new("HSTECH", "恒生科技", IndexMarketCategory.HongKong, 20),
                new("HSCEI", "恒生国企", IndexMarketCategory.HongKong, 30),
                new("DJI", "道琼斯 现货", IndexMarketCategory.US, 10),
                new("IXIC", "纳斯达克 现货", IndexMarketCategory.US, 20),
                new("NDX", "纳斯达克100 现货", IndexMarketCategory.US, 25),
                new("SPX", "标普500 现货", IndexMarketCategory.US, 30),
                new("US2000", "罗素2000 现货", IndexMarketCategory.US, 35),
                new("AU", "黄金 现货", IndexMarketCategory.CommoditySpot, 10),
                new("AG", "白银 现货", IndexMarketCategory.CommoditySpot, 15),
                new("CL", "原油 现货", IndexMarketCategory.CommoditySpot, 20),
                new("DAX", "德国DAX 现货", IndexMarketCategory.NonUS, 10),
                new("EUSTX50", "欧洲斯托克50 现货", IndexMarketCategory.NonUS, 15),
                new("FTSE", "富时100 现货", IndexMarketCategory.NonUS, 20),
                new("FRA40", "法国CAC40 现货", IndexMarketCategory.NonUS, 25),
                new("N225", "日经225 现货", IndexMarketCategory.NonUS, 30),
                new("TWN", "富时台湾 现货", IndexMarketCategory.NonUS, 35),
                new("AUS200", "澳洲200 现货", IndexMarketCategory.NonUS, 40),
                new("BTCUSD", "比特币 现货", IndexMarketCategory.Crypto, 10),
                new("ETHUSD", "以太坊 现货", IndexMarketCategory.Crypto, 20),
                new("000832", "中证转债", IndexMarketCategory.AShare, 9000, IndexMarketListSection.AShareIndustry),
                new("931078", "中证转债及可交换债", IndexMarketCategory.AShare, 9010, IndexMarketListSection.AShareIndustry),
                new("950041", "中证投资级可转债及可交换债", IndexMarketCategory.AShare, 9020, IndexMarketListSection.AShareIndustry)
        });

    /// <summary>
    /// Matches the first three entries of the default board list and is used until a remote apply
    /// or reset.
    /// </summary>
    private static readonly IndexMarketEntry[] DefaultEntries =
    {
        new("1A0001", "上证指数", IndexMarketCategory.AShare, 10, IndexMarketListSection.AShareBroad),
        new("399001", "深证成指", IndexMarketCategory.AShare, 20, IndexMarketListSection.AShareBroad),
        new("399300", "沪深300", IndexMarketCategory.AShare, 30, IndexMarketListSection.AShareBroad)
    };

    /// <summary>
    /// Same codes as the board list, but with shorter display names for the status bar.
    /// </summary>
    private static readonly IndexMarketEntry[] DefaultStatusBarEntries =
    {
        new("1A0001", "上证", IndexMarketCategory.AShare, 10, IndexMarketListSection.AShareBroad),
        new("399001", "深成", IndexMarketCategory.AShare, 20, IndexMarketListSection.AShareBroad),
        new("399300", "沪深300", IndexMarketCategory.AShare, 30, IndexMarketListSection.AShareBroad),
        new("000680", "科创综", IndexMarketCategory.AShare, 40, IndexMarketListSection.AShareBroad),
        new("899050", "北证", IndexMarketCategory.AShare, 50, IndexMarketListSection.AShareBroad)
    };

    /// <summary>
    /// Static initializers run in textual order. This call relies on ForcedTailBoardCodeOrder,
    /// declared above it, already being set, and moving that array below this line would make
    /// ForcedTailRank throw.
    /// </summary>
    private static readonly IndexMarketEntry[] DefaultBoardListEntries = BuildDefaultUnifiedList();

    /// <summary>
    /// These must stay below the defaults they copy, or they would start as null. They are replaced
    /// only under SyncRoot.
    /// </summary>
    private static IndexMarketEntry[] _entries = DefaultEntries;
    private static IndexMarketEntry[] _statusBarEntries = DefaultStatusBarEntries;
    private static IndexMarketEntry[] _boardListEntries = DefaultBoardListEntries;
    private static IndexMarketEntry[] _spliceListEntries = DefaultBoardListEntries;
    /// <summary>
    /// Declared after the lists because it is first used only by the properties and methods at run
    /// time.
    /// </summary>
    private static readonly object SyncRoot = new();

    /// <summary>
    /// Checked against the normalized code, so a prefixed form of either code is dropped too.
    /// </summary>
    private static readonly HashSet<string> ExcludedBoardCodes =
        new(StringComparer.OrdinalIgnoreCase) { "M", "000011" };

    private static void Merge(
        IReadOnlyList<IndexMarketEntry>? source,
        bool overwrite,
        Dictionary<string, IndexMarketEntry> byCode)
    {
        // A missing group adds nothing.
        if (source == null)
        {
            return;
        }

        foreach (var e in source)
        {
            if (string.IsNullOrWhiteSpace(e.Code))
            {
                continue;
            }

            // Normalizing here makes dictionary keys and stored codes prefix-free and uppercase.
            var code = NormalizeApiCode(e.Code);
            if (ExcludedBoardCodes.Contains(code))
            {
                continue;
            }

            var normalized = e with { Code = code };
            // A code that IndexMarketCategoryResolver.IsKnownAshareIndexCode accepts is forced to
            // AShare whatever category it came with. It then sorts in the A-share group and uses
            // ListSection ordering.
            if (IndexMarketCategoryResolver.IsKnownAshareIndexCode(code) &&
                normalized.Category != IndexMarketCategory.AShare)
            {
                normalized = normalized with { Category = IndexMarketCategory.AShare };
            }

            // With overwrite, the later group replaces an existing entry. Without it, the entry is
            // kept only if its code is new.
            if (overwrite || !byCode.ContainsKey(code))
            {
                byCode[code] = normalized;
            }
        }
    }
}
