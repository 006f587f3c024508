/*
 * Holds fixed layout numbers as constants and as four-value tuples. The digits in each Pad name
 * are the Left, Top, Right, Bottom values joined together, so Pad4040 is (4, 0, 4, 0). Because the
 * tuples are value types returned by getters, each read gives an independent copy that the caller
 * cannot use to change the shared value. A numeric name gives no delimiter between values, so a
 * name alone can be ambiguous; the tuple body is what counts.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 紧凑标题/状态/分区条共享的 Thickness、CornerRadius 及 GridLength 数值常量与
/// <c>(left, top, right, bottom)</c> 元组，把散落在 UI 层的布局字面量收口到一处，不改数值。
/// </summary>
public static class UiChromePadLayoutPresenter
{
    // ---------- Thickness（统一四边） ----------
    public const double ThicknessUniform0 = 0d;
    /// <summary>
    /// Uniform thickness values apply one number to all four sides, unlike the Pad tuples below.
    /// </summary>
    public const double ThicknessUniform1 = 1d;
    public const double ThicknessUniform2 = 2d;
    public const double ThicknessUniform4 = 4d;

    // ---------- Thickness ----------
    public static (double Left, double Top, double Right, double Bottom) Pad4040 => (4d, 0d, 4d, 0d);
    public static (double Left, double Top, double Right, double Bottom) Pad0404 => (0d, 4d, 0d, 4d);
    public static (double Left, double Top, double Right, double Bottom) Pad2424 => (2d, 4d, 2d, 4d);
    public static (double Left, double Top, double Right, double Bottom) Pad0020 => (0d, 0d, 2d, 0d);
    public static (double Left, double Top, double Right, double Bottom) Pad8000 => (8d, 0d, 0d, 0d);
    public static (double Left, double Top, double Right, double Bottom) Pad0008 => (0d, 0d, 0d, 8d);
    public static (double Left, double Top, double Right, double Bottom) Pad6262 => (6d, 2d, 6d, 2d);
    public static (double Left, double Top, double Right, double Bottom) Pad8686 => (8d, 6d, 8d, 6d);
    public static (double Left, double Top, double Right, double Bottom) Pad0400 => (0d, 4d, 0d, 0d);
    public static (double Left, double Top, double Right, double Bottom) Pad0800 => (0d, 8d, 0d, 0d);
    /// <summary>
    /// The name reads as 0, 10, 0, 0: a top-only padding of 10.
    /// </summary>
    public static (double Left, double Top, double Right, double Bottom) Pad01000 => (0d, 10d, 0d, 0d);
    public static (double Left, double Top, double Right, double Bottom) Pad124124 => (12d, 4d, 12d, 4d);
    public static (double Left, double Top, double Right, double Bottom) Pad812812 => (8d, 12d, 8d, 12d);
    public static (double Left, double Top, double Right, double Bottom) Pad2000 => (2d, 0d, 0d, 0d);
    /// <summary>
    /// The name reads as 8, 5, 10, 5; the right side is wider than the left.
    /// </summary>
    public static (double Left, double Top, double Right, double Bottom) Pad85105 => (8d, 5d, 10d, 5d);
    /// <summary>
    /// The name reads as 12, 10, 12, 10.
    /// </summary>
    public static (double Left, double Top, double Right, double Bottom) Pad12101210 => (12d, 10d, 12d, 10d);
    public static (double Left, double Top, double Right, double Bottom) Pad1000 => (1d, 0d, 0d, 0d);

    // ---------- CornerRadius ----------
    public const double Corner0 = 0d;

    /// <summary>
    /// The Corner constants are uniform radii applied to all four corners.
    /// </summary>
    public const double Corner2 = 2d;

    public const double Corner3 = 3d;

    public const double Corner4 = 4d;

    /// <summary>
    /// Corner6 is the largest uniform radius defined here.
    /// </summary>
    public const double Corner6 = 6d;

    // 四角分别为 (左上, 右上, 右下, 左下) 的药丸圆角。
    public static (double TopLeft, double TopRight, double BottomRight, double BottomLeft) Corner0440 => (0d, 4d, 4d, 0d);

    // ---------- GridLength ----------
    public const double GridLength0 = 0d;
}
