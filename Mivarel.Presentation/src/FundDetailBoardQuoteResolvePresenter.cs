/*
 * Decides whether a tip row's latest quote is preferred, and whether that row carries usable date
 * and NAV text.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 基金详情行情提示行的取用判定。
/// </summary>
public static class FundDetailBoardQuoteResolvePresenter
{
    public static bool ShouldPreferTipLatestQuote(bool isRealtimeValueSection, string? latestDate) =>
        isRealtimeValueSection
        || string.IsNullOrWhiteSpace(latestDate);

    /// <summary>
    /// A row is usable only when the date is non-blank and the trimmed NAV is neither blank nor
    /// "---".
    /// </summary>
    public static bool IsUsableTipQuoteRow(string? latestDate, string? latestNav) =>
        !string.IsNullOrWhiteSpace(latestDate)
        && !string.IsNullOrWhiteSpace(latestNav)
        && !string.Equals(latestNav.Trim(), "---", StringComparison.Ordinal);
}
