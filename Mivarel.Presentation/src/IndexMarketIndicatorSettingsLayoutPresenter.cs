/*
 * Holds fixed margins and column widths for the indicator settings table, as plain doubles and as
 * (left, top, right, bottom) tuples. Each is named after its own value, so the name has to change
 * along with the value to stay accurate.
 */
namespace Mivarel.Presentation;

/// <summary>指标设置表格边距与列宽。</summary>
public static class IndexMarketIndicatorSettingsLayoutPresenter
{
    public const double ThicknessUniform0 = 0;
    public const double ThicknessUniform1 = 1;
    public const double Col72 = 72;
    public const double Col56 = 56;
    public const double Col100 = 100;
    public const double Col120 = 120;
    public const double Col90 = 90;

    public static (double Left, double Top, double Right, double Bottom) Pad0004 => (0, 0, 0, 4);

    public static (double Left, double Top, double Right, double Bottom) Pad0404 => (0, 4, 0, 4);
}
