/*
 * Maps a ChromeNavUniverse value onto each per-universe choice the chrome needs: labels, tab
 * widths, API and disk universe codes, announcement and company-list segments, tooltips, status
 * text, and which board sections may appear. Collective and Private get their own arms, and any
 * other value falls to the public default. Three fixed section arrays drive IsSectionVisible,
 * which gates IsBoardSectionProgrammaticallyAllowed and then ResolveEffectiveSection, so a
 * requested section outside a universe's list becomes LatestNav. ResolveSectionDisplayLabel feeds
 * both the tab-width buckets and the hint text. In reverse, menu labels lose a one-character "(X)"
 * suffix and are compared ordinally to recover a universe.
 */
using Mivarel.Application;
using Mivarel.Application.Funds;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// 중앙센터 SoT NAV(F/Q/비상장) 전환 공통 계약.
/// Q·비상장은 한 줄/게시판 금지 — Presentation SoT + CI source lint.
/// </summary>
public static class ChromeNavUniversePresenter
{
    /// <summary>
    /// Used for every universe that is neither Collective nor Private. It is the only list holding
    /// RealtimeValue, and ResolveVisibleBoardSections hands it out in this order.
    /// </summary>
    private static readonly LegacyBoardSection[] PublicSections =
    {
        LegacyBoardSection.LatestNav,
        LegacyBoardSection.RealtimeValue,
        LegacyBoardSection.HistoryNav,
        LegacyBoardSection.FavoriteFunds,
        LegacyBoardSection.MoneyNav,
        LegacyBoardSection.MoneyHistory,
        LegacyBoardSection.FavoriteMoney,
    };

    /// <summary>
    /// 집합투자 NAV — 실시간값 미노출 (host PublicNav 계약).
    /// </summary>
    private static readonly LegacyBoardSection[] CollectiveSections =
    {
        LegacyBoardSection.LatestNav,
        LegacyBoardSection.HistoryNav,
        LegacyBoardSection.FavoriteFunds,
        LegacyBoardSection.MoneyNav,
        LegacyBoardSection.MoneyHistory,
        LegacyBoardSection.FavoriteMoney,
    };

    /// <summary>비공개 NAV — 비상장 PE 우선. 실시간값 미노출.</summary>
    private static readonly LegacyBoardSection[] PrivateSections =
    {
        LegacyBoardSection.LatestNav,
        LegacyBoardSection.HistoryNav,
        LegacyBoardSection.FavoriteFunds,
    };

    /// <summary>중앙센터 상단 NAV 탭 id (BUTTON 반복 방지 — host ChromeToolbarSpec 와 일치).</summary>
    public static string NavPrimaryToolbarTag => ChromeNavUniverseCopyPresenter.NavShort;

    /// <summary>
    /// The public default returns the same NavShort string that NavPrimaryToolbarTag exposes.
    /// </summary>
    public static string ResolvePrimaryDisplayLabel(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => ChromeNavUniverseCopyPresenter.Collective,
            ChromeNavUniverse.Private => ChromeNavUniverseCopyPresenter.Private,
            _ => ChromeNavUniverseCopyPresenter.NavShort,
        };

    /// <summary>
    /// Only Collective gets 64. Private and the public default both get 40.
    /// </summary>
    public static double ResolvePrimaryMinWidth(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => 64,
            _ => 40,
        };

    /// <summary>
    /// 메뉴·보기 명령 — host MainWindow / wpf 행이 참조 전 공개 차단.
    /// </summary>
    public static bool RequiresPublicChromeBlock(MainChromeCommandKind kind)
        => kind switch
        {
            MainChromeCommandKind.OpenAccountCenter
                or MainChromeCommandKind.OpenFavoriteFunds
                or MainChromeCommandKind.OpenMoneyFavoriteFunds
                or MainChromeCommandKind.OpenIndexMarket
                or MainChromeCommandKind.OpenAppearanceSettings
                or MainChromeCommandKind.OpenTimerBuyCompare
                or MainChromeCommandKind.OpenFundCompare
                or MainChromeCommandKind.OpenResearchReport
                or MainChromeCommandKind.OpenListedFundMarket
                or MainChromeCommandKind.OpenSeasonReport
                or MainChromeCommandKind.OpenSmartPick => true,
            _ => false,
        };

    /// <summary>
    /// Only OpenPrivatePeHolders returns true. Commands that RequiresPublicChromeBlock blocks still
    /// return false here, so callers that need both checks must call both.
    /// </summary>
    public static bool RequiresPrivateChromeBlock(MainChromeCommandKind kind)
        => kind is MainChromeCommandKind.OpenPrivatePeHolders;

    /// <summary>집합투자·비상장 등록 API universe 쿼리 (행동 불변).</summary>
    public static string ResolveManagerListUniverse(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => "Q",
            ChromeNavUniverse.Private => "S",
            _ => "F",
        };

    /// <summary>회사 목록(운용사·신탁사·사무관리회사) — Manager* + CompanyRating OPTION UI 계약.</summary>
    public static string ResolveFundRatingListUniverse(ChromeNavUniverse universe)
        => ResolveManagerListUniverse(universe);

    /// <summary>펀드 운용사공시 등록 URL universe (Q=접수분·비상장 공시).</summary>
    public static FundAnnouncementUniverse ResolveFundAnnouncementUniverse(ChromeNavUniverse universe)
        => universe switch
        {
            ChromeNavUniverse.Collective => FundAnnouncementUniverse.Collective,
            ChromeNavUniverse.Private => FundAnnouncementUniverse.Private,
            _ => FundAnnouncementUniverse.Public,
        };

    /// <summary>회사 목록 디스크 세그먼트 — public-cache / RatingCollective / RatingPrivate.</summary>
    public static FundCompanyListSegment ResolveCompanyListSegment(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => FundCompanyListSegment.Collective,
            ChromeNavUniverse.Private => FundCompanyListSegment.PrivatePe,
            _ => FundCompanyListSegment.Public,
        };

    /// <summary>
    /// Reverse of the code mapping: " q " is trimmed and upper-cased, so it yields the Collective
    /// label and "s" yields the Private label. Null, empty, "F" and any unknown code yield the
    /// Public label.
    /// </summary>
    public static string ResolveManagerListUniverseLabel(string? universeCode)
    {
        // Null becomes "F" before Trim runs, so Trim never sees null.
        var code = (universeCode ?? "F").Trim().ToUpperInvariant();
        return code switch
        {
            "Q" => ChromeNavUniverseCopyPresenter.Collective,
            "S" => ChromeNavUniverseCopyPresenter.Private,
            _ => ChromeNavUniverseCopyPresenter.Public,
        };
    }

    /// <summary>
    /// Shares ResolveManagerListUniverseLabel's mapping, so the manager list and rating list always
    /// show the same label for a given code.
    /// </summary>
    public static string ResolveFundRatingListUniverseLabel(string? universeCode)
        => ResolveManagerListUniverseLabel(universeCode);

    /// <summary>운용사 순번 디스크/복사 prefix — Manager* + CompanyRating 공통 (F/Q/S).</summary>
    public static string ResolveUniverseCode(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => "Q",
            ChromeNavUniverse.Private => "S",
            _ => "F",
        };

    /// <summary>NAV history seed universe 쿼리.</summary>
    public static string ResolveHistoryAsOfApiUniverse(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => "collective",
            ChromeNavUniverse.Private => "private",
            _ => "public",
        };

    /// <summary>NAV 진단 표시용 시장 라벨 (공개/집합투자/비공개).</summary>
    public static string ResolveDiagnosticMarketLabel(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => ChromeNavUniverseCopyPresenter.Collective,
            ChromeNavUniverse.Private => ChromeNavUniverseCopyPresenter.Private,
            _ => ChromeNavUniverseCopyPresenter.Public,
        };

    /// <summary>NAV 그룹 탭 툴팁 — host ChromeToolbarSpec/MainChromeToolbarTooltipPresenter 위임.</summary>
    public static string ResolvePrimaryTooltip(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => ChromeNavUniverseCopyPresenter.BoardCollectiveTitle,
            ChromeNavUniverse.Private => ChromeNavUniverseCopyPresenter.BoardPrivateTitle,
            _ => MainChromeToolbarTooltipPresenter.ResolveTooltip(NavPrimaryToolbarTag),
        };

    /// <summary>
    /// Collective returns MenuCollective as is and Private uses its own formatter. Only the public
    /// default passes FundNav through BuildMenuStatus.
    /// </summary>
    public static string BuildActivatedStatus(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => ChromeNavUniverseCopyPresenter.MenuCollective,
            ChromeNavUniverse.Private => ChromeNavUniverseCopyPresenter.FormatActivatedPrivateStatus(),
            _ => MainCommandStatusTextHelper.BuildMenuStatus(ChromeNavUniverseCopyPresenter.FundNav),
        };

    /// <summary>
    /// Returns the shared static arrays typed as read-only lists.
    /// </summary>
    public static IReadOnlyList<LegacyBoardSection> ResolveVisibleBoardSections(ChromeNavUniverse universe) =>
        universe switch
        {
            ChromeNavUniverse.Collective => CollectiveSections,
            ChromeNavUniverse.Private => PrivateSections,
            _ => PublicSections,
        };

    /// <summary>
    /// Linear scan over at most seven entries, using the same list that ResolveVisibleBoardSections
    /// returns.
    /// </summary>
    public static bool IsSectionVisible(ChromeNavUniverse universe, LegacyBoardSection section)
    {
        var sections = ResolveVisibleBoardSections(universe);
        for (var i = 0; i < sections.Count; i++)
        {
            if (sections[i] == section)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 공개 NAV는 프로그램 호출(OpenLegacyBoardSection)에서 실시간 값을 항상 허용하고, 그 외에는 가시 탭만 허용한다.
    /// </summary>
    public static bool IsBoardSectionProgrammaticallyAllowed(ChromeNavUniverse universe, LegacyBoardSection section)
    {
        // Public plus RealtimeValue is accepted before the list lookup, so it stays allowed even
        // if PublicSections changes. This check names Public explicitly, so other unlisted enum
        // values do not get this shortcut.
        if (section == LegacyBoardSection.RealtimeValue && universe == ChromeNavUniverse.Public)
        {
            return true;
        }

        return IsSectionVisible(universe, section);
    }

    /// <summary>
    /// 새 차단 메뉴 명령은 오버라이드를 끄고, 기존 오버라이드가 차단되면 공통 기본 섹션으로 정규화 (Q·비상장 엔트리 호환).
    /// </summary>
    public static LegacyBoardSection ResolveEffectiveSection(ChromeNavUniverse universe, LegacyBoardSection requested)
    {
        // Any section that is not allowed collapses to LatestNav, which every section list
        // contains. For example, Private with MoneyNav, or Collective with RealtimeValue, both
        // return LatestNav.
        if (!IsBoardSectionProgrammaticallyAllowed(universe, requested))
        {
            return LegacyBoardSection.LatestNav;
        }

        return requested;
    }

    /// <summary>가시 탭 — 유니버스별 고유 스냅샷 이름까지 노출.</summary>
    public static string ResolveSectionDisplayLabel(ChromeNavUniverse universe, LegacyBoardSection section) =>
        universe switch
        {
            ChromeNavUniverse.Collective =>
                section switch
                {
                    LegacyBoardSection.LatestNav => ChromeNavUniverseCopyPresenter.LatestNav,
                    LegacyBoardSection.MoneyNav => ChromeNavUniverseCopyPresenter.MoneyNav,
                    LegacyBoardSection.HistoryNav => ChromeNavUniverseCopyPresenter.HistoryNav,
                    LegacyBoardSection.MoneyHistory => ChromeNavUniverseCopyPresenter.MoneyHistory,
                    LegacyBoardSection.FavoriteFunds => ChromeNavUniverseCopyPresenter.FavoriteFunds,
                    LegacyBoardSection.FavoriteMoney => ChromeNavUniverseCopyPresenter.FavoriteMoneyShort,
                    LegacyBoardSection.RealtimeValue => ChromeNavUniverseCopyPresenter.RealtimeValue,
                    _ => ChromeNavUniverseCopyPresenter.LatestNav,
                },
            ChromeNavUniverse.Private =>
                section switch
                {
                    LegacyBoardSection.LatestNav => ChromeNavUniverseCopyPresenter.PrivateNav,
                    LegacyBoardSection.HistoryNav => ChromeNavUniverseCopyPresenter.HistoryNav,
                    LegacyBoardSection.FavoriteFunds => ChromeNavUniverseCopyPresenter.Favorite,
                    LegacyBoardSection.MoneyNav => ChromeNavUniverseCopyPresenter.MoneyNav,
                    LegacyBoardSection.MoneyHistory => ChromeNavUniverseCopyPresenter.MoneyHistory,
                    LegacyBoardSection.FavoriteMoney => ChromeNavUniverseCopyPresenter.FavoriteMoney,
                    LegacyBoardSection.RealtimeValue => ChromeNavUniverseCopyPresenter.RealtimeValue,
                    _ => ChromeNavUniverseCopyPresenter.PrivateNav,
                },
            _ =>
                section switch
                {
                    LegacyBoardSection.LatestNav => ChromeNavUniverseCopyPresenter.LatestNav,
                    LegacyBoardSection.MoneyNav => ChromeNavUniverseCopyPresenter.MoneyNav,
                    LegacyBoardSection.RealtimeValue => ChromeNavUniverseCopyPresenter.RealtimeValue,
                    LegacyBoardSection.HistoryNav => ChromeNavUniverseCopyPresenter.HistoryNav,
                    LegacyBoardSection.MoneyHistory => ChromeNavUniverseCopyPresenter.MoneyHistory,
                    LegacyBoardSection.FavoriteFunds => ChromeNavUniverseCopyPresenter.FavoriteFunds,
                    LegacyBoardSection.FavoriteMoney => ChromeNavUniverseCopyPresenter.FavoriteMoney,
                    _ => ChromeNavUniverseCopyPresenter.LatestNav,
                },
        };

    /// <summary>
    /// 짧은 탭(실시간·최신 NAV)은 기본(0) 유지, 긴 탭만 고폭 — 헤더 페이지 탭 72px 규칙 오버라이드.
    /// </summary>
    public static double ResolveSectionTabMinWidth(ChromeNavUniverse universe, LegacyBoardSection section)
    {
        // Buckets by the universe-specific label's length in UTF-16 units, checked from largest
        // down: 10 or more gives 148, 7 to 9 gives 118, 5 or 6 gives 96, and shorter gives 0. A
        // 12-character label returns 148. Testing the smaller thresholds first would send it to
        // 96.
        var label = ResolveSectionDisplayLabel(universe, section);
        if (label.Length >= 10)
        {
            return 148;
        }

        if (label.Length >= 7)
        {
            return 118;
        }

        if (label.Length >= 5)
        {
            return 96;
        }

        return 0;
    }

    /// <summary>
    /// The hint text is chosen by section alone, while the label inside it depends on the universe.
    /// hasFavoriteRows only matters for the two favorite sections.
    /// </summary>
    public static string ResolveSectionHint(
        ChromeNavUniverse universe,
        LegacyBoardSection section,
        bool hasFavoriteRows)
    {
        // The label is computed even for RealtimeValue, whose loading text ignores it. Sections
        // not listed in the switch get an empty string.
        var label = ResolveSectionDisplayLabel(universe, section);
        return section switch
        {
            LegacyBoardSection.LatestNav => ChromeNavUniverseCopyPresenter.FormatSnapshotShown(label),
            LegacyBoardSection.MoneyNav => ChromeNavUniverseCopyPresenter.FormatSnapshotShown(label),
            LegacyBoardSection.RealtimeValue => ChromeNavUniverseCopyPresenter.RealtimeLoading,
            LegacyBoardSection.HistoryNav => ChromeNavUniverseCopyPresenter.FormatHistoryHint(label),
            LegacyBoardSection.MoneyHistory => ChromeNavUniverseCopyPresenter.FormatHistoryHint(label),
            LegacyBoardSection.FavoriteFunds => hasFavoriteRows
                ? ChromeNavUniverseCopyPresenter.FormatFavoriteHasRows(label)
                : ChromeNavUniverseCopyPresenter.FormatFavoriteEmpty(label),
            LegacyBoardSection.FavoriteMoney => hasFavoriteRows
                ? ChromeNavUniverseCopyPresenter.FormatMoneyFavoriteHasRows(label)
                : ChromeNavUniverseCopyPresenter.FormatMoneyFavoriteEmpty(label),
            _ => string.Empty,
        };
    }

    /// <summary>
    /// 메뉴 체크 상태에서 유니버스·섹션 역매핑 (family 라디오 엔트리 공통).
    /// 순서: 펀드 > 집합투자 > 비상장 — exact label only, no contains(NAV).
    /// </summary>
    public static bool TryResolveFromMenuLabel(
        string? label,
        out ChromeNavUniverse universe,
        out LegacyBoardSection section)
    {
        // Tries FundNav, then CollectiveNav, then PrivateFundNav, using exact ordinal equality
        // after normalization. A match always pairs the universe with LatestNav.
        var menu = NormalizeMenuLabel(label);
        if (string.Equals(menu, ChromeNavUniverseCopyPresenter.FundNav, StringComparison.Ordinal))
        {
            universe = ChromeNavUniverse.Public;
            section = LegacyBoardSection.LatestNav;
            return true;
        }

        if (string.Equals(menu, ChromeNavUniverseCopyPresenter.CollectiveNav, StringComparison.Ordinal))
        {
            universe = ChromeNavUniverse.Collective;
            section = LegacyBoardSection.LatestNav;
            return true;
        }

        if (string.Equals(menu, ChromeNavUniverseCopyPresenter.PrivateFundNav, StringComparison.Ordinal))
        {
            universe = ChromeNavUniverse.Private;
            section = LegacyBoardSection.LatestNav;
            return true;
        }

        // On no match the out values are still Public and LatestNav, so callers must test the
        // return value rather than the outputs.
        universe = ChromeNavUniverse.Public;
        section = LegacyBoardSection.LatestNav;
        return false;
    }

    /// <summary>
    /// Uses the same suffix normalization as TryResolveFromMenuLabel and matches the MoneyNav text
    /// only.
    /// </summary>
    public static bool IsMoneyNavMenuLabel(string? label) =>
        string.Equals(NormalizeMenuLabel(label), ChromeNavUniverseCopyPresenter.MoneyNav, StringComparison.Ordinal);

    /// <summary>
    /// After CleanLabel, strips one trailing "(X)" where X is a single ASCII letter or digit.
    /// "Abc(N)" becomes "Abc", and "Abc (N)" becomes "Abc " with the space kept. "Abc(NN)" and
    /// "Abc(-)" stay unchanged.
    /// </summary>
    private static string NormalizeMenuLabel(string? label)
    {
        var text = MainChromeDefinitionPresenter.CleanLabel(label ?? string.Empty);
        if (!text.EndsWith(")", StringComparison.Ordinal))
        {
            return text;
        }

        var open = text.LastIndexOf('(');
        // open <= 0 rejects a missing '(' (-1) and a '(' at the very start, such as "(N)". open >=
        // Length - 2 rejects an empty pair: for "Abc()", length 5, open 3 equals 3.
        if (open <= 0 || open >= text.Length - 2)
        {
            return text;
        }

        // The slice runs from just after '(' up to, but not including, the final ')'.
        var suffix = text[(open + 1)..^1];
        if (suffix.Length != 1 || !char.IsAsciiLetterOrDigit(suffix[0]))
        {
            return text;
        }

        return text[..open];
    }
}
