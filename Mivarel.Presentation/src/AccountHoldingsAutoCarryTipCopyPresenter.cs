/*
 * Supplies the Chinese tooltip text for the auto-carry and seven-day annualized lines. Each
 * template is looked up by key through UiMessages, with the inline text passed alongside. The
 * template is formatted with the invariant culture, so decimals always use a dot. For example, 1.5
 * becomes "+1.50".
 */
using System.Globalization;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>
/// 年化行 hover 提示的中文文案（纯函数，可单测）。
/// </summary>
public static class AccountHoldingsAutoCarryTipCopyPresenter
{
    public static string FallbackNavDate => UiMessages.Get("AccountHoldingsAutoCarryTipFallbackNavDate", "最近净值日");

    /// <summary>含自动结转时的「份数增量」提示行。</summary>
    public static string FormatAutoCarry(decimal autoCarryDelta, string when) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountHoldingsAutoCarryTipFormatAutoCarry", "含自动结转 +{0:0.00} 份（按货币基金每日万份收益推算，截至 {1}）"),
            autoCarryDelta,
            when);

    /// <summary>7 日年化说明行。</summary>
    public static string FormatAnnualized(decimal annualized) =>
        string.Format(
            CultureInfo.InvariantCulture,
            UiMessages.Get("AccountHoldingsAutoCarryTipFormatAnnualized", "「净值涨幅」列显示的是 7 日年化 {0:0.000}%（货币基金净值恒 1.0000，净值涨幅无意义）"),
            annualized);
}
