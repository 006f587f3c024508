/*
 * Drives sync and repair of the local index bin packages for a panel host, and sends every status
 * message and log line through that host. Startup sync and probe each build a new orchestrator. A
 * full resync clears local bins and the daily cache, syncs again and reopens the open index.
 * Per-code checks (user opens, the integrity sweep and the manifest sweep) hand the decision to
 * IndexCodeRepairDecisions. A repair that succeeds invalidates the daily cache and reopens the
 * open index. Repair failures from sweeps feed one shared escalation counter, and when it decides
 * to escalate, a silent full resync runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Mivarel.Application.Market;

namespace Mivarel.Presentation;

public sealed class IndexBinSyncPanelController
{
    private readonly IIndexBinSyncPanelHost _host;
    private readonly IIndexBinHttpSyncService _httpSync;
    private readonly IIndexBinCodeRepairService? _codeRepair;
    private readonly IIndexBinManifestService? _manifest;
    private readonly IIndexDailyCacheStore? _dailyCache;
    /// <summary>
    /// Shared by the user-open gate (TryEnterUserOpenCheck), both sweeps' batch selection and the
    /// manifest check's IsRecent callback, so a manifest check can see whether a code was opened by
    /// the user.
    /// </summary>
    private readonly IndexCodeIntegrityState _indexCodeIntegrity = new(null, null, 16);
    /// <summary>
    /// One failure counter shared by the "l1" and "manifest" failure channels; BeginProbeHealRound
    /// starts a new round on it.
    /// </summary>
    private readonly IndexBinProbeEscalationState _probeEscalation = new(3);

    public IndexBinSyncPanelController(
        IIndexBinSyncPanelHost host,
        IIndexBinHttpSyncService httpSync,
        IIndexBinCodeRepairService? codeRepair,
        IIndexBinManifestService? manifest,
        IIndexDailyCacheStore? dailyCache)
    {
        // Only the host is required; the repair, manifest and cache services are checked for null
        // where they are used, and those paths return early or skip that step.
        _host = host ?? throw new ArgumentNullException(nameof(host));
        _httpSync = httpSync;
        _codeRepair = codeRepair;
        _manifest = manifest;
        _dailyCache = dailyCache;
    }

    public void BeginProbeHealRound()
    {
        _probeEscalation.BeginRound();
    }

    public Task SyncOnStartupAsync()
        => SyncFromLatestAsync(false);

    public Task ProbeLatestAsync()
        => SyncFromLatestAsync(true);

    public async Task ResyncLocalDataPackagesAsync()
    {
        try
        {
            _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.ClearingLocal);
            // ConfigureAwait(true) resumes on the captured context, so the host status calls after
            // each await run where the caller started; any exception from the resync is turned
            // into a failure status instead of propagating.
            await ForceResyncCoreAsync(silent: false).ConfigureAwait(true);
            _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.RepairDone);
        }
        catch (Exception ex)
        {
            _host.LogWarn("repair failed: " + ex.Message);
            _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.FormatRepairFailed(ex.Message));
        }
    }

    /// <summary>
    /// Steps run in this order: clear the bins, invalidate the daily cache, sync, then reopen the
    /// open index. Reopening last lets the open index read the newly installed package, and
    /// clearing the cache too means no daily data read from the removed bins survives. silent only
    /// suppresses the Redownloading status; exceptions propagate to the caller.
    /// </summary>
    public async Task ForceResyncCoreAsync(bool silent)
    {
        if (!silent)
        {
            _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.Redownloading);
        }

        // removed is 0 when there is no HTTP sync service, and the log line then reports 0.
        var removed = _httpSync?.ClearLocalPackage() ?? 0;
        _dailyCache?.InvalidateAll();
        _host.LogInfo($"repair start: cleared {removed} local bins + active pointer silent={silent}");
        await SyncFromLatestAsync(probe: false).ConfigureAwait(true);
        await ReapplyOpenIndexAsync().ConfigureAwait(true);
    }

    public async Task NoteProbeRepairFailureAsync(string? code, string? channel)
    {
        // Each call counts one failure. Only a ShouldEscalate decision continues; every other
        // decision returns without any resync.
        if (_probeEscalation.NoteFailure() != IndexBinProbeEscalationDecision.ShouldEscalate)
        {
            return;
        }

        _host.LogInfo($"escalate-full-resync reason=repair-fail-threshold fails={_probeEscalation.FailCount} lastCode={code} channel={channel}");
        try
        {
            // Silent, so a background failure does not overwrite the panel's status. The exception
            // is logged and swallowed so the sweep loop that called this keeps going.
            await ForceResyncCoreAsync(silent: true).ConfigureAwait(true);
        }
        catch (Exception ex)
        {
            _host.LogWarn("escalate-full-resync failed: " + ex.Message);
        }
    }

    public async Task RepairCurrentIndexAsync()
    {
        var code = _host.ResolveOpenIndexCode();
        if (code == null)
        {
            _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.NeedOpenIndex);
            return;
        }

        _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.FormatRedownloadingCode(code));
        var latestUrl = _host.ResolveLatestUrl();
        var outcome = await IndexCodeRepairDecisions.RepairAsync(
            _codeRepair,
            code,
            latestUrl,
            CancellationToken.None,
            logInfo: message => _host.LogInfo(message),
            logWarn: message => _host.LogWarn(message)).ConfigureAwait(true);
        // Any outcome kind not handled below sets no further status, so the "redownloading" text
        // stays.
        switch (outcome.Kind)
        {
            case IndexCodeRepairDecisionKind.SucceededNeedsReload:
                _dailyCache?.InvalidateAll();
                await ReapplyOpenIndexAsync().ConfigureAwait(true);
                _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.FormatCodeDone(code, outcome.Bytes));
                break;
            // Exception is reported through the same failure status as Failed, using the
            // decision's message.
            case IndexCodeRepairDecisionKind.Exception:
            case IndexCodeRepairDecisionKind.Failed:
                _host.SetStatus(MainWindowIndexBinSyncCopyPresenter.FormatCodeFailed(code, outcome.Message ?? string.Empty));
                break;
        }
    }

    public async Task EnsureCodeIntegrityAsync(string? code, bool trackRecent)
    {
        if (_codeRepair is null)
        {
            return;
        }

        // Trimmed and upper-cased, so " sh01 " and "SH01" check the same code; null or blank input
        // returns before any work.
        var normalized = (code ?? string.Empty).Trim().ToUpperInvariant();
        if (normalized.Length == 0)
        {
            return;
        }

        // trackRecent marks a user open. The integrity state can refuse the check for this code,
        // and then nothing runs.
        if (trackRecent && !_indexCodeIntegrity.TryEnterUserOpenCheck(normalized))
        {
            return;
        }

        var latestUrl = _host.ResolveLatestUrl();
        var decision = await IndexCodeRepairDecisions.CheckAndRepairAsync(
            _codeRepair,
            normalized,
            latestUrl,
            CancellationToken.None,
            logInfo: message => _host.LogInfo(message),
            logWarn: message => _host.LogWarn(message)).ConfigureAwait(true);
        switch (decision)
        {
            case IndexCodeIntegrityDecision.RepairedNeedsReload:
                _dailyCache?.InvalidateAll();
                await ReapplyOpenIndexAsync().ConfigureAwait(true);
                break;
            case IndexCodeIntegrityDecision.RepairFailed:
                // Only sweep-driven failures (trackRecent false) count toward escalation, on
                // channel "l1". A failure from a user open is not counted.
                if (!trackRecent)
                {
                    await NoteProbeRepairFailureAsync(normalized, "l1").ConfigureAwait(true);
                }
                break;
        }
    }

    public async Task RunIntegritySweepAsync()
    {
        if (_codeRepair is null)
        {
            return;
        }

        var cacheDir = _host.ResolveCacheDirectory();
        if (!Directory.Exists(cacheDir))
        {
            return;
        }

        // Codes come from top-level *.bin file names, upper-cased and deduplicated ignoring case,
        // so "sh01.bin" and "SH01.bin" give one "SH01". The ordinal sort gives batch selection the
        // same order every run.
        var codes = Directory.GetFiles(cacheDir, "*.bin", SearchOption.TopDirectoryOnly)
            .Select(Path.GetFileNameWithoutExtension)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .Select(name => name!.ToUpperInvariant())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(name => name, StringComparer.Ordinal)
            .ToArray();
        if (codes.Length == 0)
        {
            return;
        }

        var batch = _indexCodeIntegrity.SelectSweepBatch(codes, 24, false);
        foreach (var code in batch)
        {
            // Checks run one after another through the non-user path, so each failure here can
            // move the escalation counter.
            await EnsureCodeIntegrityAsync(code, trackRecent: false).ConfigureAwait(true);
        }
    }

    public async Task RunManifestSweepAsync()
    {
        if (_manifest is null || _codeRepair is null)
        {
            return;
        }

        var cacheDir = _host.ResolveCacheDirectory();
        if (!Directory.Exists(cacheDir))
        {
            return;
        }

        var codes = Directory.GetFiles(cacheDir, "*.bin", SearchOption.TopDirectoryOnly)
            .Select(Path.GetFileNameWithoutExtension)
            .Where(name => !string.IsNullOrWhiteSpace(name))
            .Select(name => name!.ToUpperInvariant())
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(name => name, StringComparer.Ordinal)
            .ToArray();
        if (codes.Length == 0)
        {
            return;
        }

        var batch = _indexCodeIntegrity.SelectSweepBatch(codes, 24, true);
        // Within this method the manifest is fetched only for the start log line; a null result
        // logs as UNAVAILABLE. Each code check gets the manifest service itself.
        var manifest = await _manifest.GetManifestAsync(_host.ResolveLatestUrl(), CancellationToken.None).ConfigureAwait(true);
        _host.LogInfo($"manifest-sweep start batch={batch.Count} manifest={manifest?.ActiveVersion ?? "UNAVAILABLE"} first3={string.Join(",", batch.Take(3))}");
        // Counts codes found broken, whether the repair succeeded or failed.
        var brokenCount = 0;
        foreach (var code in batch)
        {
            if (await CheckCodeByManifestAsync(code).ConfigureAwait(true))
            {
                brokenCount++;
            }
        }

        _host.LogInfo($"manifest-sweep done checked={batch.Count} broken={brokenCount}");
    }

    /// <summary>
    /// Returns true when the code was found broken, whether or not it was repaired. Returns false
    /// when it is not broken, the code is blank, or either service is missing.
    /// </summary>
    public async Task<bool> CheckCodeByManifestAsync(string? code)
    {
        var normalized = (code ?? string.Empty).Trim().ToUpperInvariant();
        if (normalized.Length == 0 || _manifest is null || _codeRepair is null)
        {
            return false;
        }

        var latestUrl = _host.ResolveLatestUrl();
        var decision = await IndexCodeRepairDecisions.CheckByManifestAsync(
            _manifest,
            _codeRepair,
            normalized,
            latestUrl,
            CancellationToken.None,
            resolveUserOpened: () => _indexCodeIntegrity.IsRecent(normalized),
            logInfo: message => _host.LogInfo(message),
            logWarn: message => _host.LogWarn(message)).ConfigureAwait(true);
        switch (decision)
        {
            case IndexCodeManifestDecision.BrokenRepaired:
                _dailyCache?.InvalidateAll();
                await ReapplyOpenIndexAsync().ConfigureAwait(true);
                return true;
            case IndexCodeManifestDecision.BrokenRepairFailed:
                await NoteProbeRepairFailureAsync(normalized, "manifest").ConfigureAwait(true);
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Runs synchronously and returns a completed task. When no index is open it does nothing.
    /// </summary>
    public Task ReapplyOpenIndexAsync()
    {
        var code = _host.ResolveOpenIndexCode();
        if (code == null)
        {
            return Task.CompletedTask;
        }

        _host.LogInfo("reapply open single after pack install code=" + code);
        _host.ReopenIndex(code);
        return Task.CompletedTask;
    }

    private async Task SyncFromLatestAsync(bool probe)
    {
        // A new orchestrator is built per call. The startup-enabled flag is passed as a lambda, so
        // the orchestrator reads the host's value at the time it checks, not when this method was
        // called.
        await new IndexBinSyncOrchestrator(
            _httpSync,
            () => _host.IsStartupSyncEnabled,
            _host.ResolveLatestUrl,
            message => _host.LogInfo(message),
            ex => _host.LogError(ex)).SyncFromLatestAsync(probe, CancellationToken.None).ConfigureAwait(true);
    }
}
