/*
 * Holds the sub-chart indicator settings: three volume moving-average slots plus integer MACD, KDJ
 * and RSI periods. The static Groups table drives generic behaviour. FindSlot locates integer
 * slots by name for Get and Set, and Set clamps each write to the slot's range. Clone copies
 * fields through each group's Copy delegate, and CacheKey joins each group's Format output. Slot
 * arrays come either from MigrateFromPeriods for the older period-list form or from NormalizeSlots
 * for clamping; both start from fresh default slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mivarel.Presentation;

/// <summary>
/// 量 MA 单槽：启用 / 周期 / 线宽 / 颜色索引 / 不透明度 / 线型。
/// </summary>
public sealed class IndexMarketVolumeMaSlot
{
    public bool Enabled { get; set; } = true;
    public int Period { get; set; } = 5;
    public double LineWidth { get; set; } = 1.0;
    /// <summary>颜色索引（归一化时截断到 0..7）。</summary>
    public int ColorIndex { get; set; } = 0;
    /// <summary>不透明度 (0,1]；默认 1.0。</summary>
    public double Opacity { get; set; } = 1.0;
    /// <summary>线型索引（归一化时截断到 0..2）。</summary>
    public int LineStyle { get; set; } = 0;

    /// <summary>
    /// Copies all six fields into a new slot, so Clone and the vma group's Copy never share slot
    /// objects between parameter objects.
    /// </summary>
    public IndexMarketVolumeMaSlot Clone() => new()
    {
        Enabled = Enabled,
        Period = Period,
        LineWidth = LineWidth,
        ColorIndex = ColorIndex,
        Opacity = Opacity,
        LineStyle = LineStyle
    };
}

/// <summary>
/// 子指标单个整数参数槽：名称、默认值、合法范围及读写访问器。
/// </summary>
public sealed class IndexMarketSubParamSlot
{
    public string Name { get; init; } = string.Empty;
    /// <summary>
    /// Default mirrors the matching property initializer; Min and Max bound what Set stores.
    /// </summary>
    public int Default { get; init; }
    public int Min { get; init; }
    public int Max { get; init; }
    /// <summary>
    /// The default delegates read 0 and ignore writes, so a slot built without them is inert.
    /// </summary>
    public Func<IndexMarketSubIndicatorParams, int> Getter { get; init; } = _ => 0;
    public Action<IndexMarketSubIndicatorParams, int> Setter { get; init; } = (_, _) => { };
}

/// <summary>
/// 子指标参数组：若干参数槽或整体参数名，附带格式化与复制闭包。
/// </summary>
public sealed class IndexMarketSubParamGroup
{
    /// <summary>
    /// Tag is the prefix before '=' in CacheKey.
    /// </summary>
    public string Tag { get; init; } = string.Empty;
    public IReadOnlyList<IndexMarketSubParamSlot> Slots { get; init; } = Array.Empty<IndexMarketSubParamSlot>();
    public IReadOnlyList<string> WholeParamNames { get; init; } = Array.Empty<string>();
    public Func<IndexMarketSubIndicatorParams, string> Format { get; init; } = _ => string.Empty;
    public Action<IndexMarketSubIndicatorParams, IndexMarketSubIndicatorParams> Copy { get; init; } = (_, _) => { };

    /// <summary>
    /// 组内全部参数名（Slots[*].Name + WholeParamNames）。
    /// </summary>
    public IReadOnlyList<string> ParamNames =>
        Slots.Select(s => s.Name).Concat(WholeParamNames).ToArray();
}

/// <summary>
/// 副图指标参数对象：量 MA 3 槽 + MACD / KDJ / RSI 参数。
/// </summary>
public sealed class IndexMarketSubIndicatorParams
{
    /// <summary>
    /// One shared instance holding every default; its properties remain settable.
    /// </summary>
    public static IndexMarketSubIndicatorParams Default { get; } = new();

    /// <summary>4 组参数：vma / macd / kdj / rsi。</summary>
    public static IReadOnlyList<IndexMarketSubParamGroup> Groups { get; } = new[]
    {
        // vma：VolumeMaSlots 整体参数，每槽格式为 启用,周期,线宽,颜色索引
        new IndexMarketSubParamGroup
        {
            // Format writes only Enabled, Period, LineWidth and ColorIndex, so changes to Opacity
            // or LineStyle leave the cache key unchanged. Default slots give
            // 1,5,1,0;1,10,1,1;1,20,1,2.
            Tag = "vma",
            WholeParamNames = new[] { "VolumeMaSlots" },
            Format = p => string.Join(';', p.VolumeMaSlots.Select(s => $"{(s.Enabled ? 1 : 0)},{s.Period},{s.LineWidth:0.##},{s.ColorIndex}")),
            Copy = (src, dst) => dst.VolumeMaSlots = src.VolumeMaSlots.Select(s => s.Clone()).ToArray()
        },
        // macd：3 个参数槽
        new IndexMarketSubParamGroup
        {
            Tag = "macd",
            Slots = new[]
            {
                new IndexMarketSubParamSlot { Name = "MacdFast", Default = 12, Min = 2, Max = 100,
                    Getter = p => p.MacdFast, Setter = (p, v) => p.MacdFast = v },
                new IndexMarketSubParamSlot { Name = "MacdSlow", Default = 26, Min = 3, Max = 250,
                    Getter = p => p.MacdSlow, Setter = (p, v) => p.MacdSlow = v },
                new IndexMarketSubParamSlot { Name = "MacdSignal", Default = 9, Min = 2, Max = 100,
                    Getter = p => p.MacdSignal, Setter = (p, v) => p.MacdSignal = v }
            },
            Format = p => $"{p.MacdFast},{p.MacdSlow},{p.MacdSignal}",
            Copy = (src, dst) => { dst.MacdFast = src.MacdFast; dst.MacdSlow = src.MacdSlow; dst.MacdSignal = src.MacdSignal; }
        },
        // kdj：3 个参数槽
        new IndexMarketSubParamGroup
        {
            Tag = "kdj",
            Slots = new[]
            {
                new IndexMarketSubParamSlot { Name = "KdjPeriod", Default = 9, Min = 2, Max = 100,
                    Getter = p => p.KdjPeriod, Setter = (p, v) => p.KdjPeriod = v },
                new IndexMarketSubParamSlot { Name = "KdjKSmooth", Default = 3, Min = 1, Max = 50,
                    Getter = p => p.KdjKSmooth, Setter = (p, v) => p.KdjKSmooth = v },
                new IndexMarketSubParamSlot { Name = "KdjDSmooth", Default = 3, Min = 1, Max = 50,
                    Getter = p => p.KdjDSmooth, Setter = (p, v) => p.KdjDSmooth = v }
            },
            Format = p => $"{p.KdjPeriod},{p.KdjKSmooth},{p.KdjDSmooth}",
            Copy = (src, dst) => { dst.KdjPeriod = src.KdjPeriod; dst.KdjKSmooth = src.KdjKSmooth; dst.KdjDSmooth = src.KdjDSmooth; }
        },
        // rsi：1 个参数槽
        new IndexMarketSubParamGroup
        {
            Tag = "rsi",
            Slots = new[]
            {
                new IndexMarketSubParamSlot { Name = "RsiPeriod", Default = 14, Min = 2, Max = 250,
                    Getter = p => p.RsiPeriod, Setter = (p, v) => p.RsiPeriod = v }
            },
            Format = p => $"{p.RsiPeriod}",
            Copy = (src, dst) => dst.RsiPeriod = src.RsiPeriod
        }
    };

    /// <summary>
    /// 按槽名取值；槽名未登记时抛出 ArgumentOutOfRangeException。
    /// </summary>
    public int Get(string slotName) =>
        (FindSlot(slotName) ?? throw new ArgumentOutOfRangeException(nameof(slotName), slotName,
            IndexMarketSubIndicatorParamsCopyPresenter.UnregisteredSlot)).Getter(this);

    /// <summary>
    /// Writes go through the slot's clamp, unlike the plain property setters: Set("MacdFast", 1)
    /// stores 2 and Set("RsiPeriod", 300) stores 250.
    /// </summary>
    public void Set(string slotName, int value)
    {
        var slot = FindSlot(slotName) ?? throw new ArgumentOutOfRangeException(nameof(slotName), slotName,
            IndexMarketSubIndicatorParamsCopyPresenter.UnregisteredSlot);
        slot.Setter(this, Math.Clamp(value, slot.Min, slot.Max));
    }

    /// <summary>
    /// Searches the slots of every group in order with case-sensitive matching. "VolumeMaSlots" is
    /// a whole-group name, not a slot, so it returns null and Get or Set throw.
    /// </summary>
    public static IndexMarketSubParamSlot? FindSlot(string name)
        => Groups.SelectMany(g => g.Slots).FirstOrDefault(s => s.Name == name);

    /// <summary>
    /// Each field is copied only through a group's Copy delegate, so a property that no group
    /// copies keeps its default in the clone.
    /// </summary>
    public IndexMarketSubIndicatorParams Clone()
    {
        var clone = new IndexMarketSubIndicatorParams();
        foreach (var g in Groups) g.Copy(this, clone);
        return clone;
    }

    /// <summary>
    /// Replaces the array with fresh default slots instead of editing the existing slot objects.
    /// </summary>
    public void ResetVolumeMaSlotsToDefault()
    {
        VolumeMaSlots = CreateDefaultVolumeMaSlots();
    }

    /// <summary>
    /// These defaults match the Default values registered in Groups.
    /// </summary>
    public IndexMarketVolumeMaSlot[] VolumeMaSlots { get; set; } = CreateDefaultVolumeMaSlots();
    public int MacdFast { get; set; } = 12;
    public int MacdSlow { get; set; } = 26;
    public int MacdSignal { get; set; } = 9;
    public int KdjPeriod { get; set; } = 9;
    public int KdjKSmooth { get; set; } = 3;
    public int KdjDSmooth { get; set; } = 3;
    public int RsiPeriod { get; set; } = 14;

    /// <summary>
    /// 已启用且周期 ≥ 2 的量 MA 周期；赋值时按旧格式周期数组迁移为 3 槽。
    /// </summary>
    public int[] VolumeMaPeriods
    {
        // Builds a new array on each read; for slots (on, 5), (off, 10), (on, 1) it returns [5].
        get => VolumeMaSlots.Where(s => s.Enabled && s.Period >= 2).Select(s => s.Period).ToArray();
        // Assigning rebuilds all three slots from defaults, so existing line widths, colours,
        // opacity and line style are lost.
        set => VolumeMaSlots = MigrateFromPeriods(value);
    }

    /// <summary>
    /// Returns new slot objects on every call, so callers may change them freely.
    /// </summary>
    public static IndexMarketVolumeMaSlot[] CreateDefaultVolumeMaSlots() => new[]
    {
        // MA1: 5 日
        new IndexMarketVolumeMaSlot { Enabled = true, Period = 5, LineWidth = 1.0, ColorIndex = 0 },
        // MA2: 10 日
        new IndexMarketVolumeMaSlot { Enabled = true, Period = 10, LineWidth = 1.0, ColorIndex = 1 },
        // MA3: 20 日
        new IndexMarketVolumeMaSlot { Enabled = true, Period = 20, LineWidth = 1.0, ColorIndex = 2 },
    };

    /// <summary>
    /// 旧格式周期数组 → 3 槽：入参为 null / 空 / 无合法周期（2..500）时返回默认槽；
    /// 否则去重后取前 3 个依次填入并启用，其余槽禁用（保留默认周期）。
    /// </summary>
    public static IndexMarketVolumeMaSlot[] MigrateFromPeriods(int[] periods)
    {
        var def = CreateDefaultVolumeMaSlots();
        if (periods == null || periods.Length == 0) return def;
        // Example: [600, 7] keeps only 7, so slot 1 becomes period 7. Slots 2 and 3 keep 10 and 20
        // but are disabled, and the default widths and colour indices stay.
        var valid = periods.Where(p => p >= 2 && p <= 500).Distinct().Take(3).ToArray();
        if (valid.Length == 0) return def;
        for (int i = 0; i < def.Length; i++)
        {
            if (i < valid.Length)
            {
                def[i].Enabled = true;
                def[i].Period = valid[i];
            }
            else
            {
                def[i].Enabled = false; // 未填槽保持默认周期但不显示
            }
        }
        return def;
    }

    /// <summary>
    /// 槽位归一化：越界值截断（周期 2..500、线宽 0.5..6、颜色 0..7、线型 0..2），
    /// 不透明度不在 (0,1] 时回退 1.0；最多处理 3 槽，缺少的槽取默认值。
    /// </summary>
    public static IndexMarketVolumeMaSlot[] NormalizeSlots(IndexMarketVolumeMaSlot[]? slots)
    {
        var def = CreateDefaultVolumeMaSlots();
        // Only the first three input slots are read; extra slots are dropped and missing ones stay
        // default.
        if (slots == null || slots.Length == 0) return def;
        for (int i = 0; i < def.Length && i < slots.Length; i++)
        {
            var src = slots[i];
            // Each output is a new object, so the caller's slots are not modified; for example,
            // Period 1 becomes 2 and Opacity 0 becomes 1.0.
            def[i] = new IndexMarketVolumeMaSlot
            {
                Enabled = src.Enabled,
                Period = Math.Clamp(src.Period, 2, 500),
                LineWidth = src.LineWidth is < 0.5 ? 0.5 : (src.LineWidth > 6.0 ? 6.0 : src.LineWidth),
                ColorIndex = Math.Clamp(src.ColorIndex, 0, 7),
                Opacity = src.Opacity is > 0 and <= 1.0 ? src.Opacity : 1.0,
                LineStyle = Math.Clamp(src.LineStyle, 0, 2)
            };
        }
        return def;
    }

    /// <summary>由各组「Tag=格式化参数」以 '|' 拼接而成的缓存键。</summary>
    public string CacheKey() =>
        string.Join('|', Groups.Select(group => $"{group.Tag}={group.Format(this)}"));
}

/// <summary>
/// 参数槽未登记时的提示文案。
/// </summary>
public static class IndexMarketSubIndicatorParamsCopyPresenter
{
    /// <summary>
    /// Evaluated on every access, passing a message key and a Chinese fallback text to
    /// UiMessages.Get.
    /// </summary>
    public static string UnregisteredSlot => Mivarel.Application.Ui.UiMessages.Get(
        "IndexMarketSubIndicatorParamsUnregisteredSlot", "未登记的参数槽");
}
