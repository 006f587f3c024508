/*
 * Builds a five-axis radar chart plan from five percentage scores and supplies shared geometry
 * helpers. Build checks every score, clamps each to 0–100 and pairs it with its label and a 0–1
 * ratio; the plan also carries the fixed grid ratios. Drawing code then sizes the host, derives a
 * radius, resolves each axis ratio and places the vertices with Polar.
 */
namespace Mivarel.Presentation;

/// <summary>标题/短标签常量（与 <c>FundHomePage.FundDetailPolygonRadarAxisTitles</c> / <c>Short</c> 对齐）。</summary>
public static class FundDetailPolygonRadarCopyPresenter
{
    /// <summary>与 <c>FundHomePage.FundDetailPolygonRadarAxisTitles</c> 对应。</summary>
    public static readonly string[] Labels = { "收益", "波动", "回撤", "风险调整", "Sortino" };

    /// <summary>与 <c>FundHomePage.FundDetailPolygonRadarAxisTitlesShort</c> 对应。</summary>
    public static readonly string[] ShortLabels = { "收益", "波动", "回撤", "风险", "Sortino" };
}

/// <summary>五维雷达的一项轴（标题 + 分数）。</summary>
public sealed record FundDetailPolygonRadarAxis(string Label, string ShortLabel, double Percent);

/// <summary>雷达整体渲染方案。</summary>
public sealed record FundDetailPolygonRadarPlan(
    bool CanDraw,
    IReadOnlyList<FundDetailPolygonRadarAxis> Axes,
    IReadOnlyList<double> ValueRatios,
    IReadOnlyList<double> GridRatios);

public static class FundDetailPolygonRadarPresenter
{
    /// <summary>标题（来自 <see cref="FundDetailPolygonRadarCopyPresenter.Labels"/>）。</summary>
    public static readonly string[] Labels = FundDetailPolygonRadarCopyPresenter.Labels;

    /// <summary>短标签（来自 <see cref="FundDetailPolygonRadarCopyPresenter.ShortLabels"/>）。</summary>
    public static readonly string[] ShortLabels = FundDetailPolygonRadarCopyPresenter.ShortLabels;

    /// <summary>网格线 25/50/75/100（比例 0.25..1.0）。</summary>
    public static readonly double[] Grid = { 0.25, 0.5, 0.75, 1.0 };

    /// <summary>
    /// 构建一份方案。当五个 <c>double?</c> 任一为 null / NaN / Infinity 时，把 <see cref="FundDetailPolygonRadarPlan.CanDraw"/> 置为 false。
    /// </summary>
    public static FundDetailPolygonRadarPlan Build(double? returnPct, double? volPct, double? drawdownPct, double? riskAdjPct, double? sortinoPct)
    {
        double?[] all = { returnPct, volPct, drawdownPct, riskAdjPct, sortinoPct };
        // A single null, NaN or infinite score makes the whole plan undrawable, although the grid
        // ratios are still returned.
        if (all.Any(v => v is null || (v is double dv && !double.IsFinite(dv))))
        {
            return new FundDetailPolygonRadarPlan(false, Array.Empty<FundDetailPolygonRadarAxis>(), Array.Empty<double>(), Grid);
        }

        var axes = new FundDetailPolygonRadarAxis[5];
        var ratios = new double[5];
        for (var i = 0; i < 5; i++)
        {
            // Clamping applies to both the stored Percent and the ratio, so 130 becomes 100 with
            // ratio 1.0, and -5 becomes 0.
            var clamped = Math.Clamp(all[i]!.Value, 0, 100);
            axes[i] = new FundDetailPolygonRadarAxis(Labels[i], ShortLabels[i], clamped);
            ratios[i] = clamped / 100.0;
        }

        return new FundDetailPolygonRadarPlan(true, axes, ratios, Grid);
    }

    // ---------- 几何助手（WPF / 云图共用） ----------

    public static (double W, double H) ResolveHostSize(double actualWidth, double actualHeight, double fallback)
    {
        // Each dimension is raised to at least fallback, so a zero-sized host gets
        // fallback×fallback.
        var w = Math.Max(actualWidth, fallback);
        var h = Math.Max(actualHeight, fallback);
        return (w, h);
    }

    /// <summary>
    /// For example, 300×200 with factor 0.4 gives a radius of 80.
    /// </summary>
    public static double ResolveRadius(double width, double height, double factor) =>
        Math.Min(width, height) * factor;

    /// <summary>
    /// 把一个 [0,100] 的分数转换为 [0,1] 比例。
    /// </summary>
    public static double PercentToRatio(double percent0to100) =>
        Math.Clamp(percent0to100, 0, 100) / 100.0;

    /// <summary>
    /// 在 <paramref name="valueRatios"/> 与 <paramref name="percentFallback"/> 之间取优先：
    /// <c>valueRatios</c> 非空且索引合法时优先；否则按 <paramref name="percentFallback"/> 转换。
    /// 结果统一 clamp 到 [0,1]。
    /// </summary>
    public static double ResolveAxisRatio(IReadOnlyList<double>? valueRatios, int index, double percentFallback)
    {
        // A null list, a negative index or an index past the end falls through to the percent.
        if (valueRatios is not null && index >= 0 && index < valueRatios.Count)
        {
            return Math.Clamp(valueRatios[index], 0, 1);
        }

        // The fallback percent is clamped, so out-of-range values still yield a ratio from 0 to 1.
        return PercentToRatio(percentFallback);
    }

    /// <summary>
    /// 把分数取整（<see cref="Math.Round(double)"/>，中点取偶），用于气泡文案 <c>{axis}: {percent}%</c>。
    /// </summary>
    public static int FormatPercentScore(double percent) =>
        (int)Math.Round(percent);

    public static (double X, double Y) Polar(double cx, double cy, double radius, int index, int n)
    {
        // Axis 0 points to 12 o'clock, and later axes step clockwise on screen by 2π/n; with n =
        // 5, index 1 sits at -π/2 + 0.4π = -0.1π.
        var angle = -Math.PI / 2 + index * (2 * Math.PI / n);
        return (cx + radius * Math.Cos(angle), cy + radius * Math.Sin(angle));
    }
}
