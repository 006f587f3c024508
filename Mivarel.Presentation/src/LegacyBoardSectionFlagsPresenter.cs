/*
 * Pure rules mapping a LegacyBoardSection to flags: Nav and MoneyNav take the history as-of path,
 * and the two listed tabs count as hot.
 */
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>旧版净值看板分区标志与 asOf 路径决策（纯规则，不依赖 MainWindow）。</summary>
public static class LegacyBoardSectionFlagsPresenter
{
    public static bool IsHistoryAsOf(LegacyBoardSection section) =>
        section == LegacyBoardSection.Nav || section == LegacyBoardSection.MoneyNav;

    public static bool IsHotTab(LegacyBoardSection section) =>
        section is LegacyBoardSection.HotMivarel or LegacyBoardSection.MoneyMivarel;

    /// <summary>
    /// Only MoneyNav maps to "money"; every other section, including ones that are not history
    /// sections, yields "nav".
    /// </summary>
    public static string ResolveHistoryAsOfApiKind(LegacyBoardSection section) =>
        section == LegacyBoardSection.MoneyNav ? "money" : "nav";
}
