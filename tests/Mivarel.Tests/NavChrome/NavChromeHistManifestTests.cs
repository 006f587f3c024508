/*
 * Tests the history-manifest diagnostic reload and the heal controller through fake shell hosts
 * that record their calls. Reload takes watch codes from the host and compares them with the
 * manifest snapshot against the host's threshold date, yielding stale rows and board counts. Heal
 * lists the watched funds that are behind, logs them, schedules a warmup and sets a status. Its
 * reconcile step acts only when the manifest holds no funds, and needs a readable active version
 * to run.
 */
using Mivarel.Application;
using Mivarel.Application.NavStore;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// History manifest monitor (diagnostic reload) and heal, over fakes of the shell hosts.
public class NavChromeHistManifestTests
{
    /// <summary>
    /// The manifest version is "v7"; each fund entry carries the given max date, with fixed first
    /// date, kind and package.
    /// </summary>
    private static HistManifestSnapshot Snapshot(params (string Code, string MaxDate)[] funds) =>
        new("v7", funds.ToDictionary(f => f.Code, f => new HistManifestFundEntry("nav", "2020-01-02", f.MaxDate, "pkg")));

    private sealed class FakeReloadHost : IHistManifestDiagnosticReloadHost
    {
        public List<string> Logs { get; } = new();
        public string ResolveDataRoot() => "/data";
        public int ResolveThresholdYmd() => 20240105;
        public string ResolveMarketLabel(ChromeNavUniverse market) => "公募";
        public IReadOnlyList<string> BuildDiagnosticWatchFundCodes(ChromeNavUniverse market, out int boardVisibleFundCount, out bool boardLoaded)
        {
            boardVisibleFundCount = 3;
            boardLoaded = true;
            // The whitespace code is dropped, leaving three watched funds.
            return new[] { "000001", "000002", " ", "000003" };
        }
        /// <summary>
        /// Only 000001 is in the manifest with a valid date; 000002 is missing and 000003 has an
        /// unparseable max date.
        /// </summary>
        public HistManifestSnapshot LoadSnapshot(string dataRoot) => Snapshot(("000001", "2024-01-05"), ("000003", "bad"));
        public void LogNavStore(string message) => Logs.Add(message);
    }

    [Fact]
    public void Reload_FlagsUnregisteredAndInvalidDates_DropsBlankCodes()
    {
        var host = new FakeReloadHost();

        var result = new HistManifestDiagnosticReloadController(host).Reload(ChromeNavUniverse.Public);

        Assert.Equal(3, result.State.WatchFundCount);
        // 000001's max date equals the threshold, so it is not stale, leaving two stale rows with
        // different statuses.
        Assert.Equal(2, result.State.StaleFundCount);
        Assert.Equal(new[] { ("000002", "未登记"), ("000003", "日期无效") }, result.State.StaleRows.Select(r => (r.FundCode, r.Status)).OrderBy(r => r.FundCode));
        // For the public universe, the host's visible count lands in the public field and the
        // private count stays 0.
        Assert.Equal(3, result.State.PublicBoardVisibleCount);
        Assert.Equal(0, result.State.PrivateBoardVisibleCount);
        // The reload writes exactly one NAV-store log line, ending with the board-loaded flag.
        Assert.EndsWith("boardLoaded=True", Assert.Single(host.Logs));
    }

    private sealed class FakeHealHost : IHistManifestHealHost
    {
        public List<string> Calls { get; } = new();
        public int ManifestFundCount { get; set; } = 5;
        public string? ActiveVersion { get; set; }
        public string ResolveDataRoot() => "/data";
        public int ResolveThresholdYmd() => 20240105;
        public IReadOnlyList<string> BuildWatchFundCodes() => new[] { "000001", "000002" };
        /// <summary>
        /// Every watched code except 000001 counts as behind the threshold.
        /// </summary>
        public IReadOnlyList<string> ListFundsBehind(string dataRoot, IReadOnlyList<string> fundCodes, int thresholdYmd) => fundCodes.Where(c => c != "000001").ToArray();
        public void LogStaleFunds(string dataRoot, IReadOnlyList<string> fundCodes, int thresholdYmd, string logTag) => Calls.Add($"stale {logTag} {string.Join(",", fundCodes)}");
        public void ScheduleWarmup(string dataRoot, IReadOnlyList<string> fundCodes, int thresholdYmd) => Calls.Add($"warmup {string.Join(",", fundCodes)} {thresholdYmd}");
        public void LogNavStore(string message) => Calls.Add("log " + message);
        public void LogWarn(string message) => Calls.Add("warn " + message);
        public void SetStatus(string text) => Calls.Add("status " + text);
        public IReadOnlyList<string> ReadFavoriteFundCodes() => Array.Empty<string>();
        public int LoadManifestFundCount(string dataRoot) => ManifestFundCount;
        /// <summary>
        /// With no active version the read fails and returns the error text that the reconcile
        /// warning repeats.
        /// </summary>
        public bool TryReadActiveVersion(string dataRoot, out string? activeVersion, out string? error)
        {
            activeVersion = ActiveVersion;
            error = ActiveVersion is null ? "active.json missing" : null;
            return ActiveVersion is not null;
        }
        public void ScheduleVersionReconcile(string dataRoot, string activeVersion, string versionDir) => Calls.Add($"reconcile {activeVersion} {versionDir}");
    }

    [Fact]
    public void Heal_SchedulesOnlyFundsBehind_AndReconcilesAnEmptyManifest()
    {
        var host = new FakeHealHost();
        var heal = new HistManifestHealController(host);

        heal.TryHealWatchList(updateMidStatus: true);
        // Heal logs the stale list under its tag first, then schedules a warmup of the same codes
        // with the threshold date.
        Assert.Equal("stale hist-watch-heal 000002", host.Calls[0]);
        Assert.Equal("warmup 000002 20240105", host.Calls[1]);
        // The last call sets the mid status formatted for one scheduled fund.
        Assert.Equal(HistManifestDiagnosticCopyPresenter.FormatHealScheduledMidStatus(1), host.Calls[^1]["status ".Length..]);

        // A populated manifest needs no reconcile; an empty one with no active.json only warns.
        host.Calls.Clear();
        // With five funds in the manifest, no reconcile is needed and the host sees no calls.
        heal.TryScheduleReconcileIfNeeded();
        Assert.Empty(host.Calls);
        host.ManifestFundCount = 0;
        heal.TryScheduleReconcileIfNeeded();
        Assert.Equal(new[] { "warn hist-manifest reconcile skip: active.json missing" }, host.Calls);

        host.Calls.Clear();
        host.ActiveVersion = "v7";
        heal.TryScheduleReconcileIfNeeded();
        // The version directory is the data root joined with "versions" and the active version.
        Assert.Equal($"reconcile v7 {Path.Combine("/data", "versions", "v7")}", host.Calls[0]);
    }
}
