/*
 * Turns a legacy board section into a LegacyBoardSectionState holding its label, content mode,
 * fund list and hint text. From that state it then derives a favourites header, the hint to show
 * next to a loaded snapshot, and a load request, so Build runs before the other public methods.
 * Board and NAV sections get an empty fund list and a hint resolved with false. The two favourite
 * sections go through one shared FavoriteFundsPagePresenter, which yields the funds and a total
 * count that drives their hint.
 */
using System.Linq;
using Mivarel.Application;
using Mivarel.Application.Accounts;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>旧版净值看板分区页状态解析（不依赖 Avalonia）。</summary>
public sealed class LegacyBoardSectionPresenter
{
    /// <summary>
    /// Created once per instance and reused by both favourite builders; the class holds no other
    /// state.
    /// </summary>
    private readonly FavoriteFundsPagePresenter _favoriteFundsPagePresenter = new();

    /// <summary>
    /// Overload that uses the default navigation universe.
    /// </summary>
    public LegacyBoardSectionState Build(
        LegacyBoardSection section,
        IReadOnlyList<FavoriteFundRecord> favoriteFunds) =>
        Build(ChromeNavUniverse.NavigationDefault, section, favoriteFunds);

    /// <summary>
    /// For example, Nav maps to content mode Nav, an empty fund list and the hint
    /// ResolveSectionHint gives for false.
    /// </summary>
    public LegacyBoardSectionState Build(
        ChromeNavUniverse universe,
        LegacyBoardSection section,
        IReadOnlyList<FavoriteFundRecord> favoriteFunds)
    {
        // Favourites are checked even for sections that ignore them, so a null list always throws.
        ArgumentNullException.ThrowIfNull(favoriteFunds);
        // This label is used by the five non-favourite branches; the favourite helpers resolve the
        // same label again from universe and section.
        var displayName = ChromeNavUniversePresenter.ResolveSectionDisplayLabel(universe, section);

        // Board-type sections carry no fund list; only the two favourite sections fill Funds. An
        // unknown section throws.
        return section switch
        {
            LegacyBoardSection.HotMivarel => new LegacyBoardSectionState(
                section,
                displayName,
                LegacyBoardContentMode.Board,
                [],
                ChromeNavUniversePresenter.ResolveSectionHint(universe, section, false)),
            LegacyBoardSection.MoneyMivarel => new LegacyBoardSectionState(
                section,
                displayName,
                LegacyBoardContentMode.MoneyBoard,
                [],
                ChromeNavUniversePresenter.ResolveSectionHint(universe, section, false)),
            LegacyBoardSection.NavTurningPoints => BuildSectionState(
                section,
                displayName,
                LegacyBoardContentMode.NavTurningPoints,
                ChromeNavUniversePresenter.ResolveSectionHint(universe, section, false)),
            LegacyBoardSection.Nav => BuildSectionState(
                section,
                displayName,
                LegacyBoardContentMode.Nav,
                ChromeNavUniversePresenter.ResolveSectionHint(universe, section, false)),
            LegacyBoardSection.MoneyNav => BuildSectionState(
                section,
                displayName,
                LegacyBoardContentMode.MoneyNav,
                ChromeNavUniversePresenter.ResolveSectionHint(universe, section, false)),
            LegacyBoardSection.FavoriteFunds => BuildFavoriteFundsState(universe, section, favoriteFunds),
            LegacyBoardSection.MoneyFavoriteFunds => BuildMoneyFavoriteFundsState(universe, section, favoriteFunds),
            _ => throw new ArgumentOutOfRangeException(nameof(section), section, null)
        };
    }

    /// <summary>
    /// Works for any state, but only the favourite sections can carry funds, so every other section
    /// takes the empty path.
    /// </summary>
    public string BuildFavoriteHeader(LegacyBoardSectionState state)
    {
        ArgumentNullException.ThrowIfNull(state);
        // The empty check must come first, because Max over an empty list throws.
        if (state.Funds.Count == 0)
        {
            return state.DisplayName + LegacyBoardSectionCopyPresenter.EmptySuffix;
        }

        // The header shows the most recent AddedAt among the funds on the page.
        var latestAddedAt = state.Funds.Max(fund => fund.AddedAt);
        // For example, if the funds were added at times t1 and t2 with t1 < t2, the header is
        // built from t2.
        return LegacyBoardSectionCopyPresenter.FormatRecentAdded(state.DisplayName, latestAddedAt);
    }

    /// <summary>
    /// Both arguments are required even when only one of them decides the result.
    /// </summary>
    public string ResolveSnapshotHint(NavBoardSnapshot snapshot, LegacyBoardSectionState state)
    {
        ArgumentNullException.ThrowIfNull(snapshot);
        ArgumentNullException.ThrowIfNull(state);
        // An empty favourites page shows its own hint (the "no favourites" wording); all other
        // cases defer to the snapshot's hint.
        return state.UsesFavoriteBoardHeader && state.Funds.Count == 0
            ? state.HintText
            : snapshot.HintText;
    }

    /// <summary>
    /// With no explicit range, the default history range is built from referenceDate.
    /// </summary>
    public LegacyBoardLoadRequest BuildLoadRequest(
        LegacyBoardSectionState state,
        string? fundCode,
        string? fundName,
        DateTime referenceDate) =>
        BuildLoadRequest(state, fundCode, fundName, LegacyBoardHistoryDateRangePresenter.BuildDefault(referenceDate));

    /// <summary>
    /// The fund code and name may be null; they pass through to FromState without checks, and only
    /// the state and range are validated.
    /// </summary>
    public LegacyBoardLoadRequest BuildLoadRequest(
        LegacyBoardSectionState state,
        string? fundCode,
        string? fundName,
        LegacyBoardHistoryDateRange dateRange)
    {
        ArgumentNullException.ThrowIfNull(state);
        ArgumentNullException.ThrowIfNull(dateRange);
        // The two-overload design means callers that pass only a reference date get the range from
        // LegacyBoardHistoryDateRangePresenter.BuildDefault.
        return LegacyBoardLoadRequest.FromState(state, fundCode, fundName, dateRange);
    }

    /// <summary>
    /// The hint flag comes from page.TotalCount rather than the count of page.Funds, and it chooses
    /// between the populated and empty favourite hints.
    /// </summary>
    private LegacyBoardSectionState BuildFavoriteFundsState(
        ChromeNavUniverse universe,
        LegacyBoardSection section,
        IReadOnlyList<FavoriteFundRecord> favoriteFunds)
    {
        // money false lists non-money favourites; the money variant below passes true.
        var page = _favoriteFundsPagePresenter.BuildForBoard(universe, favoriteFunds, money: false);
        var displayName = ChromeNavUniversePresenter.ResolveSectionDisplayLabel(universe, section);
        // Funds here is the page's list, which BuildFavoriteHeader and ResolveSnapshotHint later
        // test for emptiness.
        return new LegacyBoardSectionState(
            section,
            displayName,
            LegacyBoardContentMode.FavoriteFunds,
            page.Funds,
            ChromeNavUniversePresenter.ResolveSectionHint(universe, section, page.TotalCount > 0));
    }

    private LegacyBoardSectionState BuildMoneyFavoriteFundsState(
        ChromeNavUniverse universe,
        LegacyBoardSection section,
        IReadOnlyList<FavoriteFundRecord> favoriteFunds)
    {
        // Apart from the money flag and content mode MoneyFavoriteFunds, this mirrors the
        // non-money builder above.
        var page = _favoriteFundsPagePresenter.BuildForBoard(universe, favoriteFunds, money: true);
        var displayName = ChromeNavUniversePresenter.ResolveSectionDisplayLabel(universe, section);
        return new LegacyBoardSectionState(
            section,
            displayName,
            LegacyBoardContentMode.MoneyFavoriteFunds,
            page.Funds,
            ChromeNavUniversePresenter.ResolveSectionHint(universe, section, page.TotalCount > 0));
    }

    /// <summary>
    /// Shared by the three NAV-type sections; the two board sections build the same shape inline
    /// with their own content modes.
    /// </summary>
    private static LegacyBoardSectionState BuildSectionState(
        LegacyBoardSection section,
        string displayName,
        LegacyBoardContentMode contentMode,
        string hintText)
    {
        // The fund list is always empty here, so the header and snapshot-hint methods treat these
        // states as having no funds.
        return new LegacyBoardSectionState(
            section,
            displayName,
            contentMode,
            [],
            hintText);
    }
}
