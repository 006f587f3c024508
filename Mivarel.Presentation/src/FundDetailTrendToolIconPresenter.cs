/*
 * Gives the trend toolbar its button texts. The percent toggle shows the mode it would switch to:
 * in percent mode it displays "123" with the value-coordinate text; otherwise it displays "%" with
 * the percent-coordinate text. The automation name is the same string as the tooltip, and the
 * overlay label forwards to the copy presenter.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 走势工具栏按钮文案单一来源门面。
/// </summary>
public static class FundDetailTrendToolIconPresenter
{
    public const string PercentSymbol = "%";
    public const string ValueCoordinateSymbol = "123";

    public static string SpliceButtonLabel => FundDetailTrendToolIconCopyPresenter.Splice;

    public static string ResolveSpliceButtonLabel() => SpliceButtonLabel;

    /// <summary>
    /// Example: when percentMode is true the button shows "123", inviting a switch back to value
    /// coordinates; when it is false the button shows "%".
    /// </summary>
    public static string ResolvePercentToggleSymbol(bool percentMode)
    {
        return percentMode ? ValueCoordinateSymbol : PercentSymbol;
    }

    public static bool IsPercentToggleActive(bool percentMode) => percentMode;

    /// <summary>用 <paramref name="percentMode"/> 为 true 与否分别解析两份权威中文文案。</summary>
    public static string ResolvePercentToggleTooltip(bool percentMode)
    {
        return percentMode
            ? FundDetailTrendToolIconCopyPresenter.ValueCoordinate
            : FundDetailTrendToolIconCopyPresenter.PercentCoordinate;
    }

    /// <summary>
    /// Reuses the tooltip, so screen readers announce the same text users see on hover.
    /// </summary>
    public static string ResolvePercentToggleAutomationName(bool percentMode)
    {
        return ResolvePercentToggleTooltip(percentMode);
    }
}
