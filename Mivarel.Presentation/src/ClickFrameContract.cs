/*
 * Declares which named operations a click frame may and may not run for each surface kind. Nav
 * takes both of its lists whole from BoardSessionWarmContract. Other kinds get the common allowed
 * list, plus a forbidden list that is the common one extended by the kind's entries in
 * ExtraForbidden. IsAllowed requires an operation to appear in the allowed list and be absent from
 * the forbidden list, with ordinal, case-sensitive matching.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 点击帧允许/禁止操作。
/// </summary>
public static class ClickFrameContract
{
    /// <summary>所有 surface 共用允许操作。</summary>
    public static IReadOnlyList<string> CommonAllowedOperations { get; } =
        new[]
        {
            "FlipVisibility", "FlipOpacity",
            "SetSelection", "SetHeaderText",
            "ApplyShellPageKind", "RestoreScrollOffset",
            "UpdateCurrentSection", "RestoreRankSortStateRef",
            "ApplyCachedRankSortIcons", "SetSectionBarSelected",
            "SwitchSnapshotHeaderFace", "WriteDiagLog",
        };

    /// <summary>所有 surface 共用禁止操作。</summary>
    public static IReadOnlyList<string> CommonForbiddenOperations { get; } =
        new[]
        {
            "BuildListChrome", "RefreshDisplayRows", "ClearAndFullAdd",
            "ItemsSourceAssign", "ApplyFilter", "ReloadAsync", "LoadSeriesAsync",
            "RenderAll", "RenderSubChart", "RenderEquityCurve", "RenderEquityGrid",
            "BuildContent", "BuildStructuredContent", "PresenterBuild", "ApplyState",
            "BindViewportRowsOnActivate", "ShowLoadingOnOpen",
            "ForcedRefreshOnOpen", "UpdateLayoutOnSwitch",
            "HttpOnClick", "FileIoOnClick",
        };

    /// <summary>
    /// Kinds with no key here, and Nav, add nothing to the common forbidden list.
    /// </summary>
    private static readonly Dictionary<SurfaceKind, IReadOnlyList<string>> ExtraForbidden = new()
    {
        [SurfaceKind.Listed] = new[] { "RebuildCategoryTabs", "RebuildSubCategoryTabs" },
        [SurfaceKind.Index] = new[] { "RebuildDisplayBars", "ApplyFilteredQuoteBoard", "ApplyQuoteListModeLayout" },
        [SurfaceKind.Account] = new[] { "BindHoldingsPositions" },
        [SurfaceKind.SeasonReport] = new[] { "RebuildHeader", "SwapItemTemplate" },
        [SurfaceKind.PeHolders] = new[] { "SwapItemTemplate" },
        [SurfaceKind.FundDetail] = new[] { "BindFundDetailNativePeerList", "BindFundDetailNativeNavList" },
        [SurfaceKind.FundAnnouncement] = new[] { "ResetReader" },
        [SurfaceKind.ResearchReport] = new[] { "ApplyCategory" },
        [SurfaceKind.Trend] = new[] { "ApplyTrendColumnWidths" },
    };

    /// <summary>
    /// Nav does not receive CommonAllowedOperations at all; every other kind shares the same list
    /// instance.
    /// </summary>
    public static IReadOnlyList<string> AllowedFor(SurfaceKind kind) => kind switch
    {
        SurfaceKind.Nav => Mivarel.Application.NavStore.BoardSessionWarmContract.AllowedActivateOperations,
        _ => CommonAllowedOperations,
    };

    /// <summary>
    /// Kinds that have extras get a newly built concatenated array on each call, while other
    /// non-Nav kinds get the shared common list.
    /// </summary>
    public static IReadOnlyList<string> ForbiddenFor(SurfaceKind kind)
    {
        if (kind == SurfaceKind.Nav)
            return Mivarel.Application.NavStore.BoardSessionWarmContract.ForbiddenActivateOperations;
        return ExtraForbidden.TryGetValue(kind, out var extra)
            ? CommonForbiddenOperations.Concat(extra).ToArray()
            : CommonForbiddenOperations;
    }

    public static bool IsForbidden(SurfaceKind kind, string operation)
    {
        ArgumentNullException.ThrowIfNull(operation);
        return ForbiddenFor(kind).Contains(operation, StringComparer.Ordinal);
    }

    /// <summary>
    /// Being listed as allowed is not enough: IsAllowed(Listed, "SetSelection") is true,
    /// "setselection" is false because matching is ordinal, and a null operation throws
    /// ArgumentNullException.
    /// </summary>
    public static bool IsAllowed(SurfaceKind kind, string operation)
    {
        ArgumentNullException.ThrowIfNull(operation);
        return AllowedFor(kind).Contains(operation, StringComparer.Ordinal)
               && !IsForbidden(kind, operation);
    }
}
