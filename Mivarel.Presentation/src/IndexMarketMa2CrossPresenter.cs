/*
 * Computes the data behind the two-moving-average cross overlay: default settings, marker sizes
 * derived from the bar slot width, the fast and slow series, value and title text, bull/bear fill
 * bands and cross markers. ComputeLeg builds each leg's series from the same closes.
 * BuildFillSegments and BuildCrossMarkers then walk the two series index by index, so both must
 * cover the same bars; they use only the shorter length and skip non-finite values.
 */
using System.Collections.Generic;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>2MA 交叉：双均线配置、交叉点、填充串联（逻辑在 Presentation）。</summary>
public static class IndexMarketMa2CrossPresenter
{
    public const int DefaultFastPeriod = 5;
    public const int DefaultSlowPeriod = 10;
    public const int DefaultMaxVisibleMarkers = 4;

    /// <summary>圆标侧箭头相对 bar 槽宽。</summary>
    public const double MarkerSideSlotFactor = 0.95;

    public const double MarkerSideMinPx = 12;
    public const double MarkerSideMaxPx = 22;

    /// <summary>两圆标之间的留白。</summary>
    public const double MarkerGapSlotFactor = 0.28;

    public const double MarkerGapMinPx = 4;
    public const double MarkerGapMaxPx = 9;

    /// <summary>
    /// Both legs start as hidden SMAs with periods 5 and 10 and color indexes 0 and 1. The feature
    /// itself starts disabled, with the Soft sound scheme.
    /// </summary>
    public static IndexMarketMa2CrossState CreateDefault() => new()
    {
        Enabled = false,
        SoundScheme = IndexMarketMa2CrossSoundScheme.Soft,
        Fast = new IndexMarketMa2CrossLeg
        {
            Period = DefaultFastPeriod,
            UseEma = false,
            Visible = false,
            ColorIndex = 0,
            LineWidth = 1,
            Opacity = 1,
            LineStyle = 0
        },
        Slow = new IndexMarketMa2CrossLeg
        {
            Period = DefaultSlowPeriod,
            UseEma = false,
            Visible = false,
            ColorIndex = 1,
            LineWidth = 1,
            Opacity = 1,
            LineStyle = 0
        }
    };

    /// <summary>
    /// Scales with the slot width but stays within 12 to 22 px. A slot of 10 gives 9.5, which is
    /// raised to 12; a slot of 30 gives 28.5, which is capped at 22.
    /// </summary>
    public static double ResolveMarkerSide(double slotWidth) =>
        System.Math.Clamp(slotWidth * MarkerSideSlotFactor, MarkerSideMinPx, MarkerSideMaxPx);

    /// <summary>
    /// Uses the same clamp within 4 to 9 px, so a slot of 20 gives 5.6.
    /// </summary>
    public static double ResolveMarkerGap(double slotWidth) =>
        System.Math.Clamp(slotWidth * MarkerGapSlotFactor, MarkerGapMinPx, MarkerGapMaxPx);

    /// <summary>与主图 MA/EMA 同源：整段 closes 上算 SMA 或 EMA。</summary>
    public static double[] ComputeLeg(IReadOnlyList<double> closes, IndexMarketMa2CrossLeg? leg)
    {
        // A missing leg, no closes or a period below 1 yield an empty array, which FormatValueAt
        // then shows as "---".
        if (leg is null || closes.Count == 0 || leg.Period < 1)
            return System.Array.Empty<double>();
        return leg.UseEma
            ? IndexMarketIndicatorEngine.ComputeEma(closes, leg.Period)
            : IndexMarketCandleMapper.ComputeSma(closes, leg.Period);
    }

    /// <summary>
    /// Role "Fast" with an EMA of period 12 gives "Fast EMA12".
    /// </summary>
    public static string FormatLegTitle(IndexMarketMa2CrossLeg leg, string role)
    {
        var kind = leg.UseEma ? "EMA" : "SMA";
        return $"{role} {kind}{leg.Period}";
    }

    /// <summary>纯文案模式：与主图「MACD」类板眉一致。</summary>
    public static string FormatGroupTitle() => "2MA CROSS";

    public static string FormatValueAt(IReadOnlyList<double>? series, int absoluteIndex)
    {
        // Out-of-range indexes and NaN or infinite values show "---". Other values use two
        // decimals in the invariant culture, so 3012.456 prints as "3012.46" in any locale.
        if (series is null || absoluteIndex < 0 || absoluteIndex >= series.Count ||
            !double.IsFinite(series[absoluteIndex]))
            return "---";
        return series[absoluteIndex].ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>十字光标 Hover 时某一根 K 线在 Fast/Slow 上的数值（与主图 MA/EMA 叠加同一取值口径）。</summary>
    public static (string fast, string slow) FormatPairValuesAt(
        IReadOnlyList<double> fast,
        IReadOnlyList<double> slow,
        int absoluteIndex) =>
        (FormatValueAt(fast, absoluteIndex), FormatValueAt(slow, absoluteIndex));

    /// <summary>按 fast≥slow 把同一段 bar 串成填充区域（不连续区间分多段）。</summary>
    public static List<IndexMarketMa2CrossFillSegment> BuildFillSegments(
        IReadOnlyList<double> fast,
        IReadOnlyList<double> slow)
    {
        var list = new List<IndexMarketMa2CrossFillSegment>();
        var n = System.Math.Min(fast.Count, slow.Count);
        var i = 0;
        while (i < n)
        {
            // A non-finite pair ends a run, so a gap in either series splits a band into separate
            // segments.
            if (!IsFinitePair(fast[i], slow[i]))
            {
                i++;
                continue;
            }

            // Equality counts as bull, matching the >= used in the run test.
            var bull = fast[i] >= slow[i];
            var start = i;
            i++;
            while (i < n && IsFinitePair(fast[i], slow[i]) && (fast[i] >= slow[i]) == bull)
                i++;

            var end = i - 1;
            // Single-bar runs are dropped. For fast [1,2,3,1] and slow [2,1,1,2], bars 0 and 3 are
            // lone bear bars, which leaves one Bull segment from 1 to 2.
            if (end > start)
            {
                list.Add(new IndexMarketMa2CrossFillSegment(
                    start,
                    end,
                    bull ? IndexMarketMa2CrossBandKind.Bull : IndexMarketMa2CrossBandKind.Bear));
            }
        }

        return list;
    }

    public static List<IndexMarketMa2CrossMarker> BuildCrossMarkers(
        IReadOnlyList<double> fast,
        IReadOnlyList<double> slow,
        int maxVisible = DefaultMaxVisibleMarkers)
    {
        var list = new List<IndexMarketMa2CrossMarker>();
        var n = System.Math.Min(fast?.Count ?? 0, slow?.Count ?? 0);
        // The loop starts at 1 because each test compares bar i with bar i-1. A null series gives
        // n = 0 and no markers.
        for (var i = 1; i < n; i++)
        {
            if (!IsFinitePair(fast![i - 1], slow![i - 1]) || !IsFinitePair(fast[i], slow[i]))
                continue;
            // Up needs fast strictly below slow on the previous bar and at or above it now; Down
            // is the mirror. Going from equal to above is not a cross.
            if (fast[i - 1] < slow[i - 1] && fast[i] >= slow[i])
                list.Add(new IndexMarketMa2CrossMarker(i, IndexMarketMa2CrossMarkerKind.Up));
            else if (fast[i - 1] > slow[i - 1] && fast[i] <= slow[i])
                list.Add(new IndexMarketMa2CrossMarker(i, IndexMarketMa2CrossMarkerKind.Down));
        }

        // Trimming removes from the front, keeping the newest crosses: with 6 crosses and the
        // default of 4, the first 2 are dropped. A negative limit acts as 0 and returns no
        // markers.
        if (maxVisible < 0)
            maxVisible = 0;
        if (list.Count > maxVisible)
            list.RemoveRange(0, list.Count - maxVisible);
        return list;
    }

    private static bool IsFinitePair(double a, double b) =>
        !double.IsNaN(a) && !double.IsNaN(b) && double.IsFinite(a) && double.IsFinite(b);

    /// <summary>段填充 ARGB：单色半透明（Bull 绿、Bear 灰）。</summary>
    public static readonly (byte a, byte r, byte g, byte b) BullFillArgb = (72, 46, 180, 90);

    public static readonly (byte a, byte r, byte g, byte b) BearFillArgb = (72, 140, 140, 140);

    /// <summary>标记色：上穿偏金、下穿偏品红，与 MA5/10 主线区分。</summary>
    public static readonly (byte a, byte r, byte g, byte b) UpMarkerArgb = (255, 240, 224, 64);

    public static readonly (byte a, byte r, byte g, byte b) DownMarkerArgb = (255, 232, 80, 140);
}

public readonly record struct IndexMarketMa2CrossFillSegment(
    int StartInclusive,
    int EndInclusive,
    IndexMarketMa2CrossBandKind Kind);

public readonly record struct IndexMarketMa2CrossMarker(
    int BarIndex,
    IndexMarketMa2CrossMarkerKind Kind);
