/*
 * Supplies section-page copy through UiMessages by key, passing Chinese default text.
 */
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>旧版净值看板分区页文案（自选眉题、空页后缀）。</summary>
public static class LegacyBoardSectionCopyPresenter
{
    public static string EmptySuffix => UiMessages.Get("LegacyBoardSectionEmptySuffix", "（暂无记录）");

    public static string FormatRecentAdded(string displayName, DateTime latestAddedAt)
    {
        // Invariant culture keeps the yyyy-MM-dd HH:mm timestamp digits and separators independent
        // of the current thread culture.
        return string.Format(
            System.Globalization.CultureInfo.InvariantCulture,
            UiMessages.Get("LegacyBoardSectionFormatRecentAdded", "{0} / 最近加入 {1:yyyy-MM-dd HH:mm}"),
            displayName,
            latestAddedAt);
    }
}
