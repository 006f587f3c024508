/*
 * Maps nullable double resources to plain doubles, using a caller-given fallback when the value is
 * missing.
 */
namespace Mivarel.Presentation;

/// <summary>Avalonia 绑定资源(nullable double) → 图表/回测用 double。</summary>
public static class ResourceDoubleCoalescePresenter
{
    public static double OrFallback(double? resourceValue, double fallback)
        => resourceValue ?? fallback;

    /// <summary>资源存在且为正数时使用，否则回退（供 GRationalGauge 等仪表）。</summary>
    public static double PreferPositive(double? resourceValue, double fallback)
        => resourceValue is > 0 ? resourceValue.Value : fallback;
}
