/*
 * Turns route strings and status flags into decisions for the UI shell, and supplies its text. It
 * picks a chart or table display state, parses and builds account and board routes, and maps a
 * route to an instant-activation kind. It also holds the mutable navigation-universe state,
 * formats prewarm and fill log lines, and returns localized copy. TryResolve reuses the board and
 * account route parsers before falling back to a fixed table of L1 routes. All user-facing text
 * goes through UiMessages.Get with a built-in Chinese fallback.
 */
using System;
using System.Globalization;
using Mivarel.Application;
using Mivarel.Application.NavStore;
using Mivarel.Application.Ui;

namespace Mivarel.Presentation;

/// <summary>表格/图表区块在当前数据路径下的展示状态（UI 壳只消费此语义，不直连数据）。</summary>
public enum ChartVisualState
{
    /// <summary>需登录/授权后才可读业务数据。</summary>
    Unauthenticated,

    /// <summary>尚未拉取到可展示数据。</summary>
    Loading,

    /// <summary>查询已完成但无记录。</summary>
    Empty,

    /// <summary>快照/缓存直接展示的数据（可含仍在刷新的过渡期）。</summary>
    Content,

    /// <summary>显式失败且无可用内容。</summary>
    Failed,
}

/// <summary>图表/表格区块展示状态判定输入（纯数据）。</summary>
public readonly record struct ChartVisualStateInput(
    bool RequiresAuthentication,
    bool IsAuthenticated,
    bool HasExplicitFailure,
    bool HasMatchingContent,
    bool IsLoading,
    bool HasCompletedEmpty);

/// <summary>
/// 图表/表格区块展示状态判定：未授权 &gt; 失败 &gt; 直接展示 &gt; 加载 &gt; 空。
/// </summary>
public static class ChartVisualStatePresenter
{
    /// <summary>
    /// Checks the flags in a fixed priority order and returns at the first match. For example,
    /// RequiresAuthentication=false, HasMatchingContent=true and IsLoading=true gives Content,
    /// while all flags false gives Loading.
    /// </summary>
    public static ChartVisualState Decide(ChartVisualStateInput input)
    {
        // IsAuthenticated only matters when RequiresAuthentication is set; a block that does not
        // require authentication never returns Unauthenticated.
        if (input.RequiresAuthentication && !input.IsAuthenticated)
        {
            return ChartVisualState.Unauthenticated;
        }

        // Failure is tested before content, so HasExplicitFailure=true yields Failed even when
        // HasMatchingContent is also true.
        if (input.HasExplicitFailure)
        {
            return ChartVisualState.Failed;
        }

        // Content wins over IsLoading, so rows that are already present stay visible while a
        // refresh runs.
        if (input.HasMatchingContent)
        {
            return ChartVisualState.Content;
        }

        if (input.IsLoading)
        {
            return ChartVisualState.Loading;
        }

        // Neither loading nor marked as completed-empty still counts as Loading. Only an explicit
        // HasCompletedEmpty flag produces Empty.
        if (!input.HasCompletedEmpty)
        {
            return ChartVisualState.Loading;
        }

        return ChartVisualState.Empty;
    }
}

/// <summary>
/// Parses and builds account routes of the form "L2.Account.&lt;section&gt;", with the section
/// normalized by AccountWorkbenchSectionPresenter.
/// </summary>
public static class ChromeAccountRoutePresenter
{
    public const string AccountRoutePrefix = "L2.Account.";

    /// <summary>
    /// Looked up on every access, so a change to the message table is picked up without caching
    /// here.
    /// </summary>
    public static string DefaultSection =>
        UiMessages.Get("ChromeAccountDefaultSection", "概况");

    public static bool TryParseAccountSection(string route, out string section)
    {
        // The out value is set before validation, so callers get DefaultSection rather than null
        // when the route is rejected.
        section = DefaultSection;
        // The prefix match is ordinal and case-sensitive, so "l2.account.x" is rejected.
        if (string.IsNullOrWhiteSpace(route) || !route.StartsWith(AccountRoutePrefix, StringComparison.Ordinal))
        {
            return false;
        }

        // Any route with the prefix returns true whatever its suffix. The suffix, even an empty
        // one from "L2.Account.", is passed to ResolveSelectedSection, which decides the section.
        section = AccountWorkbenchSectionPresenter.ResolveSelectedSection(route[AccountRoutePrefix.Length..]);
        return true;
    }

    public static string BuildAccountRoute(string sectionText)
    {
        // Runs the same resolver as TryParseAccountSection, so building a route and parsing it
        // back go through the same normalization.
        var section = AccountWorkbenchSectionPresenter.ResolveSelectedSection(sectionText);
        return $"{AccountRoutePrefix}{section}";
    }
}

public static class ChromeBoardRoutePresenter
{
    public const string BoardRoutePrefix = "L2.Board.";

    public static bool TryParseBoardSection(string route, out LegacyBoardSection section)
    {
        // On a rejected route the out value stays at the enum's default member.
        section = default;
        if (string.IsNullOrWhiteSpace(route) || !route.StartsWith(BoardRoutePrefix, StringComparison.Ordinal))
        {
            return false;
        }

        // Enum.TryParse is case-sensitive here. It also accepts numeric text such as "L2.Board.1"
        // and comma-separated names, and it sets section to default when parsing fails.
        return Enum.TryParse(route[BoardRoutePrefix.Length..], ignoreCase: false, out section);
    }

    /// <summary>
    /// Maps each listed section to a fixed route string. Latest and any unlisted value fall through
    /// to "L2.Board.LatestNav".
    /// </summary>
    public static string ForBoardSection(LegacyBoardSection section) => section switch
    {
        LegacyBoardSection.Money => "L2.Board.MoneyNav",
        LegacyBoardSection.Realtime => "L2.Board.RealtimeValue",
        LegacyBoardSection.History => "L2.Board.HistoryNav",
        LegacyBoardSection.MoneyHistory => "L2.Board.MoneyHistory",
        LegacyBoardSection.Favorite => "L2.Board.FavoriteFunds",
        LegacyBoardSection.MoneyFavorite => "L2.Board.MoneyFavoriteFunds",
        _ => "L2.Board.LatestNav",
    };
}

/// <summary>
/// Builds single-line diagnostic strings. The timestamp arrives already formatted, and
/// InvariantCulture keeps the numeric fields free of culture-specific formatting.
/// </summary>
public static class ChromeCatalogSurfacePrewarmLogPresenter
{
    public static string BuildMountLog(string isoNow, string key, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm key={key} phase=mount elapsedMs={elapsedMs}");

    public static string BuildSettingsLog(string isoNow, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-prewarm key=WarmSettings elapsedMs={elapsedMs}");

    public static string BuildRatingFillLog(string isoNow, int totalRows, string ratingDate, string universe, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill key=WarmRating phase=fill total={totalRows} ratingDate={ratingDate} universe={universe} elapsedMs={elapsedMs}");

    public static string BuildManagerFillLog(string isoNow, int indexRows, string ratingDate, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill key=WarmManager phase=fill total={indexRows} change=lazy-on-demand ratingDate={ratingDate} elapsedMs={elapsedMs}");

    public static string BuildCompanyFillLog(string isoNow, int publicGmRows, int qsAssetRows, int privatePeRows, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill key=WarmCompany phase=fill gm={publicGmRows} qs={qsAssetRows} pe={privatePeRows} elapsedMs={elapsedMs}");

    public static string BuildCompanyInactiveDeferredLog(string isoNow, long elapsedMs) =>
        string.Create(CultureInfo.InvariantCulture, $"[{isoNow}] surface-fill key=WarmCompany phase=inactive-deferred elapsedMs={elapsedMs}");

    /// <summary>
    /// Unlike the phase logs, the two soft-fail lines carry no timestamp, so callers must add one
    /// if needed.
    /// </summary>
    public static string BuildFillSoftFailLog(string key, string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"surface-fill soft-fail key={key} {exceptionType}: {message}");

    public static string BuildCompanyInactiveSoftFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture, $"company inactive deferred soft-fail {exceptionType}: {message}");
}

/// <summary>
/// Unknown is the first member and therefore the enum's default value; TryResolve reports it
/// together with false.
/// </summary>
public enum ChromeInstantActivateKind
{
    Unknown,
    BoardSection,
    AccountSection,
    L1Nav,
    L1Listed,
    L1Index,
    L1Trend,
    L1Account,
    L1Guzhi,
    L1Rating,
    L1Manager,
    L1Company,
    L1Compare,
    L1ResearchReport,
    L1FundAnnouncement,
    L1SeasonReport,
    L1SmartPick,
    L1Portfolio,
    L1TimerBuy,
    L1PrivatePeHolders,
}

public static class ChromeInstantActivatePresenter
{
    /// <summary>
    /// Resolution order is board route, then account route, then exact L1 names. For example,
    /// "L2.Board.History" gives BoardSection, "L1.Nav" gives L1Nav, and "l1.nav" gives Unknown with
    /// false.
    /// </summary>
    public static bool TryResolve(
        string route,
        out ChromeInstantActivateKind kind,
        out LegacyBoardSection boardSection,
        out string accountSection)
    {
        kind = ChromeInstantActivateKind.Unknown;
        boardSection = default;
        // Blank routes return here with accountSection empty. Later paths overwrite it through
        // TryParseAccountSection.
        accountSection = string.Empty;
        if (string.IsNullOrWhiteSpace(route))
        {
            return false;
        }

        // A failed board parse leaves boardSection at its default, so only a true result makes
        // that out value meaningful.
        if (ChromeBoardRoutePresenter.TryParseBoardSection(route, out boardSection))
        {
            kind = ChromeInstantActivateKind.BoardSection;
            return true;
        }

        // When the account parse fails it still sets accountSection to DefaultSection. Callers
        // that reach an L1 kind therefore see the localized default section, not an empty string.
        if (ChromeAccountRoutePresenter.TryParseAccountSection(route, out accountSection))
        {
            kind = ChromeInstantActivateKind.AccountSection;
            return true;
        }

        // Ordinal, case-sensitive exact matches only; any other string, including an L1 route with
        // a trailing suffix, maps to Unknown.
        kind = route switch
        {
            "L1.Nav" => ChromeInstantActivateKind.L1Nav,
            "L1.Listed" => ChromeInstantActivateKind.L1Listed,
            "L1.Index" => ChromeInstantActivateKind.L1Index,
            "L1.Trend" => ChromeInstantActivateKind.L1Trend,
            "L1.Account" => ChromeInstantActivateKind.L1Account,
            "L1.Guzhi" => ChromeInstantActivateKind.L1Guzhi,
            "L1.Rating" => ChromeInstantActivateKind.L1Rating,
            "L1.Manager" => ChromeInstantActivateKind.L1Manager,
            "L1.Company" => ChromeInstantActivateKind.L1Company,
            "L1.Compare" => ChromeInstantActivateKind.L1Compare,
            "L1.ResearchReport" => ChromeInstantActivateKind.L1ResearchReport,
            "L1.FundAnnouncement" => ChromeInstantActivateKind.L1FundAnnouncement,
            "L1.SeasonReport" => ChromeInstantActivateKind.L1SeasonReport,
            "L1.SmartPick" => ChromeInstantActivateKind.L1SmartPick,
            "L1.Portfolio" => ChromeInstantActivateKind.L1Portfolio,
            "L1.TimerBuy" => ChromeInstantActivateKind.L1TimerBuy,
            "L1.PrivatePeHolders" => ChromeInstantActivateKind.L1PrivatePeHolders,
            _ => ChromeInstantActivateKind.Unknown,
        };
        // The return value is derived from kind, so true always comes with a non-Unknown kind.
        return kind != ChromeInstantActivateKind.Unknown;
    }

    /// <summary>热壳即时 L1.Nav 注水：当前为实时页签时回落最新，避免误注水。</summary>
    public static LegacyBoardSection DecideL1NavBoardSection(LegacyBoardSection currentBoardSection) =>
        currentBoardSection == LegacyBoardSection.Realtime
            ? LegacyBoardSection.Latest
            : currentBoardSection;

    /// <summary>
    /// Passes the flag straight through: the workspace is revealed before the board section only
    /// while the main overlay is active.
    /// </summary>
    public static bool DecideRevealWorkspaceBeforeBoardSection(bool mainOverlayActive) => mainOverlayActive;
}

/// <summary>
/// Mutable navigation state shared by the shell. It starts in the Public universe with the Nav
/// toolbar tag and both reload flags false.
/// </summary>
public sealed class ChromeNavState
{
    public ChromeNavUniverse Universe { get; set; } = ChromeNavUniverse.Public;

    public string ToolbarSectionTag { get; set; } = ChromeToolbarTagCopyPresenter.Nav;

    public bool UniverseBoardNeedsReload { get; set; }

    public bool OpeningUniverseBoardReload { get; set; }

    /// <summary>
    /// Derived from Universe on every read, so it cannot go stale against the stored value.
    /// </summary>
    public bool IsPublic => Universe == ChromeNavUniverse.Public;

    /// <summary>
    /// Resets both reload flags together, so neither is left set after a reload cycle is cleared.
    /// </summary>
    public void ClearReloadFlags()
    {
        UniverseBoardNeedsReload = false;
        OpeningUniverseBoardReload = false;
    }

    public void Clear()
    {
        // Restores the same values as a new instance: Nav tag, Public universe and both flags
        // false.
        ToolbarSectionTag = ChromeToolbarTagCopyPresenter.Nav;
        Universe = ChromeNavUniverse.Public;
        ClearReloadFlags();
    }
}

/// <summary>
/// Each property calls UiMessages.Get on every access with its own key. The Chinese literal is the
/// fallback text when the key is missing.
/// </summary>
public static class ChromeNavUniverseCopyPresenter
{
    public static string NavShort => UiMessages.Get("NavUniverseNavShort", "净值");
    public static string Collective => UiMessages.Get("NavUniverseCollective", "集合理财");
    public static string Private => UiMessages.Get("NavUniversePrivate", "私募");
    public static string Public => UiMessages.Get("NavUniversePublic", "公募");
    public static string BoardCollectiveTitle => UiMessages.Get("NavUniverseBoardCollectiveTitle", "集合理财净值看板");
    public static string BoardPrivateTitle => UiMessages.Get("NavUniverseBoardPrivateTitle", "私募基金净值看板");
    public static string MenuCollective => UiMessages.Get("NavUniverseMenuCollective", "菜单：集合理财净值");
    public static string MenuPrivate => UiMessages.Get("NavUniverseMenuPrivate", "菜单：私募基金净值");
    public static string FundNav => UiMessages.Get("NavUniverseFundNav", "基金净值");
    public static string LatestNav => UiMessages.Get("NavUniverseLatestNav", "最新净值");
    public static string MoneyNav => UiMessages.Get("NavUniverseMoneyNav", "货币净值");
    public static string HistoryNav => UiMessages.Get("NavUniverseHistoryNav", "历史净值");
    public static string MoneyHistory => UiMessages.Get("NavUniverseMoneyHistory", "货币历史");
    public static string FavoriteFunds => UiMessages.Get("NavUniverseFavoriteFunds", "自选基金");
    public static string FavoriteMoneyShort => UiMessages.Get("NavUniverseFavoriteMoneyShort", "自选货基");
    public static string RealtimeValue => UiMessages.Get("NavUniverseRealtimeValue", "实时估值");
    public static string PrivateNav => UiMessages.Get("NavUniversePrivateNav", "私募净值");
    public static string Favorite => UiMessages.Get("NavUniverseFavorite", "自选");
    public static string FavoriteMoney => UiMessages.Get("NavUniverseFavoriteMoney", "自选货币");
    public static string RealtimeLoading => UiMessages.Get("NavUniverseRealtimeLoading", "正在加载实时估值…");
    public static string CollectiveNav => UiMessages.Get("NavUniverseCollectiveNav", "集合理财净值");
    public static string PrivateFundNav => UiMessages.Get("NavUniversePrivateFundNav", "私募基金净值");

    public static string PrivateL2ReducedHint =>
        UiMessages.Get("NavUniversePrivateL2ReducedHint", "页签仅最新/历史/自选");

    /// <summary>
    /// Wraps the reduced-tab hint in full-width parentheses after the private menu label.
    /// </summary>
    public static string FormatActivatedPrivateStatus() =>
        $"{MenuPrivate}（{PrivateL2ReducedHint}）";

    /// <summary>
    /// The message template comes from the table and is formatted with CurrentCulture; label fills
    /// the {0} slot. If a localized template lacks {0}, the label is dropped.
    /// </summary>
    public static string FormatSnapshotShown(string label) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NavUniverseSnapshotShown", "当前显示{0}快照数据。"), label);

    public static string FormatHistoryHint(string label) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NavUniverseHistoryHint", "选择日期查看{0}（按日整表，对齐热壳披露日）。"), label);

    public static string FormatFavoriteHasRows(string label) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NavUniverseFavoriteHasRows", "当前显示本地{0}，点击任一行可继续打开详情。"), label);

    public static string FormatFavoriteEmpty(string label) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NavUniverseFavoriteEmpty", "当前还没有本地{0}，先从详情页加入后会显示在这里。"), label);

    public static string FormatMoneyFavoriteHasRows(string label) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NavUniverseMoneyFavoriteHasRows", "当前显示本地{0}结果。"), label);

    /// <summary>
    /// Text for the empty money-favorites list. Its default template mentions the money-category
    /// filter, unlike FormatFavoriteEmpty.
    /// </summary>
    public static string FormatMoneyFavoriteEmpty(string label) =>
        string.Format(CultureInfo.CurrentCulture, UiMessages.Get("NavUniverseMoneyFavoriteEmpty", "当前还没有命中货币分类的本地{0}。"), label);
}
