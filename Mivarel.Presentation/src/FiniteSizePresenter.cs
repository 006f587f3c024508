namespace Mivarel.Presentation;

/// <summary>
/// Uno Linux/GTK 上 <see cref="Windows.Foundation.Size"/> 的 Width/Height 有上界（超过则抛
/// <see cref="ArgumentException"/>，如 4.6e18）。测量结果、折叠后恢复的高度等可能为无限大，
/// 赋值给 <see cref="Microsoft.UI.Xaml.FrameworkElement"/> 相关属性前必须先用本类收口。
/// </summary>
public static class FiniteSizePresenter
{
    /// <summary>
    /// Upper limit for a size we accept, far below the point where the Size constructor starts
    /// throwing.
    /// </summary>
    public const double MaxReasonable = 4096;

    /// <summary>
    /// Returns false for NaN, infinity, zero, negative values and values above max. For example
    /// 5000 fails with the default max of 4096.
    /// </summary>
    public static bool IsPositiveFinite(double value, double max = MaxReasonable)
        => !double.IsNaN(value) && !double.IsInfinity(value) && value > 0 && value <= max;
}
