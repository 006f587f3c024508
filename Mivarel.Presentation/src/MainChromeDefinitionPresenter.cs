/*
 * Holds the main window's menu and toolbar layouts as label strings and turns a clicked label into
 * a MainChromeCommand. ToolbarDefinitions and HiddenToolbarItems are the only shared state.
 * BuildToolbarLayout and HasNextVisibleToolbarItem read them to number the default toolbar, while
 * the Collective and Private toolbars are fixed lists. Incoming labels go through CleanLabel,
 * which drops text after a tab, every ampersand and a trailing one-character "(X)", and are then
 * compared ordinally. ResolveMenuCommand and ResolveToolbarCommand each try a fixed chain of
 * Is…Entry predicates and return on the first match, so chain order decides any label that more
 * than one predicate accepts.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;

namespace Mivarel.Presentation;

/// <summary>
/// All members are static, and the two collections below are only read after type initialization,
/// so no call depends on another having run first.
/// </summary>
public static class MainChromeDefinitionPresenter
{
    /// <summary>
    /// Each entry other than "|" takes the next shortcut number in array order, whether it is shown
    /// or hidden, and "|" takes none. Counted that way, Nav is 1, Broker 3, Index 4, Account 9,
    /// Valuation 10, Sip 17 and Announcement 20. Inserting or removing an entry therefore renumbers
    /// every item after it in the default toolbar.
    /// </summary>
    private static readonly string[] ToolbarDefinitions =
    [
        MainChromeDefinitionCopyPresenter.ToolbarNav,
        MainChromeDefinitionCopyPresenter.ToolbarListed,
        MainChromeDefinitionCopyPresenter.ToolbarBroker,
        MainChromeDefinitionCopyPresenter.ToolbarIndex,
        MainChromeDefinitionCopyPresenter.ToolbarTrend,
        MainChromeDefinitionCopyPresenter.ToolbarFavorite,
        "|",
        MainChromeDefinitionCopyPresenter.ToolbarNews,
        MainChromeDefinitionCopyPresenter.ToolbarResearch,
        "|",
        MainChromeDefinitionCopyPresenter.ToolbarAccount,
        MainChromeDefinitionCopyPresenter.ToolbarValuation,
        "|",
        MainChromeDefinitionCopyPresenter.ToolbarSeason,
        MainChromeDefinitionCopyPresenter.ToolbarRating,
        MainChromeDefinitionCopyPresenter.ToolbarManager,
        MainChromeDefinitionCopyPresenter.ToolbarCompany,
        MainChromeDefinitionCopyPresenter.ToolbarSmartPick,
        MainChromeDefinitionCopyPresenter.ToolbarPortfolio,
        MainChromeDefinitionCopyPresenter.ToolbarSip,
        MainChromeDefinitionCopyPresenter.ToolbarCompare,
        MainChromeDefinitionCopyPresenter.ToolbarReport,
        MainChromeDefinitionCopyPresenter.ToolbarAnnouncement,
        "|",
        MainChromeDefinitionCopyPresenter.ToolbarSettings,
        MainChromeDefinitionCopyPresenter.ToolbarHelp,
        MainChromeDefinitionCopyPresenter.ToolbarCommunity,
    ];

    /// <summary>
    /// Labels in this set are left out of the default toolbar but still use up their shortcut
    /// number, so Index stays 4 even though Broker before it is hidden. HasNextVisibleToolbarItem
    /// also checks this set to decide whether a separator has anything after it. Ordinal comparison
    /// means a label must match the constant exactly, case included.
    /// </summary>
    private static readonly HashSet<string> HiddenToolbarItems = new(StringComparer.Ordinal)
    {
        MainChromeDefinitionCopyPresenter.ToolbarBroker,
        MainChromeDefinitionCopyPresenter.ToolbarFavorite,
        MainChromeDefinitionCopyPresenter.ToolbarNews,
        MainChromeDefinitionCopyPresenter.ToolbarResearch,
        MainChromeDefinitionCopyPresenter.ToolbarHelp,
        MainChromeDefinitionCopyPresenter.ToolbarCommunity,
        MainChromeDefinitionCopyPresenter.ToolbarSettings,
    };

    /// <summary>
    /// A new list is built on every call. Each definition pairs a top-level header with its items
    /// in display order, and a "-" item marks a separator inside that menu. Many item labels are
    /// the same constants the predicates below compare against, such as
    /// MenuSingleFundManagerAnalysis in IsFundManagerEntry and the four history labels in
    /// IsHistoryNavEntry. A click on one of them resolves without any separate mapping table.
    /// </summary>
    public static IReadOnlyList<MainChromeMenuDefinition> BuildMenuDefinitions() =>
    [
        new MainChromeMenuDefinition(
            MainChromeDefinitionCopyPresenter.MenuMarket,
            [
                MainChromeDefinitionCopyPresenter.MenuFundNav,
                MainChromeDefinitionCopyPresenter.MenuRealtimeValuation,
                MainChromeDefinitionCopyPresenter.MenuListedFunds,
                MainChromeDefinitionCopyPresenter.MenuIndex,
                "-",
                MainChromeDefinitionCopyPresenter.MenuCollectiveNav,
                MainChromeDefinitionCopyPresenter.MenuPrivateNav,
                "-",
                MainChromeDefinitionCopyPresenter.MenuHistoryNav,
                MainChromeDefinitionCopyPresenter.MenuMoneyNav,
                MainChromeDefinitionCopyPresenter.MenuMoneyHistoryNav,
                MainChromeDefinitionCopyPresenter.MenuCollectiveHistoryNav,
                MainChromeDefinitionCopyPresenter.MenuPrivateHistoryNav]),
        new MainChromeMenuDefinition(
            MainChromeDefinitionCopyPresenter.MenuNewsCenter,
            [
                MainChromeDefinitionCopyPresenter.MenuFundAnnouncements,
                MainChromeDefinitionCopyPresenter.MenuResearchReports]),
        new MainChromeMenuDefinition(
            MainChromeDefinitionCopyPresenter.MenuFundAnalysis,
            [
                MainChromeDefinitionCopyPresenter.MenuSeasonReportAnalysis,
                MainChromeDefinitionCopyPresenter.MenuFundRating,
                MainChromeDefinitionCopyPresenter.MenuFundManagerAnalysis,
                MainChromeDefinitionCopyPresenter.MenuFundCompanyAnalysis,
                "-",
                MainChromeDefinitionCopyPresenter.MenuSingleFundAnalysis,
                MainChromeDefinitionCopyPresenter.MenuSingleFundFundAnalysis,
                MainChromeDefinitionCopyPresenter.MenuSingleFundManagerAnalysis,
                MainChromeDefinitionCopyPresenter.MenuSingleFundCompanyAnalysis]),
        new MainChromeMenuDefinition(
            MainChromeDefinitionCopyPresenter.MenuMyFunds,
            [MainChromeDefinitionCopyPresenter.MenuMyAccount]),
        new MainChromeMenuDefinition(
            MainChromeDefinitionCopyPresenter.MenuFundTools,
            [
                MainChromeDefinitionCopyPresenter.MenuFundCompare,
                MainChromeDefinitionCopyPresenter.MenuSmartPick,
                "-",
                MainChromeDefinitionCopyPresenter.MenuSipCalculator,
                MainChromeDefinitionCopyPresenter.MenuPurchaseSubscribeCalculator,
                MainChromeDefinitionCopyPresenter.MenuRedeemCalculator,
                MainChromeDefinitionCopyPresenter.MenuCalculator]),
        new MainChromeMenuDefinition(
            MainChromeDefinitionCopyPresenter.MenuSettings,
            [
                MainChromeDefinitionCopyPresenter.MenuSettingsItem,
                MainChromeDefinitionCopyPresenter.MenuRelogin,
                "-",
                MainChromeDefinitionCopyPresenter.MenuModifyRegistration,
                "-",
                MainChromeDefinitionCopyPresenter.MenuAbout,
            ])
    ];

    /// <summary>Toolbar layout for the default MIVAREL universe.</summary>
    public static IReadOnlyList<MainChromeToolbarEntry> BuildToolbarLayout()
        => BuildToolbarLayout(ChromeNavUniverse.Mivarel);

    /// <summary>
    /// Only Collective and Private get the fixed lists; every other universe, Mivarel included,
    /// takes the numbered loop below. The fixed lists use their own numbers, so Rating is 10 there
    /// but 12 in the default layout.
    /// </summary>
    public static IReadOnlyList<MainChromeToolbarEntry> BuildToolbarLayout(ChromeNavUniverse universe)
    {
        // The Collective and Private layouts are fixed lists with hand-set shortcut numbers. They do
        // not read ToolbarDefinitions or HiddenToolbarItems, so edits to those leave these two
        // layouts unchanged.
        if (universe == ChromeNavUniverse.Collective)
            return
            [
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarNav, 1),
                MainChromeToolbarEntry.Separator(),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarRating, 10),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarManager, 11),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarCompany, 12),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarAnnouncement, 20),
            ];

        if (universe == ChromeNavUniverse.Private)
        {
            // Same as the Collective layout, plus a second group holding Heavy with shortcut 17. In
            // the default layout, 17 is the Sip item's number.
            return
            [
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarNav, 1),
                MainChromeToolbarEntry.Separator(),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarRating, 10),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarManager, 11),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarCompany, 12),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarAnnouncement, 20),
                MainChromeToolbarEntry.Separator(),
                MainChromeToolbarEntry.Item(MainChromeDefinitionCopyPresenter.ToolbarHeavy, 17),
            ];
        }

        // Built fresh on each call from the static arrays.
        var entries = new List<MainChromeToolbarEntry>();
        // Advanced for every non-"|" definition, visible or hidden, which ties each label's number
        // to its position among labels in the array rather than to what is shown.
        var shortcut = 1;
        // Starting as true means a "|" met before any visible item adds nothing, so the toolbar
        // never begins with a separator.
        var lastWasSeparator = true;

        for (var i = 0; i < ToolbarDefinitions.Length; i++)
        {
            var item = ToolbarDefinitions[i];
            if (item == "|")
            {
                // A separator is added only when a visible item has been added since the last
                // separator and another visible item follows. Traced on the array: the "|" after
                // Favorite follows Trend and finds Account ahead, so it is added. The next "|"
                // follows only the hidden News and Research, so lastWasSeparator is still true and
                // it is dropped. The last "|" finds only the hidden Settings, Help and Community
                // ahead, so there is no trailing separator.
                if (!lastWasSeparator && HasNextVisibleToolbarItem(i + 1))
                {
                    entries.Add(MainChromeToolbarEntry.Separator());
                    lastWasSeparator = true;
                }

                // A "|" never advances the shortcut counter, whether or not it became a separator.
                continue;
            }

            // A hidden item still uses its number and leaves lastWasSeparator as it was, so a
            // group made only of hidden items produces no extra separator.
            if (HiddenToolbarItems.Contains(item))
            {
                shortcut += 1;
                continue;
            }

            entries.Add(MainChromeToolbarEntry.Item(item, shortcut));
            lastWasSeparator = false;
            shortcut += 1;
        }

        // For the current arrays this yields 18 entries: Nav 1, Listed 2, Index 4, Trend 5,
        // separator, Account 9, Valuation 10, separator, then Season 11 through Announcement 20 in
        // array order.
        return entries;
    }

    /// <summary>Strips legacy shortcut text, <c>&amp;</c> mnemonics, and a trailing hotkey letter like <c>报告日历(D)</c> → <c>报告日历</c>.</summary>
    public static string CleanLabel(string text)
    {
        // text must be non-null because it is dereferenced at once; the Is…Entry methods
        // substitute an empty string first, but both resolvers pass their argument straight
        // through. Everything from the first tab on is dropped, so "Name(&D)\tCtrl+D" becomes
        // "Name(&D)".
        var tab = text.IndexOf('\t', StringComparison.Ordinal);
        var s = tab >= 0 ? text[..tab] : text;
        // Every ampersand is removed, not only mnemonic markers, and Trim touches only the ends,
        // so "A && B" becomes "A  B". Removing them before the suffix step matters: "Name(&D)"
        // becomes "Name(D)", whose one-character parenthesis the next step can recognise.
        s = s.Replace("&", string.Empty, StringComparison.Ordinal).Trim();
        // Runs after Trim, so a space between ")" and the tab does not stop EndsWith from seeing
        // the ")". The example above ends as "Name".
        s = StripSingleLetterParenSuffix(s);
        return s;
    }

    /// <summary>
    /// Removes a trailing single ASCII letter/digit shortcut in parentheses (e.g. 全部(N), 美股(M)).
    /// </summary>
    private static string StripSingleLetterParenSuffix(string label)
    {
        // Only a label ending in ")" can carry the suffix; anything else is returned unchanged.
        if (!label.EndsWith(")", StringComparison.Ordinal))
            return label;

        // Takes the last "(", so in "A(B)(C)" only "(C)" is tested and one call removes at most
        // one suffix, giving "A(B)". open <= 0 rejects a label with no "(" or one that is only
        // "(X)", so the result is never empty. open >= Length - 2 rejects "()" with nothing
        // inside.
        var open = label.LastIndexOf('(');
        if (open <= 0 || open >= label.Length - 2)
            return label;

        // For "Name(D)", open is 4 and the slice is 5..6, the single character "D".
        var inner = label[(open + 1)..^1];
        // Exactly one ASCII letter or digit qualifies, so "(AB)" or a single non-ASCII letter in
        // parentheses is left in place.
        if (inner.Length != 1 || !char.IsAsciiLetterOrDigit(inner[0]))
            return label;

        // TrimEnd also drops a space before the parenthesis, so "Name (D)" becomes "Name".
        return label[..open].TrimEnd();
    }

    public static MainChromeMenuEntry ParseMenuEntry(string entry)
    {
        // Splits at the first tab. The left side goes through CleanLabel as the label, and the
        // right side is only trimmed and kept as the shortcut, so "Open\tCtrl+O" gives ("Open",
        // "Ctrl+O"). Text after any further tab stays inside the shortcut.
        var tabIndex = entry.IndexOf('\t', StringComparison.Ordinal);
        if (tabIndex < 0)
        {
            // With no tab, the shortcut is an empty string, not null.
            return new MainChromeMenuEntry(CleanLabel(entry), string.Empty);
        }

        var label = CleanLabel(entry[..tabIndex]);
        var shortcut = entry[(tabIndex + 1)..].Trim();
        return new MainChromeMenuEntry(label, shortcut);
    }

    /// <summary>
    /// Each character that is not a Unicode letter or digit becomes '_', so prefix "Menu" with text
    /// "Save As..." gives "Menu_Save_As___", and non-Latin letters are kept. Different texts can
    /// share an id: "A-B" and "A B" both give "Menu_A_B". The prefix is copied without this
    /// replacement, and empty text gives the prefix plus "_".
    /// </summary>
    public static string BuildAutomationId(string prefix, string text)
    {
        var normalized = new System.Text.StringBuilder(prefix);
        normalized.Append('_');

        foreach (var ch in text)
        {
            normalized.Append(char.IsLetterOrDigit(ch) ? ch : '_');
        }

        return normalized.ToString();
    }

    /// <summary>
    /// Text goes to IndexMarketCatalog as given, without CleanLabel, unlike most predicates here;
    /// both resolvers call it with text they have already normalized.
    /// </summary>
    public static bool IsIndexMarketEntry(string text)
        => IndexMarketCatalog.IsIndexMarketEntry(text);

    /// <summary>
    /// Like most predicates below, it treats null as an empty string, normalizes with CleanLabel
    /// and compares ordinally against the label constants. An "&amp;" mnemonic, tab text or a
    /// trailing "(X)" in the input therefore does not stop a match.
    /// </summary>
    public static bool IsMarketTrendEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.ToolbarTrend, StringComparison.Ordinal);

    /// <summary>
    /// Either the Settings label or the toolbar Settings label matches. ToolbarSettings is hidden
    /// in the default toolbar but is still recognised here, and both resolvers map it to
    /// OpenAppearanceSettings.
    /// </summary>
    public static bool IsAppearanceSettingsEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.Settings, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarSettings, StringComparison.Ordinal);
    }

    public static bool IsFundRatingEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarRating, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.FundRating, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.RadarReview, StringComparison.Ordinal);
    }

    /// <summary>
    /// MenuSingleFundManagerAnalysis is accepted as well, so both resolvers send it to
    /// OpenFundManager just like the toolbar Manager label. IsFundCompanyEntry does the same for
    /// the single-fund company item.
    /// </summary>
    public static bool IsFundManagerEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarManager, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.FundManagerAnalysis, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuSingleFundManagerAnalysis, StringComparison.Ordinal);
    }

    public static bool IsFundCompareEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarCompare, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.FundCompare, StringComparison.Ordinal);
    }

    public static bool IsResearchReportEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarReport, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ResearchReports, StringComparison.Ordinal);
    }

    public static bool IsFundAnnouncementEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarAnnouncement, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.FundAnnouncements, StringComparison.Ordinal);
    }

    /// <summary>
    /// Three calculator labels resolve to OpenPurchaseCalc, but only ResolveMenuCommand tests this
    /// predicate.
    /// </summary>
    public static bool IsPurchaseCalcEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.PurchaseSubscribeCalculator, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.PurchaseCalculator, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.SubscribeCalculator, StringComparison.Ordinal);
    }

    public static bool IsRedeemCalcEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.RedeemCalculator, StringComparison.Ordinal);

    public static bool IsSystemCalculatorEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.Calculator, StringComparison.Ordinal);

    public static bool IsTimerBuyCalcEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.SipCalculator, StringComparison.Ordinal);

    public static bool IsListedFundMarketEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarListed, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ListedFunds, StringComparison.Ordinal);
    }

    public static bool IsTimerBuyCompareEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarSip, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.SipCompare, StringComparison.Ordinal);
    }

    public static bool IsSeasonReportEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarSeason, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.SeasonReportAnalysis, StringComparison.Ordinal);
    }

    public static bool IsSmartPickEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarSmartPick, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.SmartPick, StringComparison.Ordinal);
    }

    /// <summary>
    /// Only ResolveToolbarCommand tests this predicate, so these labels reach OpenRiskPortfolio
    /// through the toolbar path alone.
    /// </summary>
    public static bool IsRiskPortfolioEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarPortfolio, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.PortfolioRecommendation, StringComparison.Ordinal);
    }

    /// <summary>
    /// ToolbarHeavy, which only the Private toolbar layout shows, resolves to OpenPrivatePeHolders
    /// in both resolvers, together with the two holding-stock labels.
    /// </summary>
    public static bool IsPrivatePeHoldersEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarHeavy, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.HeavyHoldingStocks, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.PrivateHeavyHoldingStocks, StringComparison.Ordinal);
    }

    public static bool IsFundCompanyEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarCompany, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.FundCompanyAnalysis, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuSingleFundCompanyAnalysis, StringComparison.Ordinal);
    }

    public static bool IsFundDetailEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.SingleFundAnalysis, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuSingleFundFundAnalysis, StringComparison.Ordinal);
    }

    /// <summary>
    /// All four history labels match here; ResolveMenuCommand then splits them by exact label into
    /// universe switches and board sections.
    /// </summary>
    public static bool IsHistoryNavEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuHistoryNav, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuMoneyHistoryNav, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuCollectiveHistoryNav, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuPrivateHistoryNav, StringComparison.Ordinal);
    }

    public static bool IsExportFundTrendEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.DataExport, StringComparison.Ordinal);

    /// <summary>
    /// Accepts exactly the six default-toolbar items that are visible before the Season group: Nav,
    /// Listed, Index, Trend, Account and Valuation.
    /// </summary>
    public static bool IsPrimaryShellToolbarEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarNav, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarListed, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarIndex, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarTrend, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarAccount, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarValuation, StringComparison.Ordinal);
    }

    /// <summary>
    /// Both the Valuation button and the RealtimeValuation label resolve to the RealtimeValue board
    /// section. The toolbar path gets there through ResolveLegacyBoardSectionFromToolbar, and the
    /// menu path through its own check.
    /// </summary>
    public static bool IsGuZhiEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.ToolbarValuation, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.RealtimeValuation, StringComparison.Ordinal);
    }

    /// <summary>
    /// From here through IsLocalNavPackageImportEntry, text is compared as given without
    /// CleanLabel, and string.Equals returns false for null. A direct call with "&amp;" or tab text
    /// will not match, while the resolvers pass text already normalized.
    /// </summary>
    public static bool IsAccountCenterEntry(string text)
        => string.Equals(text, MainChromeDefinitionCopyPresenter.ToolbarAccount, StringComparison.Ordinal)
            || string.Equals(text, MainChromeDefinitionCopyPresenter.MyAccount, StringComparison.Ordinal);

    public static bool IsReloginEntry(string text)
        => string.Equals(text, MainChromeDefinitionCopyPresenter.Relogin, StringComparison.Ordinal);

    /// <summary>
    /// FavoriteMoneyFunds matches both here and IsMoneyFavoriteListEntry. Callers have to test this
    /// broader set first and then narrow it.
    /// </summary>
    public static bool IsFavoriteListEntry(string text)
        => string.Equals(text, MainChromeDefinitionCopyPresenter.ToolbarFavorite, StringComparison.Ordinal)
            || string.Equals(text, MainChromeDefinitionCopyPresenter.FavoriteFunds, StringComparison.Ordinal)
            || string.Equals(text, MainChromeDefinitionCopyPresenter.FavoriteMoneyFunds, StringComparison.Ordinal)
            || string.Equals(text, MainChromeDefinitionCopyPresenter.SetFavoriteFunds, StringComparison.Ordinal);

    /// <summary>
    /// A strict subset of IsFavoriteListEntry, tested only after that broader check has passed, to
    /// pick the money list.
    /// </summary>
    public static bool IsMoneyFavoriteListEntry(string text)
        => string.Equals(text, MainChromeDefinitionCopyPresenter.FavoriteMoneyFunds, StringComparison.Ordinal);

    public static bool IsFavoriteAddEntry(string text)
        => string.Equals(text, MainChromeDefinitionCopyPresenter.AddDefaultFavorite, StringComparison.Ordinal);

    public static bool IsFavoriteRemoveEntry(string text)
        => string.Equals(text, MainChromeDefinitionCopyPresenter.RemoveDefaultFavorite, StringComparison.Ordinal);

    public static bool IsLocalNavPackageImportEntry(string text)
        => string.Equals(text, MainChromeDefinitionCopyPresenter.MenuImportLocalNavPackages, StringComparison.Ordinal);

    /// <summary>
    /// The resync menu label and DataRepair both lead to ResyncLocalDataPackages.
    /// </summary>
    public static bool IsLocalDataResyncEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuResyncIndexDataPackages, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.DataRepair, StringComparison.Ordinal);
    }

    public static bool IsCurrentIndexDataRepairEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuRepairCurrentIndexData, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.RepairCurrentIndex, StringComparison.Ordinal);
    }

    public static bool IsMenuSectionReminderEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.TradingFeatures, StringComparison.Ordinal);

    /// <summary>
    /// The menu label and three other history-directory or index labels all lead to
    /// ShowHistManifestDiagnostic.
    /// </summary>
    public static bool IsHistManifestDiagnosticEntry(string text)
    {
        var normalized = NormalizeCommandLabel(text ?? string.Empty);
        return string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuLocalHistoryDirectoryMonitor, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.LocalHistoryDirectory, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.NavHistoryIndex, StringComparison.Ordinal)
            || string.Equals(normalized, MainChromeDefinitionCopyPresenter.NavHistIndex, StringComparison.Ordinal);
    }

    public static bool IsLinkMonitorEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.MenuDataLinkMonitor, StringComparison.Ordinal);

    public static bool IsAboutEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.About, StringComparison.Ordinal);

    public static bool IsCheckForUpdateEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.MenuCheckForUpdate, StringComparison.Ordinal);

    public static bool IsModifyRegistrationEntry(string text)
        => string.Equals(NormalizeCommandLabel(text ?? string.Empty), MainChromeDefinitionCopyPresenter.ModifyRegistration, StringComparison.Ordinal);

    /// <summary>
    /// ToolbarNav is compared without normalizing, while valuation goes through IsGuZhiEntry, which
    /// normalizes. ResolveToolbarCommand passes normalized text, so both behave alike there. Any
    /// other label gives null, which tells the caller to keep looking.
    /// </summary>
    public static LegacyBoardSection? ResolveLegacyBoardSectionFromToolbar(string text)
    {
        if (string.Equals(text, MainChromeDefinitionCopyPresenter.ToolbarNav, StringComparison.Ordinal))
        {
            return LegacyBoardSection.Nav;
        }

        if (IsGuZhiEntry(text))
        {
            return LegacyBoardSection.RealtimeValue;
        }

        return null;
    }

    public static MainChromeCommand ResolveMenuCommand(string text)
    {
        // Normalized once here; the predicates near the top compare raw text and rely on this
        // pass. Checks run top to bottom and the first match returns, so a predicate inserted
        // above an existing one can take over labels the existing one used to resolve.
        var normalized = NormalizeCommandLabel(text);

        if (IsReloginEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.RequestRelogin);

        if (IsAccountCenterEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenAccountCenter);

        // FavoriteMoneyFunds also matches the favorites check and opens the money list. The other
        // favorites labels open the general list.
        if (IsFavoriteListEntry(normalized))
        {
            return IsMoneyFavoriteListEntry(normalized)
                ? MainChromeCommand.Create(MainChromeCommandKind.OpenMoneyFavoriteFunds)
                : MainChromeCommand.Create(MainChromeCommandKind.OpenFavoriteFunds);
        }

        if (IsFavoriteAddEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.AddCurrentFundToFavorites);

        if (IsFavoriteRemoveEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.RemoveCurrentFundFromFavorites);

        if (IsLocalNavPackageImportEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.ImportLocalNavPackages);

        if (IsLocalDataResyncEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.ResyncLocalDataPackages);

        if (IsCurrentIndexDataRepairEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.RepairCurrentIndexData);

        if (IsHistManifestDiagnosticEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.ShowHistManifestDiagnostic);

        if (IsLinkMonitorEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.ShowLinkMonitor);

        if (IsModifyRegistrationEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.ShowModifyRegistration);

        if (IsAboutEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenAbout);

        if (IsCheckForUpdateEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.CheckForUpdate);

        if (IsListedFundMarketEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenListedFundMarket);

        if (IsIndexMarketEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenIndexMarket);

        // Realtime valuation comes back as a board section rather than a command kind, the same
        // result the toolbar Valuation button gets.
        if (IsGuZhiEntry(normalized))
            return MainChromeCommand.OpenLegacyBoardSection(LegacyBoardSection.RealtimeValue);

        if (IsAppearanceSettingsEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenAppearanceSettings);

        if (IsFundRatingEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundRating);

        if (IsFundManagerEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundManager);

        if (IsFundCompanyEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundCompany);

        if (IsFundDetailEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundDetailFromMenu);

        // The collective and private history labels switch the nav universe; the money and plain
        // history labels open in the current universe.
        if (IsHistoryNavEntry(normalized))
        {
            if (string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuCollectiveHistoryNav, StringComparison.Ordinal))
                return MainChromeCommand.OpenNavUniverse(ChromeNavUniverse.Collective, LegacyBoardSection.HistoryNav);
            if (string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuPrivateHistoryNav, StringComparison.Ordinal))
                return MainChromeCommand.OpenNavUniverse(ChromeNavUniverse.Private, LegacyBoardSection.HistoryNav);
            // Only the money history label selects MoneyHistory; MenuHistoryNav falls to
            // HistoryNav.
            return MainChromeCommand.OpenLegacyBoardSection(
                string.Equals(normalized, MainChromeDefinitionCopyPresenter.MenuMoneyHistoryNav, StringComparison.Ordinal)
                    ? LegacyBoardSection.MoneyHistory
                    : LegacyBoardSection.HistoryNav);
        }

        if (IsExportFundTrendEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.ExportFundTrendFromMenu);

        if (IsFundCompareEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundCompare);

        if (IsFundAnnouncementEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundAnnouncement);

        if (IsResearchReportEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenResearchReport);

        if (IsPurchaseCalcEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenPurchaseCalc);

        if (IsRedeemCalcEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenRedeemCalc);

        if (IsSystemCalculatorEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenSystemCalculator);

        if (IsTimerBuyCalcEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenTimerBuyCalc);

        if (IsTimerBuyCompareEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenTimerBuyCompare);

        if (IsSeasonReportEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenSeasonReport);

        if (IsSmartPickEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenSmartPick);

        if (IsPrivatePeHoldersEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenPrivatePeHolders);

        // Labels that no fixed predicate accepted go to ChromeNavUniversePresenter, and universe
        // and board are used only when it returns true. Because this runs first, a label it
        // accepts never reaches the money nav test below.
        if (ChromeNavUniversePresenter.TryResolveFromMenuLabel(normalized, out var universe, out var board))
            return MainChromeCommand.OpenNavUniverse(universe, board);

        if (ChromeNavUniversePresenter.IsMoneyNavMenuLabel(normalized))
            return MainChromeCommand.OpenLegacyBoardSection(LegacyBoardSection.Money);

        // Anything left is reported as UnsupportedMenuEntry instead of throwing.
        return MainChromeCommand.Create(MainChromeCommandKind.UnsupportedMenuEntry);
    }

    public static MainChromeCommand ResolveToolbarCommand(string text)
    {
        var normalized = NormalizeCommandLabel(text);
        // Nav and Valuation are settled first as board sections, so the later checks never see
        // them. Unlike the menu path, this chain tests RiskPortfolio and MarketTrend, and it has
        // no relogin, favorite add or remove, data maintenance, about or calculator checks.
        var board = ResolveLegacyBoardSectionFromToolbar(normalized);
        if (board is not null)
            return MainChromeCommand.OpenLegacyBoardSection(board.Value);

        if (IsAccountCenterEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenAccountCenter);

        // Same FavoriteMoneyFunds narrowing as in the menu resolver.
        if (IsFavoriteListEntry(normalized))
        {
            return IsMoneyFavoriteListEntry(normalized)
                ? MainChromeCommand.Create(MainChromeCommandKind.OpenMoneyFavoriteFunds)
                : MainChromeCommand.Create(MainChromeCommandKind.OpenFavoriteFunds);
        }

        if (IsIndexMarketEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenIndexMarket);

        if (IsListedFundMarketEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenListedFundMarket);

        if (IsAppearanceSettingsEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenAppearanceSettings);

        if (IsFundRatingEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundRating);

        if (IsFundManagerEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundManager);

        if (IsFundCompanyEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundCompany);

        if (IsFundCompareEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundCompare);

        if (IsFundAnnouncementEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenFundAnnouncement);

        if (IsResearchReportEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenResearchReport);

        if (IsTimerBuyCompareEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenTimerBuyCompare);

        if (IsSeasonReportEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenSeasonReport);

        if (IsSmartPickEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenSmartPick);

        if (IsRiskPortfolioEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenRiskPortfolio);

        if (IsPrivatePeHoldersEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenPrivatePeHolders);

        if (IsMarketTrendEntry(normalized))
            return MainChromeCommand.Create(MainChromeCommandKind.OpenMarketTrend);

        // An unmatched toolbar label shows the main content overlay rather than giving an
        // unsupported-entry result.
        return MainChromeCommand.Create(MainChromeCommandKind.ShowMainContentOverlay);
    }

    /// <summary>
    /// Linear scan from startIndex that returns true at the first definition that is neither "|"
    /// nor hidden. A startIndex at or past the end gives false, which is why a "|" at the end of
    /// the array adds no separator.
    /// </summary>
    private static bool HasNextVisibleToolbarItem(int startIndex)
    {
        for (var i = startIndex; i < ToolbarDefinitions.Length; i++)
        {
            var item = ToolbarDefinitions[i];
            if (item != "|" && !HiddenToolbarItems.Contains(item))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The single normalization point for both resolvers and the predicates. It only calls
    /// CleanLabel, so any change to CleanLabel changes which texts match every command.
    /// </summary>
    private static string NormalizeCommandLabel(string text)
    {
        return CleanLabel(text);
    }
}
