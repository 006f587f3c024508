/*
 * Tests the NAV package sync controller through a fake host that records statuses, logs, tokens
 * and cache calls, plus fake HTTP, publish-root and manifest services. Startup sync resolves and
 * applies an access token, then installs, which invalidates caches and marks finalize pending. A
 * later failure is logged with a backoff plan. An import started while another is in flight leaves
 * the newer one tracked. With sync disabled or no source, only warnings are shown. On-demand
 * repair checks a file, reinstalls when the file is broken, and drops blank or duplicate requests.
 */
using Mivarel.Application.NavStore;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Nav package sync controller over a fake shell host and fakes of the services it is handed.
public class NavChromeNavSyncTests
{
    /// <summary>
    /// The fake stores every status, log and token, and counts cache invalidations and finalize
    /// marks for the assertions.
    /// </summary>
    private sealed class FakeHost : INavBinSyncControllerHost
    {
        public bool IsSyncEnabled { get; set; } = true;
        public string? LatestUrl { get; set; } = "https://cdn.example/navbin/latest.json";
        public string? PublishRoot { get; set; }
        public string DataRoot { get; set; } = "";
        public List<string?> LocalLatestDates { get; } = new();
        public List<string> Statuses { get; } = new();
        public List<string> Logs { get; } = new();
        public List<string?> AppliedTokens { get; } = new();
        public int Invalidations { get; private set; }
        public int FinalizeMarks { get; private set; }

        public void SetStatus(string text) => Statuses.Add(text);
        public void LogNavStore(string message) => Logs.Add(message);
        public void LogWarn(string tag, string message) => Logs.Add(tag + ": " + message);
        public void LogError(string tag, Exception ex) => Logs.Add(tag + ": " + ex.Message);
        public void InvalidateHotBoardCaches() => Invalidations++;
        public void MarkFinalizePending() => FinalizeMarks++;
        public string ResolveDataRoot() => DataRoot;
        /// <summary>
        /// Sweep targets are the manifest paths unchanged.
        /// </summary>
        public IEnumerable<string> BuildManifestSweepTargets(IEnumerable<string> manifestRelativePaths) => manifestRelativePaths;
        public string? ResolveLatestUrl() => LatestUrl;
        public string? ResolvePublishRoot() => PublishRoot;
        /// <summary>
        /// The token is always "token-1", so the applied-token list shows how often it was resolved
        /// and applied.
        /// </summary>
        public Task<string?> ResolveAccessTokenAsync(CancellationToken cancellationToken) => Task.FromResult<string?>("token-1");
        public void ApplyAccessToken(string? token) => AppliedTokens.Add(token);
        public IEnumerable<string?> ReadLocalLatestDates() => LocalLatestDates;
    }

    private sealed class FakeHttpSync : INavBinHttpPackageSyncService
    {
        public Queue<NavBinSyncResult> Results { get; } = new();
        public int Reinstalls { get; private set; }

        /// <summary>
        /// Each sync call takes the next queued result, so tests enqueue one result per expected
        /// call.
        /// </summary>
        public Task<NavBinSyncResult> SyncFromLatestUrlAsync(string latestJsonUrl, CancellationToken cancellationToken, IProgress<NavBinSyncProgressReport>? progress = null)
            => Task.FromResult(Results.Dequeue());

        /// <summary>
        /// A forced reinstall is counted and always reports an installed full package.
        /// </summary>
        public Task<NavBinSyncResult> ForceReinstallFromLatestUrlAsync(string latestJsonUrl, CancellationToken cancellationToken, IProgress<NavBinSyncProgressReport>? progress = null)
        {
            Reinstalls++;
            return Task.FromResult(NavBinSyncResult.Installed("v7", "full"));
        }

        public int ClearLocalPackage() => 0;
    }

    private sealed class FakePackageSync : INavBinPackageSyncService
    {
        public Task<NavBinSyncResult> SyncFromPublishRootAsync(string publishRoot, CancellationToken cancellationToken, IProgress<NavBinSyncProgressReport>? progress = null)
            => Task.FromResult(NavBinSyncResult.UpToDate("v7"));

        public int ClearLocalPackage() => 0;
    }

    private sealed class BlockingPackageSync : INavBinPackageSyncService
    {
        public async Task<NavBinSyncResult> SyncFromPublishRootAsync(string publishRoot, CancellationToken cancellationToken, IProgress<NavBinSyncProgressReport>? progress = null)
        {
            // The task never finishes until its token is cancelled, which keeps an import in
            // flight.
            await Task.Delay(Timeout.Infinite, cancellationToken);
            return NavBinSyncResult.UpToDate("v7");
        }

        public int ClearLocalPackage() => 0;
    }

    private sealed class FakeManifest : INavBinManifestService
    {
        /// <summary>
        /// Continuations run asynchronously, so SetResult does not run the repair inline on the
        /// test thread.
        /// </summary>
        public TaskCompletionSource<NavBinFileCheck> Check { get; } = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public Task<NavBinManifest> GetManifestForActiveVersionAsync(CancellationToken cancellationToken) => throw new NotSupportedException();
        /// <summary>
        /// Every check waits on one shared task, which keeps the first repair busy while later
        /// requests arrive.
        /// </summary>
        public Task<NavBinFileCheck> CheckFileAsync(string relativePath, CancellationToken cancellationToken) => Check.Task;
    }

    [Fact]
    public async Task StartupSync_InstallsPackage_AndTransientFailureSchedulesBackoff()
    {
        var host = new FakeHost();
        var http = new FakeHttpSync();
        // The first sync installs a delta package; the second reports a transient connection
        // failure.
        http.Results.Enqueue(NavBinSyncResult.Installed("v2", "delta"));
        http.Results.Enqueue(NavBinSyncResult.Failed("HttpRequestException: connection reset"));
        var controller = new NavBinSyncController(host, new FakePackageSync(), http, manifest: null);

        await controller.SyncOnStartupAsync();

        // The token was resolved and applied once, before the startup sync.
        Assert.Equal(new string?[] { "token-1" }, host.AppliedTokens);
        // The install invalidates the hot board caches once and marks finalize pending once.
        Assert.Equal(1, host.Invalidations);
        Assert.Equal(1, host.FinalizeMarks);
        Assert.Equal(NavBinSyncStatusTextHelper.BuildInstalledStatus("v2", "delta"), host.Statuses[^1]);
        Assert.False(controller.IsSyncInFlight);

        await controller.SyncOnceAsync(probe: false);

        // The failure is logged as a backoff schedule with delays of 30 s, 2 min and 5 min, and
        // nothing is invalidated again.
        Assert.Contains(host.Logs, l => l.StartsWith("sync-http backoff-schedule", StringComparison.Ordinal) && l.EndsWith("delays=30s,2m,5m", StringComparison.Ordinal));
        Assert.Equal(1, host.Invalidations);
    }

    [Fact]
    public async Task SupersededImport_LeavesTheNewerImportCancelable()
    {
        var controller = new NavBinSyncController(new FakeHost(), new BlockingPackageSync(), new FakeHttpSync(), manifest: null);

        var first = controller.ImportFromPublishRootAsync("publish");
        var second = controller.ImportFromPublishRootAsync("publish");
        // The first import ends without throwing once the second replaces it.
        await first;

        Assert.True(controller.IsSyncInFlight);
        // The second import is still blocked, so TryCancel succeeds; awaiting it then completes
        // without throwing, and the in-flight flag clears.
        Assert.True(controller.TryCancel());
        await second;
        Assert.False(controller.IsSyncInFlight);
    }

    [Fact]
    public async Task DisabledSync_OnlyWarnsAboutStaleLocalNav()
    {
        var host = new FakeHost { IsSyncEnabled = false };
        // The local data is ten days old.
        host.LocalLatestDates.Add(DateTime.Today.AddDays(-10).ToString("yyyy-MM-dd"));
        var controller = new NavBinSyncController(host, new FakePackageSync(), new FakeHttpSync(), manifest: null);

        await controller.SyncOnceAsync(probe: false);

        Assert.Contains("sync skip: MIVAREL88_NAV_SYNC disabled", host.Logs);
        // With sync disabled, the skip is logged and the only status shown is the stale warning
        // built from the local date.
        Assert.Equal(
            NavBinLocalStalenessPresenter.BuildStaleWarning(DateOnly.FromDateTime(DateTime.Today.AddDays(-10))),
            Assert.Single(host.Statuses));
    }

    [Fact]
    public async Task NoSyncSource_AndNoLocalRows_ShowsSkippedSyncWarning()
    {
        // A whitespace URL and a null publish root leave no sync source. With no local dates, the
        // last status is the skipped-sync warning.
        var host = new FakeHost { LatestUrl = " ", PublishRoot = null };
        var controller = new NavBinSyncController(host, new FakePackageSync(), new FakeHttpSync(), manifest: null);

        await controller.SyncOnceAsync(probe: false);

        Assert.Equal(NavBinLocalStalenessPresenter.BuildSkippedSyncWarning(), host.Statuses[^1]);
    }

    [Fact]
    public async Task OnDemandRepair_ReinstallsBrokenFile_DropsBlankAndConcurrentRequests()
    {
        var dataRoot = Directory.CreateTempSubdirectory("nav-sync-").FullName;
        try
        {
            // The active file names v7, so the repair log reports active=v7.
            File.WriteAllText(Path.Combine(dataRoot, "active.json"), "{\"active_version\":\"v7\"}");
            var host = new FakeHost { DataRoot = dataRoot };
            var http = new FakeHttpSync();
            var manifest = new FakeManifest();
            var controller = new NavBinSyncController(host, new FakePackageSync(), http, manifest);

            // A whitespace file name is dropped without logging, which the last assertion checks.
            controller.RequestOnDemandRepair("   ");
            controller.RequestOnDemandRepair("board.latest.bin");
            // The first request for this file is still waiting on its check, so the repeat is
            // logged as busy and skipped.
            controller.RequestOnDemandRepair("board.latest.bin");
            Assert.Contains("ondemand-repair skip busy file=board.latest.bin", host.Logs);

            // A broken check result triggers a forced reinstall.
            manifest.Check.SetResult(NavBinFileCheck.Broken("board.latest.bin", "sha-mismatch"));
            // The repair finishes in the background, so the test polls for the finalize mark for
            // up to 200 × 10 ms = 2 s.
            for (var i = 0; i < 200 && host.FinalizeMarks == 0; i++)
            {
                await Task.Delay(10);
            }

            // One reinstall, one cache invalidation and an ok log show that the duplicate request
            // did no work.
            Assert.Equal(1, http.Reinstalls);
            Assert.Equal(1, host.Invalidations);
            Assert.Contains(host.Logs, l => l.StartsWith("manifest-repair(navbin) ok file=board.latest.bin active=v7", StringComparison.Ordinal));
            Assert.DoesNotContain(host.Logs, l => l.Contains("file=   ", StringComparison.Ordinal));
        }
        finally
        {
            Directory.Delete(dataRoot, recursive: true);
        }
    }
}
