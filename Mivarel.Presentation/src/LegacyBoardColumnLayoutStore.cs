namespace Mivarel.Presentation;

/// <summary>
/// Per-column widths for the legacy 大盘 (board) grid; metric columns provide horizontal scroll.
/// Mirrors legacy <c>LvColumnDataGrid::initColWidth</c> column defaults as a static table (Avalonia has no runtime WM_USER.39 metrics source).
/// <para>
/// 遗留大盘网格的每列宽度；指标列提供横向滚动。
/// 以静态表镜像遗留 <c>LvColumnDataGrid::initColWidth</c> 的列默认值（Avalonia 无 WM_USER.39 运行时度量源）。
/// </para>
/// </summary>
public sealed class LegacyBoardColumnLayoutStore
{
    /// <summary>
    /// Matches legacy initColWidth order for the first 42 grid columns, plus a trailing 80-dp empty column.
    /// 与前 42 个网格列的遗留顺序一致，加上末尾 80 dp 空白列。
    /// Indices 0–40 are metric columns; index 41 is the trailing Pad column (46 indices total in the WPF project).
    /// 索引 0–40 为指标列；索引 41 为末尾 Pad 列（WPF 项目共 46 个索引）。
    /// </summary>
    public static readonly IReadOnlyList<LegacyBoardColumnSpec> DefaultColumns = new[]
    {
        new LegacyBoardColumnSpec("No", 54, true),
        new LegacyBoardColumnSpec("Code", 82, true),
        new LegacyBoardColumnSpec("Name", 232, true),
        new LegacyBoardColumnSpec("Type", 80, false),
        new LegacyBoardColumnSpec("Date", 96, false),
        new LegacyBoardColumnSpec("Nav", 78, false),
        new LegacyBoardColumnSpec("Acc", 78, false),
        new LegacyBoardColumnSpec("Rise", 72, false),
        new LegacyBoardColumnSpec("RisePct", 72, false),
        new LegacyBoardColumnSpec("CatRank", 100, false),
        new LegacyBoardColumnSpec("AllRank", 100, false),
        new LegacyBoardColumnSpec("PrevDate", 100, false),
        new LegacyBoardColumnSpec("PrevNav", 78, false),
        new LegacyBoardColumnSpec("PrevAcc", 78, false),
        new LegacyBoardColumnSpec("Week", 96, false),
        new LegacyBoardColumnSpec("WeekRank", 100, false),
        new LegacyBoardColumnSpec("WeekAll", 100, false),
        new LegacyBoardColumnSpec("Month", 72, false),
        new LegacyBoardColumnSpec("MonthRank", 100, false),
        new LegacyBoardColumnSpec("MonthAll", 100, false),
        new LegacyBoardColumnSpec("Quarter", 72, false),
        new LegacyBoardColumnSpec("QuarterRank", 100, false),
        new LegacyBoardColumnSpec("QuarterAll", 100, false),
        new LegacyBoardColumnSpec("HalfYear", 72, false),
        new LegacyBoardColumnSpec("HalfYearRank", 100, false),
        new LegacyBoardColumnSpec("HalfYearAll", 100, false),
        new LegacyBoardColumnSpec("Year", 72, false),
        new LegacyBoardColumnSpec("YearRank", 100, false),
        new LegacyBoardColumnSpec("YearAll", 100, false),
        new LegacyBoardColumnSpec("ThisYear", 72, false),
        new LegacyBoardColumnSpec("ThisYearRank", 100, false),
        new LegacyBoardColumnSpec("ThisYearAll", 100, false),
        new LegacyBoardColumnSpec("TwoYear", 72, false),
        new LegacyBoardColumnSpec("TwoYearRank", 100, false),
        new LegacyBoardColumnSpec("TwoYearAll", 100, false),
        new LegacyBoardColumnSpec("ThreeYear", 72, false),
        new LegacyBoardColumnSpec("ThreeYearRank", 100, false),
        new LegacyBoardColumnSpec("ThreeYearAll", 100, false),
        new LegacyBoardColumnSpec("FiveYear", 72, false),
        new LegacyBoardColumnSpec("FiveYearRank", 100, false),
        new LegacyBoardColumnSpec("FiveYearAll", 100, false),
        new LegacyBoardColumnSpec("Since", 84, false),
        new LegacyBoardColumnSpec("SinceRank", 108, false),
        new LegacyBoardColumnSpec("SinceAll", 108, false),
        new LegacyBoardColumnSpec("Pad", 80, false),
    };

    /// <summary>
    /// Store indices 0-2 (No, Code, Name) are the fixed columns; metric store indices start at 3.
    /// </summary>
    public const int FixedColumnCount = 3;
    /// <summary>
    /// 41 metric grid indices map to store indices 3-43 (Type through SinceAll), so metric grid
    /// index 41 would be Pad, which falls outside this range.
    /// </summary>
    public const int MetricsColumnCount = 41;

    /// <summary>Trailing 80-dp Pad column index in <see cref="DefaultColumns"/> (WPF <c>LvFundItem.GetDefaultColumnWidth</c> index 44). The last column only — no 80-dp gap before it. / <see cref="DefaultColumns"/> 中末尾 80 dp Pad 索引（WPF <c>LvFundItem.GetDefaultColumnWidth</c> 索引 44）。仅末列；前面不加 gap。WPF <c>Grid.GetColumn</c> 42…43 are gap columns; 44 is the last data column.</summary>
    public const int PadColumnIndex = 44;

    /// <summary>
    /// Equals the sum of the fixed defaults: 54 + 82 + 232 = 368.
    /// </summary>
    public const double DefaultFixedColumnsWidth = 368;

    /// <summary>
    /// Default width for money <c>Nav</c> / <c>PrevNav</c> columns (legacy ShowMoney pad).
    /// 理财 <c>Nav</c> / <c>PrevNav</c> 列的默认宽度（遗留 ShowMoney 补偿）。
    /// </summary>
    public const double MoneyNavColumnWidth = 96;

    /// <summary>
    /// Default width for money <c>Acc</c> / <c>PrevAcc</c> columns (WPF fixed-width pad).
    /// 理财 <c>Acc</c> / <c>PrevAcc</c> 列的默认宽度（WPF 固定宽度补偿）。
    /// </summary>
    public const double MoneyAccColumnWidth = 112;

    /// <summary>
    /// Sums every non-fixed default, Pad included, unlike the effective sum, which covers only the
    /// 41 metric indices.
    /// </summary>
    public static double DefaultMetricsContentWidth { get; } = DefaultColumns.Skip(FixedColumnCount).Sum(c => c.DefaultWidth);

    private static Dictionary<string, int> BuildKeyToStoreIndex()
    {
        var map = new Dictionary<string, int>(DefaultColumns.Count, StringComparer.Ordinal);
        for (var i = 0; i < DefaultColumns.Count; i++)
            map[DefaultColumns[i].Key] = i;
        return map;
    }

    /// <summary>
    /// Declared after DefaultColumns so the table exists when this static initializer runs.
    /// </summary>
    private static readonly Dictionary<string, int> KeyToStoreIndex = BuildKeyToStoreIndex();

    public static bool TryGetColumnIndex(string key, out int columnIndex) =>
        KeyToStoreIndex.TryGetValue(key, out columnIndex);

    private readonly double[] _widths;

    public LegacyBoardColumnLayoutStore()
    {
        _widths = DefaultColumns.Select(c => c.DefaultWidth).ToArray();
    }

    public event Action? WidthsChanged;

    public int ColumnCount => _widths.Length;

    /// <summary>
    /// Out-of-range indices give an empty key, which matches no key rule in the width logic.
    /// </summary>
    public static string GetKey(int columnIndex)
    {
        if (columnIndex < 0 || columnIndex >= DefaultColumns.Count)
            return string.Empty;
        return DefaultColumns[columnIndex].Key;
    }

    /// <summary>
    /// Converts metric-only grid index (0–<see cref="MetricsColumnCount"/>−1) to store index (3+).
    /// 将仅指标的网格索引 (0–<see cref="MetricsColumnCount"/>−1) 转为存储索引 (3+)。
    /// </summary>
    public static int MetricsGridIndexToStoreIndex(int metricsGridIndex) => FixedColumnCount + metricsGridIndex;

    /// <summary>
    /// Converts store index (3+) to metric-only grid index (0–<see cref="MetricsColumnCount"/>−1).
    /// 将存储索引 (3+) 转为仅指标的网格索引 (0–<see cref="MetricsColumnCount"/>−1)。
    /// </summary>
    public static int StoreIndexToMetricsGridIndex(int storeIndex) => storeIndex - FixedColumnCount;

    public double GetWidth(int columnIndex)
    {
        if (columnIndex < 0 || columnIndex >= _widths.Length)
            return 0;
        return _widths[columnIndex];
    }

    public void SetWidth(int columnIndex, double width)
    {
        if (columnIndex < 0 || columnIndex >= _widths.Length)
            return;

        // Widths below 48 are raised to 48; changes under 0.5 are ignored so small drag jitter
        // does not raise WidthsChanged.
        var clamped = Math.Max(48, width);
        if (Math.Abs(_widths[columnIndex] - clamped) < 0.5)
            return;

        _widths[columnIndex] = clamped;
        WidthsChanged?.Invoke();
    }

    public double FixedColumnsWidth
    {
        get
        {
            double sum = 0;
            for (var i = 0; i < FixedColumnCount; i++)
                sum += _widths[i];
            return sum;
        }
    }

    public double RawMetricsContentWidth
    {
        get
        {
            double sum = 0;
            for (var i = FixedColumnCount; i < _widths.Length; i++)
                sum += _widths[i];
            return sum;
        }
    }

    /// <summary>
    /// Always raises WidthsChanged, even when the widths were already at their defaults.
    /// </summary>
    public void ResetToDefaults()
    {
        for (var i = 0; i < DefaultColumns.Count; i++)
            _widths[i] = DefaultColumns[i].DefaultWidth;
        WidthsChanged?.Invoke();
    }

    /// <summary>
    /// GuZhi (估值) mode: date header / banner row is blank — collapse date-dependent metric columns
    /// only (<c>Date</c> … <c>SinceAll</c>). User-configured widths are preserved and restored when
    /// leaving GuZhi. <c>Rise</c> / <c>RisePct</c> stay at stored width (WPF widths bound to
    /// <c>s_curColWidth</c> are not reset; compensation uses <c>s_columeLengths</c> via
    /// <c>getGridWidth</c> at key index 11).
    /// 估值模式：日期表头/banner 行为空 — 仅收起依赖日期的指标列（<c>Date</c> … <c>SinceAll</c>）。
    /// 用户配置的宽度保留，离开估值模式时恢复。<c>Rise</c> / <c>RisePct</c> 保持已存宽度（WPF 绑定
    /// <c>s_curColWidth</c> 的列宽不被重置；补偿使用 <c>s_columeLengths</c> 经 <c>getGridWidth</c>，
    /// 键索引 11）。
    /// </summary>
    public static bool IsGuZhiCollapsedColumn(string key) => key switch
    {
        "Date" or "Year" or "PrevDate" or "MonthAll" or "HalfYear" or "YearRank" or "ThisYear"
            or "FiveYear" or "SinceAll" or "WeekAll" or "Quarter" or "YearAll" or "TwoYear"
            or "Month" or "Since" or "MonthRank" or "ThreeYear" or "SinceRank" or "QuarterRank"
            or "HalfYearAll" or "ThisYearAll" or "TwoYearRank" or "FiveYearAll" or "QuarterAll"
            or "TwoYearAll" or "HalfYearRank" or "ThisYearRank" or "ThreeYearAll" or "FiveYearRank"
            or "ThreeYearRank" or "Week" or "WeekRank" => true,
        _ => false,
    };

    /// <summary>
    /// Effective metric column width (Rise/RisePct/Nav/Acc/Pad compensation and GuZhi collapse).
    /// 有效指标列宽度（Rise/RisePct/Nav/Acc/Pad 补偿及估值模式收起）。
    /// </summary>
    public static double GetEffectiveMetricsColumnWidth(
        int metricsGridIndex,
        bool guzhi,
        bool money,
        LegacyBoardColumnLayoutStore store)
    {
        if (metricsGridIndex < 0 || metricsGridIndex >= MetricsColumnCount)
            return 0;

        var storeIndex = MetricsGridIndexToStoreIndex(metricsGridIndex);
        var key = GetKey(storeIndex);
        var stored = store.GetWidth(storeIndex);

        // Money rules run before the GuZhi check, so Nav/Acc get fixed widths and Rise/RisePct are
        // hidden even in GuZhi mode.
        if (money && (key == "Rise" || key == "RisePct"))
            return 0;

        if (money && (key == "Nav" || key == "PrevNav"))
            return MoneyNavColumnWidth;

        if (money && (key == "Acc" || key == "PrevAcc"))
            return MoneyAccColumnWidth;

        if (guzhi && IsGuZhiCollapsedColumn(key))
            return 0;

        // In money mode Pad takes the stored Rise and RisePct widths so the total width stays the
        // same: defaults 80 + 72 + 72 = 224. This never runs inside
        // SumEffectiveMetricsContentWidth, since Pad lies outside the 41 metric indices.
        if (money && key == "Pad")
        {
            return stored
                   + store.GetWidth(MetricsGridIndexToStoreIndex(MetricsGridIndexFromKey("Rise")))
                   + store.GetWidth(MetricsGridIndexToStoreIndex(MetricsGridIndexFromKey("RisePct")));
        }

        return stored;
    }

    /// <summary>
    /// Sum of effective metric column widths for horizontal scroll range.
    /// 指标列有效宽度之和，用于横向滚动范围。
    /// </summary>
    public double SumEffectiveMetricsContentWidth(bool guzhi, bool money)
    {
        double sum = 0;
        for (var i = 0; i < MetricsColumnCount; i++)
            sum += GetEffectiveMetricsColumnWidth(i, guzhi, money, this);
        return sum;
    }

    /// <summary>Metrics grid index for a column key, or -1. / 列键对应的指标网格索引，或 -1。</summary>
    public static int MetricsGridIndexFromKey(string key)
    {
        if (!TryGetColumnIndex(key, out var storeIndex))
            return -1;
        var metricsIdx = StoreIndexToMetricsGridIndex(storeIndex);
        // Fixed columns map to negative indices and Pad maps to 41; both give -1.
        return metricsIdx >= 0 && metricsIdx < MetricsColumnCount ? metricsIdx : -1;
    }
}

public sealed record LegacyBoardColumnSpec(string Key, double DefaultWidth, bool IsFixed);
