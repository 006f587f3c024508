/*
 * Builds the point lists for the portfolio diagnosis table's mini charts from an account equity
 * curve. Drawdown and rolling volatility are computed on the fund-side index series from
 * AccountPerformanceAnalyzer.BuildIndexSeries, while fund exposure is read directly from each
 * curve point's fund market value and cash balance. Each builder first requires at least two curve
 * points. It then returns either a real series (IsRealSeries true, no reason) or an empty one that
 * carries a reason string. StaticBar gives a one-point placeholder when only a current value is
 * known. Drawdown and exposure keep only their last Window points, and volatility emits one point
 * per full VolWindow-sized window.
 */
using System.Diagnostics.CodeAnalysis;
using Mivarel.Application.Accounts;

namespace Mivarel.Presentation;

/// <summary>表格迷你图单点（只读展示模型）。</summary>
public sealed record DiagnosisSparkPoint(int Ordinal, decimal Value, int? StatDate = null);

/// <summary>表格迷你图响应式渲染模型；Presenter 层不依赖 UI 控件类型。</summary>
public sealed record DiagnosisSparkline(
    IReadOnlyList<DiagnosisSparkPoint> Points,
    bool IsRealSeries,
    string AxisLabel,
    string? EmptyReason = null);

/// <summary>组合诊断迷你图展示规则；计算口径委派 Application 账户分析器。</summary>
public static class DiagnosisSparklinePresenter
{
    /// <summary>
    /// Caps how many trailing points the drawdown and exposure charts keep; the same number appears
    /// in their axis labels.
    /// </summary>
    public const int Window = 60;
    /// <summary>
    /// Number of index points per volatility window, which yields at most VolWindow - 1 daily
    /// returns per window.
    /// </summary>
    public const int VolWindow = 20;

    private const string NoCurveReason = "权益曲线点数不足，暂无历史序列";
    private const string NoIndexReason = "缺少有效基金市值序列，暂无历史序列";
    private const string NoExposureReason = "缺少基金市值/现金数据，暂无历史序列";
    private const string SnapshotReason = "仅当前时点，暂无历史序列";

    public static DiagnosisSparkline BuildDrawdown(IReadOnlyList<LegacyAccountEquityPoint>? curve)
    {
        string axis = $"近{Window}日回撤(%)";
        if (!HasCurve(curve))
        {
            return Empty(axis, NoCurveReason);
        }

        var index = AccountPerformanceAnalyzer.BuildIndexSeries(
            curve!, fundSide: true);
        if (index.Count == 0)
        {
            return Empty(axis, NoIndexReason);
        }

        List<DiagnosisSparkPoint> points = new(Math.Min(index.Count, Window));
        // The peak starts at zero so the first positive index becomes the running high; while the
        // peak is still zero, drawdown is reported as 0 rather than dividing by zero.
        decimal peak = 0m;
        foreach (AccountEquityIndexPoint point in index)
        {
            if (point.Index > peak)
            {
                peak = point.Index;
            }

            // Drawdown is the percent drop from the running peak, clamped to 0..100; e.g. peak
            // 1.20 and index 0.90 give 0.30 * 100 / 1.20 = 25.
            decimal drawdownPct = peak > 0m
                ? Math.Min(100m, Math.Max(0m, (peak - point.Index) * 100m / peak))
                : 0m;
            // The ordinal is the position in the full series before LastWindow trims it, so after
            // trimming a long series the first kept ordinal is Count - Window, not zero.
            points.Add(new DiagnosisSparkPoint(points.Count, drawdownPct, point.StatDate));
        }

        return Real(LastWindow(points), axis);
    }

    public static DiagnosisSparkline BuildVolatility(IReadOnlyList<LegacyAccountEquityPoint>? curve)
    {
        string axis = $"近{VolWindow}日滚动年化波动率(%)";
        if (!HasCurve(curve))
        {
            return Empty(axis, NoCurveReason);
        }

        var index = AccountPerformanceAnalyzer.BuildIndexSeries(
            curve!, fundSide: true);
        // Fewer index points than VolWindow cannot fill even one window, so no series is produced.
        if (index.Count < VolWindow)
        {
            return Empty(axis, NoIndexReason);
        }

        List<DiagnosisSparkPoint> points = new(index.Count - VolWindow + 1);
        // Slides a window ending at each index position; e.g. 25 points give ends 19..24, so six
        // points result, each dated by its window's last point.
        for (int end = VolWindow - 1; end < index.Count; end++)
        {
            int start = end - VolWindow + 1;
            decimal volatilityPct = RollingAnnualizedVolatilityPct(index, start, end);
            points.Add(new DiagnosisSparkPoint(points.Count, volatilityPct, index[end].StatDate));
        }

        return Real(points, axis);
    }

    public static DiagnosisSparkline BuildFundExposure(IReadOnlyList<LegacyAccountEquityPoint>? curve)
    {
        string axis = $"近{Window}日基金仓位(%)：基金市值/(基金市值+现金)";
        if (!HasCurve(curve))
        {
            return Empty(axis, NoCurveReason);
        }

        List<DiagnosisSparkPoint> points = new(Math.Min(curve!.Count, Window));
        foreach (LegacyAccountEquityPoint point in curve)
        {
            decimal denominator = point.FundMarketValue + point.CashBalance;
            // Points with no positive fund-plus-cash total are skipped rather than drawn as zero,
            // so the series shrinks and ordinals stay contiguous.
            if (denominator <= 0m)
            {
                continue;
            }

            // Exposure is the fund share of fund plus cash, clamped to 0..100; e.g. fund 80 and
            // cash 20 give 80.
            decimal exposurePct = Math.Min(
                100m,
                Math.Max(0m, point.FundMarketValue * 100m / denominator));
            points.Add(new DiagnosisSparkPoint(points.Count, exposurePct, point.StatDate));
        }

        // Reached only when every curve point was skipped for a non-positive total.
        if (points.Count == 0)
        {
            return Empty(axis, NoExposureReason);
        }

        return Real(LastWindow(points), axis);
    }

    public static DiagnosisSparkline StaticBar(decimal currentValue, string? reason)
    {
        // A null or whitespace-only reason falls back to the snapshot-only text.
        string text = string.IsNullOrWhiteSpace(reason) ? SnapshotReason : reason!;
        // Not marked as a real series, yet it holds one point and a reason, so the UI can show the
        // value together with why no history is drawn.
        return new DiagnosisSparkline(
            new[] { new DiagnosisSparkPoint(0, currentValue) },
            IsRealSeries: false,
            AxisLabel: "当前值（静态条）",
            EmptyReason: text);
    }

    private static bool HasCurve([NotNullWhen(true)] IReadOnlyList<LegacyAccountEquityPoint>? curve)
    {
        // A single point gives no change to chart, so fewer than two points counts as no curve.
        return curve is not null && curve.Count >= 2;
    }

    private static DiagnosisSparkline Empty(string axisLabel, string reason) =>
        new(Array.Empty<DiagnosisSparkPoint>(), IsRealSeries: false, axisLabel, reason);

    private static DiagnosisSparkline Real(IReadOnlyList<DiagnosisSparkPoint> points, string axisLabel) =>
        new(points, IsRealSeries: true, axisLabel);

    private static IReadOnlyList<DiagnosisSparkPoint> LastWindow(List<DiagnosisSparkPoint> points)
    {
        // GetRange returns a copy of the last Window points; shorter lists are returned as they
        // are.
        return points.Count > Window
            ? points.GetRange(points.Count - Window, Window)
            : points;
    }

    private static decimal RollingAnnualizedVolatilityPct(
        IReadOnlyList<AccountEquityIndexPoint> index,
        int start,
        int end)
    {
        List<decimal> returns = new(end - start);
        for (int i = start + 1; i <= end; i++)
        {
            decimal previous = index[i - 1].Index;
            // A non-positive previous value would divide by zero, so that return is dropped and a
            // window may hold fewer than VolWindow - 1 returns.
            if (previous <= 0m)
            {
                continue;
            }

            returns.Add(index[i].Index / previous - 1m);
        }

        // The sample variance below needs at least two returns, so thinner windows report 0.
        if (returns.Count < 2)
        {
            return 0m;
        }

        decimal mean = returns.Average();
        // Sample variance, dividing by n - 1.
        decimal variance = returns.Sum(r => (r - mean) * (r - mean)) / (returns.Count - 1);
        if (variance <= 0m)
        {
            return 0m;
        }

        // Square roots go through double because decimal has none; the daily standard deviation is
        // scaled by sqrt(252) and by 100, so a daily deviation of 0.01 gives about 15.87, rounded
        // to two places.
        decimal pct = (decimal)Math.Sqrt((double)variance) * (decimal)Math.Sqrt(252d) * 100m;
        return Math.Round(pct, 2, MidpointRounding.AwayFromZero);
    }
}
