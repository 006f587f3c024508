/*
 * Tests the static presenters of the application and presentation layers by asserting exact
 * outputs for inputs built inline. The areas covered are startup step progress and phase grouping,
 * shortcut, toolbar and menu routing, board route strings, the appearance settings loader and its
 * cache, the home snapshot summary, and the helpers for data roots, log rotation and crash dump
 * names. A changed constant in any of these presenters surfaces here as a mismatch. The appearance
 * test writes into its own temp folder and clears the loader's shared cache before reading and
 * again in its finally block.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;
using Mivarel.Application.Ui;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Startup progress, menu/toolbar/shortcuts/routes, appearance JSON file, home snapshot, data paths and dump names.
public class NavChromeStartupTests
{
    [Fact]
    public void StartupProgress_CountsFinishedStepsAndAggregatesPhases()
    {
        var steps = StartupProgressPresenter.CreateInitialSteps();
        // The step count of 16 is also the denominator that ComputeProgress uses below.
        Assert.Equal(16, steps.Count);
        Assert.All(steps, s => Assert.Equal(StartupStepStatus.Pending, s.Status));

        steps = StartupProgressPresenter.MarkSucceeded(steps, StartupStepKey.ResolveVersion, "v1");
        steps = StartupProgressPresenter.MarkFailed(steps, StartupStepKey.LoadNames, "x");
        steps = StartupProgressPresenter.MarkRunning(steps, StartupStepKey.LoadMeta);

        // Succeeded and failed steps both count as finished, but a running step does not: 1
        // succeeded plus 1 failed gives 2 of 16, which is 0.125.
        Assert.Equal(2d / 16, StartupProgressPresenter.ComputeProgress(steps));
        // After these three marks, the 16 steps fold into four phases: the first is expected to
        // read Running and the last still Pending.
        var phases = StartupProgressPresenter.BuildPhases(steps);
        Assert.Equal(4, phases.Count);
        Assert.Equal(StartupStepStatus.Running, phases[0].Status);
        Assert.Equal(StartupStepStatus.Pending, phases[^1].Status);
        Assert.Equal("✓", StartupProgressPresenter.FormatStatusGlyph(StartupStepStatus.Succeeded));

        // Marking a step that is not in the list changes nothing.
        var same = StartupProgressPresenter.MarkSucceeded(steps, StartupStepKey.LoadCompanies, "");
        // Assert.Equal compares the two lists element by element, so an unchanged result must hold
        // equal steps.
        Assert.Equal(steps, same);
        // An empty list yields 0 rather than the NaN that 0/0 would give.
        Assert.Equal(0d, StartupProgressPresenter.ComputeProgress(Array.Empty<StartupProgressStep>()));
    }

    [Fact]
    public void ShortcutsToolbarAndRoutes()
    {
        Assert.True(MainChromeToolbarShortcutPresenter.TryResolvePrimaryDigit(true, 1, out var route));
        Assert.Equal(MainChromeToolbarShortcutPresenter.RouteNav, route);
        // With a false first argument, no digit resolves and the out route is set to null.
        Assert.False(MainChromeToolbarShortcutPresenter.TryResolvePrimaryDigit(false, 1, out route));
        Assert.Null(route);
        Assert.False(MainChromeToolbarShortcutPresenter.TryResolvePrimaryDigit(true, 5, out _));
        // The accelerator text is trimmed and matched without regard to case, so " f12 " still
        // maps to the account route.
        Assert.True(MainChromeToolbarShortcutPresenter.TryResolveMenuAccelerator(" f12 ", out route));
        Assert.Equal(MainChromeToolbarShortcutPresenter.RouteAccount, route);

        var nav = MainChromeDefinitionPresenter.ResolveToolbarCommand("净值");
        Assert.Equal(MainChromeCommandKind.OpenLegacyBoardSection, nav.Kind);
        Assert.Equal(LegacyBoardSection.Nav, nav.LegacyBoardSection);
        // For the Collective universe, the toolbar has five real buttons once separators are
        // excluded.
        Assert.Equal(5, MainChromeDefinitionPresenter.BuildToolbarLayout(ChromeNavUniverse.Collective).Count(e => !e.IsSeparator));

        Assert.Equal(MainChromeMenuCommandActionTarget.ShowLinkMonitor, MainChromeMenuCommandActionPresenter.Build(MainChromeCommandKind.ShowLinkMonitor).Target);
        // OpenAbout builds an action that this presenter reports as not handled.
        Assert.False(MainChromeMenuCommandActionPresenter.Build(MainChromeCommandKind.OpenAbout).IsHandled);

        // Route names are not plain enum names: the Money section maps to "L2.Board.MoneyNav".
        Assert.Equal("L2.Board.MoneyNav", ChromeBoardRoutePresenter.ForBoardSection(LegacyBoardSection.Money));
        Assert.True(ChromeBoardRoutePresenter.TryParseBoardSection("L2.Board.FavoriteFunds", out var section));
        Assert.Equal(LegacyBoardSection.FavoriteFunds, section);
        // Only "L2.Board." routes parse, so a valid-looking "L1." route is rejected.
        Assert.False(ChromeBoardRoutePresenter.TryParseBoardSection("L1.Nav", out _));
    }

    [Fact]
    public void MenuAndToolbar_OpenTheUniversesAndBoardsThatTheRestOfTheCodeReads()
    {
        var collective = MainChromeDefinitionPresenter.ResolveMenuCommand(MainChromeDefinitionCopyPresenter.MenuCollectiveHistoryNav);
        Assert.Equal(ChromeNavUniverse.Collective, collective.NavUniverse);
        // The Collective universe maps to the manager list code "Q", and the private universe maps
        // to "S".
        Assert.Equal("Q", ChromeNavUniversePresenter.ResolveManagerListUniverse(collective.NavUniverse!.Value));
        // Resolving the universe's own copy string gives the same Collective toolbar as the
        // history menu entry.
        var plainCollective = MainChromeDefinitionPresenter.ResolveMenuCommand(ChromeNavUniverseCopyPresenter.CollectiveNav);
        Assert.Equal(5, MainChromeDefinitionPresenter.BuildToolbarLayout(plainCollective.NavUniverse!.Value).Count(e => !e.IsSeparator));

        var priv = MainChromeDefinitionPresenter.ResolveMenuCommand(MainChromeDefinitionCopyPresenter.MenuPrivateHistoryNav);
        Assert.Equal("S", ChromeNavUniversePresenter.ResolveManagerListUniverse(priv.NavUniverse!.Value));
        Assert.Equal(FavoriteBoardCacheSlot.PrivateLatest, FavoriteBoardCacheTargetPresenter.Resolve(priv.NavUniverse.Value).LatestHot);
        var fund = MainChromeDefinitionPresenter.ResolveMenuCommand(ChromeNavUniverseCopyPresenter.FundNav);
        // The fund universe is one that allows detail history to be persisted.
        Assert.True(FundDetailHistPersistGatePresenter.AllowsUniverseHistPersist(fund.NavUniverse!.Value));

        var valuation = MainChromeDefinitionPresenter.ResolveToolbarCommand(MainChromeDefinitionCopyPresenter.ToolbarValuation);
        Assert.Equal("L2.Board.RealtimeValue", ChromeBoardRoutePresenter.ForBoardSection(valuation.LegacyBoardSection!.Value));
        var moneyHistory = MainChromeDefinitionPresenter.ResolveMenuCommand(MainChromeDefinitionCopyPresenter.MenuMoneyHistoryNav);
        Assert.Equal("L2.Board.MoneyHistory", ChromeBoardRoutePresenter.ForBoardSection(moneyHistory.LegacyBoardSection!.Value));
    }

    [Fact]
    public void AppearanceFile_IsNormalizedAndCached()
    {
        var dir = Directory.CreateTempSubdirectory("nav-appearance-").FullName;
        try
        {
            var path = Path.Combine(dir, "appearance.json");
            // A missing file returns the shared Default instance itself, not a copy.
            Assert.Same(UiAppearanceSettings.Default, UiAppearanceSyncLoader.LoadNormalized(path));

            File.WriteAllText(path, "{\"FontScale\":99,\"FundDetailTrendBottomInfoHeight\":100}");
            // Without this call, the cache would still return the Default stored for this path
            // above.
            UiAppearanceSyncLoader.Invalidate();
            var settings = UiAppearanceSyncLoader.LoadNormalized(path);

            Assert.Equal(UiFontScale.Large, settings.FontScale);
            // Out-of-range values are normalized: font scale 99 becomes Large, and height 100 is
            // raised to 162.
            Assert.Equal(162, settings.FundDetailTrendBottomInfoHeight);
            Assert.Equal(1.3, settings.ResolveScaleFactor());
            // A second load of the same path returns the cached instance.
            Assert.Same(settings, UiAppearanceSyncLoader.LoadNormalized(path));

            Assert.Throws<ArgumentException>(() => UiAppearanceSyncLoader.LoadNormalized(" "));
        }
        finally
        {
            // Clearing the cache here stops settings cached for a deleted path from reaching later
            // tests.
            UiAppearanceSyncLoader.Invalidate();
            Directory.Delete(dir, recursive: true);
        }
    }

    [Fact]
    public void HomeSnapshot_TitleSummaryAndTradeDay()
    {
        var sections = new Dictionary<string, string>
        {
            ["quote_summary"] = "{\"trade_day\":\"2024-01-05\",\"marketPhase\":\"closed\"}",
        };

        // A blank version string " " is shown as "vunknown" in the title.
        var state = new HomeSnapshotContentPresenter().Build(" ", sections);

        Assert.Equal("首页快照 vunknown", state.TitleText);
        Assert.Equal("交易日：2024-01-05 | 状态：closed", state.SummaryText);
        // The parser reads the same trade_day field straight from the section dictionary.
        Assert.Equal("2024-01-05", HomeSnapshotTradeDayParser.TryExtract(sections));

        // A malformed section is skipped; the summary falls back to the section count.
        var broken = new HomeSnapshotContentPresenter().Build("3", new Dictionary<string, string> { ["quote_summary"] = "{oops" });
        // The count of 1 matches the single dictionary entry, even though that entry failed to
        // parse.
        Assert.Equal(HomeSnapshotContentCopyPresenter.FormatCachedSections(1), broken.SummaryText);
    }

    [Fact]
    public void DataRootLogRotationAndCrashDumpNames()
    {
        // The LocalAppData side wins when it holds active.json; otherwise the exe-side data folder.
        var exeSide = Path.Combine("/app", "data");
        // The predicate replaces the file existence check and answers true only for an active.json
        // under "/lad".
        var local = AppLocalDataPathPresenter.ResolveNavDataRoot("/app", "/lad", p => p.StartsWith("/lad", StringComparison.Ordinal) && p.EndsWith("active.json", StringComparison.Ordinal));
        Assert.StartsWith("/lad", local);
        Assert.EndsWith("data", local);
        Assert.Equal(exeSide, AppLocalDataPathPresenter.ResolveNavDataRoot("/app", "/lad", _ => false));
        // A predicate that throws IOException makes the root count as unusable instead of letting
        // the exception through.
        Assert.False(AppLocalDataPathPresenter.IsUsableNavDataRoot("/lad", _ => throw new IOException()));

        // 8,388,600 plus 10 is 8,388,610, which lies past MaxFileBytes and triggers rotation.
        Assert.True(AppDiagLogRotationPresenter.ShouldRotate(8_388_600, 10, AppDiagLogRotationPresenter.MaxFileBytes));
        // With 0 as the first argument, no rotation happens even though the second argument is
        // above the limit.
        Assert.False(AppDiagLogRotationPresenter.ShouldRotate(0, 10_000_000, AppDiagLogRotationPresenter.MaxFileBytes));

        var at = new DateTimeOffset(2025, 1, 1, 20, 0, 0, TimeSpan.FromHours(8));
        // 20:00 at +08:00 is 12:00 UTC, so the name carries the UTC time as yyyyMMdd_HHmmss.
        Assert.Equal("crash_20250101_120000_AppDomainUnhandledException.dmp", CrashDumpPathPresenter.BuildDumpFileName(at, "AppDomainUnhandledException"));
        // The reason is trimmed, and its space and slash become underscores, which gives
        // "Xaml_Unhandled_".
        Assert.Equal("crash_20250101_120000_Xaml_Unhandled_.txt", CrashDumpPathPresenter.BuildReportFileName(at, " Xaml Unhandled/ "));
        Assert.Equal("crash_20250101_120000_unknown.dmp", CrashDumpPathPresenter.BuildDumpFileName(at, "  "));
        // The base folder is trimmed before "crashes" is appended.
        Assert.Equal(Path.Combine("/logs", "crashes"), CrashDumpPathPresenter.BuildCrashDirectory(" /logs "));
    }
}
