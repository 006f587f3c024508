/*
 * Formats the title and summary fragments of the home snapshot content view. Each method looks up
 * a composite format string through UiMessages.Get by key, with a default text passed beside the
 * key, and fills its single placeholder using InvariantCulture.
 */
using Mivarel.Application.Ui;
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// Formats HOME snapshot content fragments. Copy is resolved from UiMessages.
/// </summary>
public static class HomeSnapshotContentCopyPresenter
{
    /// <summary>
    /// HomeSnapshotContentPresenter uses this as the summary only when quote_summary yields no
    /// fragment.
    /// </summary>
    public static string FormatCachedSections(int sectionCount)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("HomeSnapFormatCachedSections", "本地已缓存 {0} 个分区。"), sectionCount);

    public static string FormatSnapshotTitle(string normalizedVersion)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("HomeSnapFormatSnapshotTitle", "首页快照 v{0}"), normalizedVersion);

    public static string FormatTradeDay(string tradeDay)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("HomeSnapFormatTradeDay", "交易日：{0}"), tradeDay);

    public static string FormatMarketPhase(string marketPhase)
        => string.Format(CultureInfo.InvariantCulture, UiMessages.Get("HomeSnapFormatMarketPhase", "状态：{0}"), marketPhase);
}
