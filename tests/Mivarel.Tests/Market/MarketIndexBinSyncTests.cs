/*
 * Drives IndexBinSyncPanelController through in-memory fakes for the host, HTTP package sync,
 * per-code repair, manifest and daily cache, then asserts the status messages, reopen calls and
 * counters they record. A full resync clears the local package, syncs from the latest URL,
 * invalidates the daily cache and reopens the open index. Repair targets the open index, and
 * manifest failures escalate to a single full resync per round. The integrity sweep walks the .bin
 * files in the cache directory. Null is passed for any service a test does not use.
 */
using Mivarel.Application.AppNode;
using Mivarel.Application.Market;
using Mivarel.Presentation;

namespace Mivarel.Tests;

// Index package sync and repair through IndexBinSyncPanelController over fakes of what the shell hands in.
public class MarketIndexBinSyncTests
{
    [Fact]
    public async Task Resync_ClearsInstallsAndReopensOpenIndex()
    {
        var host = new FakeHost { OpenCode = "1A0001" };
        var http = new FakeHttp();
        var cache = new FakeDailyCache();
        var controller = new IndexBinSyncPanelController(host, http, null, null, cache);

        await controller.ResyncLocalDataPackagesAsync();

        // Expect one clear, one sync from the host's latest URL and one cache invalidation,
        // followed by a reopen of 1A0001 and the repair-done message as the final status.
        Assert.Equal(1, http.Cleared);
        Assert.Equal(["http://127.0.0.1/latest.json"], http.SyncedUrls);
        Assert.Equal(1, cache.Invalidated);
        Assert.Equal(["1A0001"], host.Reopened);
        Assert.Equal(MainWindowIndexBinSyncCopyPresenter.RepairDone, host.Status.Last());
        // FakeHttp always reports version v2, which is expected at the start of the logged install
        // message.
        Assert.Contains(host.Infos, m => m.StartsWith("sync installed active=v2", StringComparison.Ordinal));
    }

    [Fact]
    public async Task Sync_DisabledOrNoUrl_SkipsTheDownload()
    {
        var http = new FakeHttp();
        // Startup sync is off for the first controller, and the second has a whitespace-only URL,
        // so neither is expected to reach the HTTP fake.
        await new IndexBinSyncPanelController(new FakeHost { StartupSync = false }, http, null, null, null).SyncOnStartupAsync();
        await new IndexBinSyncPanelController(new FakeHost { LatestUrl = " " }, http, null, null, null).ProbeLatestAsync();

        Assert.Empty(http.SyncedUrls);
    }

    [Fact]
    public async Task RepairCurrentIndex_NoOpenIndex_AsksToOpenOne()
    {
        var host = new FakeHost();
        // OpenCode is null here, so repair is expected to stop with the need-open-index message as
        // the only status.
        await new IndexBinSyncPanelController(host, new FakeHttp(), new FakeRepair(), null, null).RepairCurrentIndexAsync();

        Assert.Equal([MainWindowIndexBinSyncCopyPresenter.NeedOpenIndex], host.Status);
    }

    [Fact]
    public async Task RepairCurrentIndex_ReportsDoneOrFailure()
    {
        var host = new FakeHost { OpenCode = "399300" };
        var repair = new FakeRepair { Bytes = 2048 };
        var controller = new IndexBinSyncPanelController(host, new FakeHttp(), repair, null, null);

        await controller.RepairCurrentIndexAsync();
        Assert.Equal(MainWindowIndexBinSyncCopyPresenter.FormatCodeDone("399300", 2048), host.Status.Last());
        Assert.Equal(["399300"], host.Reopened);

        // Throw makes the fake raise HttpRequestException with the message offline, which is
        // expected to appear in the failure status.
        repair.Throw = true;
        await controller.RepairCurrentIndexAsync();
        Assert.Equal(MainWindowIndexBinSyncCopyPresenter.FormatCodeFailed("399300", "offline"), host.Status.Last());
    }

    [Fact]
    public async Task ManifestRepairFailures_EscalateToFullResyncOncePerRound()
    {
        var host = new FakeHost();
        var http = new FakeHttp();
        // Every manifest file check reports a broken file and every repair fails, so each code
        // checked would ask for escalation.
        var controller = new IndexBinSyncPanelController(host, http, new FakeRepair { Fail = true }, new FakeManifest(), null);

        // BeginProbeHealRound opens the round that limits escalation. The four failing codes below
        // still lead to only one package clear.
        controller.BeginProbeHealRound();
        foreach (var code in new[] { "A", "B", "C", "D" })
        {
            Assert.True(await controller.CheckCodeByManifestAsync(code));
        }

        Assert.Equal(1, http.Cleared);
        // A whitespace-only code is expected to be rejected with false.
        Assert.False(await controller.CheckCodeByManifestAsync("  "));
    }

    [Fact]
    public async Task IntegritySweep_ChecksCachedBinsAndReloadsAfterRepair()
    {
        // A fresh temporary directory holds the files the sweep scans, and it is deleted in
        // finally even when an assertion fails.
        var dir = Directory.CreateTempSubdirectory("mkt-bins").FullName;
        try
        {
            File.WriteAllBytes(Path.Combine(dir, "1a0001.bin"), [1]);
            File.WriteAllBytes(Path.Combine(dir, "399300.bin"), [1]);
            // notes.txt is not a .bin file, so the sweep is expected not to check it.
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "x");
            var host = new FakeHost { CacheDir = dir, OpenCode = "1A0001" };
            var repair = new FakeRepair { BrokenCodes = { "399300" } };

            await new IndexBinSyncPanelController(host, new FakeHttp(), repair, null, null).RunIntegritySweepAsync();

            // The lowercase file name 1a0001.bin is checked as code 1A0001. Order is applied
            // because the sweep order is not part of the expectation.
            Assert.Equal(["1A0001", "399300"], repair.Checked.Order());
            Assert.Equal(["399300"], repair.Repaired);
            // Only 399300 is repaired, yet the open index 1A0001 is the one reopened afterwards.
            Assert.Equal(["1A0001"], host.Reopened);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Records status, log and reopen calls in lists. LogWarn and LogError share the Infos list,
    /// and LogError keeps only the exception message.
    /// </summary>
    private sealed class FakeHost : IIndexBinSyncPanelHost
    {
        public bool StartupSync { get; init; } = true;
        public string LatestUrl { get; init; } = "http://127.0.0.1/latest.json";
        public string? OpenCode { get; init; }
        public string CacheDir { get; init; } = "/nonexistent";
        public List<string> Status { get; } = [];
        public List<string> Infos { get; } = [];
        public List<string> Reopened { get; } = [];

        public bool IsStartupSyncEnabled => StartupSync;
        public void SetStatus(string text) => Status.Add(text);
        public void LogInfo(string message) => Infos.Add(message);
        public void LogWarn(string message) => Infos.Add(message);
        public void LogError(Exception ex) => Infos.Add(ex.Message);
        public string ResolveLatestUrl() => LatestUrl;
        public string? ResolveOpenIndexCode() => OpenCode;
        public string ResolveCacheDirectory() => CacheDir;
        public void ReopenIndex(string code) => Reopened.Add(code);
    }

    private sealed class FakeHttp : IIndexBinHttpSyncService
    {
        /// <summary>
        /// A public counter that ClearLocalPackage increments and then returns.
        /// </summary>
        public int Cleared;
        public List<string> SyncedUrls { get; } = [];

        public Task<IndexBinSyncResult> SyncFromLatestUrlAsync(string latestJsonUrl, CancellationToken cancellationToken)
        {
            SyncedUrls.Add(latestJsonUrl);
            return Task.FromResult(IndexBinSyncResult.Installed("v2", "full", 3));
        }

        public int ClearLocalPackage() => ++Cleared;
    }

    /// <summary>
    /// Throw raises before the code is recorded, so a thrown repair never appears in Repaired. Fail
    /// records the code and then returns a failed result.
    /// </summary>
    private sealed class FakeRepair : IIndexBinCodeRepairService
    {
        public int Bytes { get; init; } = 1;
        public bool Fail { get; init; }
        public bool Throw { get; set; }
        public HashSet<string> BrokenCodes { get; } = [];
        public List<string> Checked { get; } = [];
        public List<string> Repaired { get; } = [];

        public Task<IndexBinCodeRepairResult> RepairAsync(string code, string latestJsonUrl, CancellationToken cancellationToken)
        {
            if (Throw) throw new HttpRequestException("offline");
            Repaired.Add(code);
            return Task.FromResult(Fail ? IndexBinCodeRepairResult.Failed(code, "bad zip") : IndexBinCodeRepairResult.Ok(code, Bytes));
        }

        public Task<IndexBinCodeIntegrityCheck> CheckIntegrityAsync(string code, string latestJsonUrl, CancellationToken cancellationToken)
        {
            Checked.Add(code);
            // Codes in BrokenCodes report a size mismatch; every other code reports a consistent
            // check.
            return Task.FromResult(BrokenCodes.Contains(code)
                ? IndexBinCodeIntegrityCheck.Broken(code, 1, 2, "size")
                : IndexBinCodeIntegrityCheck.Consistent(code, 1, 1));
        }
    }

    private sealed class FakeManifest : IIndexBinManifestService
    {
        /// <summary>
        /// Returns an empty manifest for version v2, while CheckFileAsync reports every code as
        /// broken by sha256.
        /// </summary>
        public Task<IndexBinManifest> GetManifestAsync(string latestJsonUrl, CancellationToken cancellationToken) =>
            Task.FromResult(new IndexBinManifest("v2", new Dictionary<string, IndexBinManifestFile>()));

        public Task<IndexBinFileCheck> CheckFileAsync(string code, string latestJsonUrl, CancellationToken cancellationToken) =>
            Task.FromResult(IndexBinFileCheck.Broken(code, "sha256"));
    }

    private sealed class FakeDailyCache : IIndexDailyCacheStore
    {
        public int Invalidated;
        /// <summary>
        /// Never yields cached bars; only calls to InvalidateAll are counted.
        /// </summary>
        public bool TryLoad(string code, out IReadOnlyList<MarketDailyBar> bars) { bars = []; return false; }
        public void Save(string code, IReadOnlyList<MarketDailyBar> bars) { }
        public void InvalidateAll() => Invalidated++;
    }
}
