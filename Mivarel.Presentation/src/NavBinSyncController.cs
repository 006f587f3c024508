/*
 * Drives NavStore data-package updates and reports each step through the host's status bar and
 * log. A sync pulls the package over HTTP from the host's latest URL; when there is no URL, a
 * non-probe sync reads a local publish directory instead. Only one sync session owns the
 * cancellation source at a time, and starting a new session cancels the old one. Transient HTTP
 * failures start a backoff loop tagged with a generation number, which a later success or a newer
 * schedule silences. Manifest sweeps and on-demand requests check single files against the active
 * version's manifest and repair broken files, either per code or by reinstalling the whole
 * package, with failure counters deciding which path runs.
 */
using System.Globalization;
using Mivarel.Application.NavStore;
using Mivarel.Application.OfflinePack;

namespace Mivarel.Presentation;

/// <summary>
/// NavStore 同步编排。
/// </summary>
public sealed class NavBinSyncController
{
    /// <summary>
    /// Status text, logs, cache invalidation, the finalize flag and settings such as the data root,
    /// URLs and access tokens all come through the host.
    /// </summary>
    private readonly INavBinSyncControllerHost _host;
    private readonly INavBinPackageSyncService _packageSync;
    private readonly INavBinHttpPackageSyncService _httpSync;
    /// <summary>
    /// When the manifest service is null, sweeps and on-demand repairs return at once. When the
    /// code-repair service is null, broken files can only be fixed by a full package reinstall.
    /// </summary>
    private readonly INavBinManifestService? _manifest;
    private readonly INavBinHistCodeRepairService? _codeRepair;
    /// <summary>
    /// Caps how many files one sweep asks for. TryExtractHistCode also reuses this value as the
    /// maximum length of a code.
    /// </summary>
    private const int ManifestSweepBatch = 24;
    /// <summary>
    /// Per-code repair runs only while the recorded failures plus one stay below this value, which
    /// means at 0 or 1 prior failures.
    /// </summary>
    private const int CodeRepairFailureThreshold = 3;
    /// <summary>
    /// One gate guards both failure dictionaries, so ResetRepairFailures clears them together
    /// without a reader seeing only half of the change.
    /// </summary>
    private readonly object _codeRepairFailuresGate = new();
    /// <summary>
    /// Keys are the upper-cased codes from TryExtractHistCode and are compared case-insensitively.
    /// Counts only drop through ClearCodeRepairFailures or ResetRepairFailures and never decay over
    /// time.
    /// </summary>
    private readonly Dictionary<string, int> _codeRepairFailures = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Counts failed package reinstalls per code. Once a code reaches PackageRepairRetryThreshold,
    /// its next check clears both counters so the per-code path gets another turn.
    /// </summary>
    private readonly Dictionary<string, int> _packageRepairFailures = new(StringComparer.OrdinalIgnoreCase);
    private const int PackageRepairRetryThreshold = 3;
    /// <summary>
    /// Each backoff loop remembers the generation it started with and stops as soon as this value
    /// moves on.
    /// </summary>
    private int _retryGeneration;
    /// <summary>
    /// Belongs to the current sync session and is null when no session is open. BeginSession
    /// replaces it and EndSession clears it.
    /// </summary>
    private CancellationTokenSource? _syncCts;
    /// <summary>
    /// Survives between sweeps so that successive sweeps walk through the target list in a
    /// rotation. It is only touched under _manifestSweepGate.
    /// </summary>
    private int _manifestSweepCursor;
    /// <summary>
    /// Set to 1 while an on-demand repair runs and switched with Interlocked, so two callers cannot
    /// both start one.
    /// </summary>
    private int _onDemandRepairBusy;
    private readonly object _manifestSweepGate = new();

    public NavBinSyncController(
        INavBinSyncControllerHost host,
        INavBinPackageSyncService packageSync,
        INavBinHttpPackageSyncService httpSync,
        INavBinManifestService? manifest,
        INavBinHistCodeRepairService? codeRepair = null
        )
    {
        _host = host;
        _packageSync = packageSync;
        _httpSync = httpSync;
        _manifest = manifest;
        _codeRepair = codeRepair;
    }

    /// <summary>
    /// Read from the environment on every access. Any value other than exactly "0", including an
    /// unset variable, leaves per-code repair on.
    /// </summary>
    private static bool IsPerCodeRepairEnabled =>
        !string.Equals(Environment.GetEnvironmentVariable("NAVBIN_HIST_PER_CODE_REPAIR"), "0", StringComparison.Ordinal);

    private void RecordCodeRepairFailure(string code)
    {
        lock (_codeRepairFailuresGate)
        {
            _codeRepairFailures.TryGetValue(code, out var n);
            _codeRepairFailures[code] = n + 1;
        }
    }

    private int GetCodeRepairFailures(string code)
    {
        lock (_codeRepairFailuresGate)
        {
            return _codeRepairFailures.TryGetValue(code, out var n) ? n : 0;
        }
    }

    private void ClearCodeRepairFailures(string code)
    {
        lock (_codeRepairFailuresGate)
        {
            _codeRepairFailures.Remove(code);
        }
    }

    private void RecordPackageRepairFailure(string code)
    {
        lock (_codeRepairFailuresGate)
        {
            _packageRepairFailures.TryGetValue(code, out var n);
            _packageRepairFailures[code] = n + 1;
        }
    }

    private int GetPackageRepairFailures(string code)
    {
        lock (_codeRepairFailuresGate)
        {
            return _packageRepairFailures.TryGetValue(code, out var n) ? n : 0;
        }
    }

    private void ResetRepairFailures(string code)
    {
        lock (_codeRepairFailuresGate)
        {
            _codeRepairFailures.Remove(code);
            _packageRepairFailures.Remove(code);
        }
    }

    /// <summary>
    /// Accepts paths of the form "hist/YY/CODE.nav.bin" with backslashes turned into slashes, where
    /// YY is two ASCII digits and CODE is 1 to 24 ASCII letters, digits, '.', '_' or '-'. On
    /// success it returns the code upper-cased. For example, "hist\24\ab1.nav.bin" gives "AB1".
    /// </summary>
    private static bool TryExtractHistCode(string relativePath, out string code)
    {
        code = string.Empty;
        var rel = (relativePath ?? string.Empty).Trim().Replace('\\', '/');
        if (!rel.StartsWith("hist/", StringComparison.OrdinalIgnoreCase)
            || !rel.EndsWith(".nav.bin", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var body = rel["hist/".Length..^".nav.bin".Length];
        var slash = body.IndexOf('/');
        // The first slash must sit at index 2, so the year segment has exactly two characters. A
        // deeper path such as "hist/24/x/y.nav.bin" leaves a '/' in the candidate, and the
        // character check below rejects it.
        if (slash != 2)
        {
            return false;
        }

        var year = body[..slash];
        if (year.Length != 2 || !char.IsAsciiDigit(year[0]) || !char.IsAsciiDigit(year[1]))
        {
            return false;
        }
        var candidate = body[(slash + 1)..];
        if (candidate.Length is > ManifestSweepBatch or 0)
        {
            return false;
        }

        foreach (var ch in candidate)
        {
            if (!((ch is >= '0' and <= '9') || (ch is >= 'A' and <= 'Z') || (ch is >= 'a' and <= 'z') || ch is '.' or '_' or '-'))
            {
                return false;
            }
        }

        code = candidate.ToUpperInvariant();
        return true;
    }

    /// <summary>
    /// True from BeginSession until the session is either cancelled or ended by EndSession.
    /// </summary>
    public bool IsSyncInFlight => _syncCts is { IsCancellationRequested: false };

    /// <summary>
    /// Returns false when no session exists or when it is already cancelled. The canceled status is
    /// shown at once, without waiting for the running sync to notice the token, and the source
    /// stays in place until EndSession.
    /// </summary>
    public bool TryCancel()
    {
        if (_syncCts is null || _syncCts.IsCancellationRequested)
        {
            return false;
        }

        _syncCts.Cancel();
        _host.SetStatus(NavBinSyncStatusTextHelper.BuildCanceledStatus());
        return true;
    }

    /// <summary>
    /// Any exception other than cancellation is logged and not rethrown. Transient failures may
    /// still schedule backoff retries.
    /// </summary>
    public async Task SyncOnStartupAsync()
    {
        try
        {
            await SyncCoreAsync(probe: false, scheduleBackoffOnFailure: true).ConfigureAwait(true);
        }
        catch (Exception ex)
        {
            _host.LogError("navstore", ex);
        }
    }

    /// <summary>
    /// A probe only ever uses HTTP: without a latest URL it logs and stops, and it never checks
    /// local data for staleness.
    /// </summary>
    public async Task ProbeLatestAsync()
    {
        try
        {
            await SyncCoreAsync(probe: true, scheduleBackoffOnFailure: true).ConfigureAwait(true);
        }
        catch (Exception ex)
        {
            _host.LogError("navstore", ex);
        }
    }

    /// <summary>
    /// 从 publish 目录导入。
    /// </summary>
    public async Task ImportFromPublishRootAsync(string publishRoot)
    {
        // Cancels any running sync. This path fetches no access token and schedules no backoff.
        // Exceptions other than cancellation propagate to the caller after EndSession has run.
        var session = BeginSession();
        NavBinSyncResult result;
        try
        {
            result = await _packageSync
                .SyncFromPublishRootAsync(publishRoot, session.Cancellation, session.Progress)
                .ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            _host.SetStatus(NavBinSyncStatusTextHelper.BuildCanceledStatus());
            return;
        }
        finally
        {
            EndSession(session.Cancellation);
        }

        // The result is only read here, after the finally block, so the session has already ended
        // before any status is shown.
        if (!result.Succeeded)
        {
            _host.SetStatus(NavBinSyncStatusTextHelper.BuildFailureStatus(result.ErrorMessage));
            return;
        }

        if (result.AlreadyUpToDate)
        {
            _host.SetStatus(NavBinSyncStatusTextHelper.BuildUpToDateStatus(result.ActiveVersion));
            return;
        }

        // Caches are invalidated and finalize is marked before the installed status is shown, the
        // same order ApplySyncResultAsync uses.
        _host.InvalidateHotBoardCaches();
        _host.MarkFinalizePending();
        _host.SetStatus(NavBinSyncStatusTextHelper.BuildInstalledStatus(result.ActiveVersion, result.PackageKind));
    }

    /// <summary>
    /// Unlike the startup and probe entry points, this one lets exceptions reach the caller. The
    /// backoff loop counts on that.
    /// </summary>
    public Task SyncOnceAsync(bool probe, bool scheduleBackoffOnFailure = true)
        => SyncCoreAsync(probe, scheduleBackoffOnFailure);

    /// <summary>
    /// 低优先级 manifest 抽检：发现缺失或损坏时触发修复。
    /// </summary>
    public async Task RunManifestSweepAsync()
    {
        // A sweep takes a batch of manifest targets for the active version and checks them one
        // after another. It is skipped when services, the active version, its directory or a
        // matching manifest are missing.
        if (_manifest is null || _httpSync is null)
        {
            return;
        }

        var dataRoot = _host.ResolveDataRoot();
        var activeVersion = TryReadActiveVersion(dataRoot);
        if (string.IsNullOrWhiteSpace(activeVersion))
        {
            return;
        }

        var versionDir = Path.Combine(dataRoot, "versions", activeVersion);
        if (!Directory.Exists(versionDir))
        {
            return;
        }

        var manifest = await _manifest.GetManifestForActiveVersionAsync(CancellationToken.None).ConfigureAwait(true);
        if (manifest is null)
        {
            _host.LogNavStore("manifest-sweep(navbin) skip: manifest unavailable");
            return;
        }

        // Comparing against a manifest for another version would flag good files as broken, so any
        // mismatch skips the whole sweep.
        if (!string.Equals(manifest.ActiveVersion, activeVersion, StringComparison.OrdinalIgnoreCase))
        {
            _host.LogNavStore($"manifest-sweep(navbin) skip: version mismatch manifest={manifest.ActiveVersion} local={activeVersion}");
            return;
        }

        // The host picks the targets from the manifest's file keys, and paths that fail the safety
        // check are dropped before the cursor walks them.
        var paths = _host.BuildManifestSweepTargets(manifest.Files.Keys)
            .Where(PathSafetyPresenter.IsSafeRelativePath)
            .ToArray();
        if (paths.Length == 0)
        {
            return;
        }

        var batch = new List<string>();
        // The lock keeps reads and updates of the shared cursor consistent when sweeps overlap.
        lock (_manifestSweepGate)
        {
            // Walks the paths round-robin from the saved cursor. For example, with 5 paths, cursor
            // 3 and a target of 3, it takes indices 3, 4 and 0 and leaves the cursor at 1.
            var targetCount = FundSeasonListViewportPresenter.ResolveVisibleCandidateTake(paths.Length, ManifestSweepBatch);
            var guard = 0;
            // The guard stops the walk after paths.Length steps, so case-insensitive duplicates
            // cannot loop forever. The batch can then end up smaller than targetCount.
            while (batch.Count < targetCount && guard < paths.Length)
            {
                // Taking the modulo again keeps the index in range if the list has shrunk since
                // the previous sweep.
                var rel = paths[_manifestSweepCursor % paths.Length];
                _manifestSweepCursor = (_manifestSweepCursor + 1) % paths.Length;
                guard++;
                if (batch.Contains(rel, StringComparer.OrdinalIgnoreCase))
                {
                    continue;
                }

                batch.Add(rel);
            }
        }

        _host.LogNavStore($"manifest-sweep(navbin) start active={activeVersion} batch={batch.Count} first3={string.Join(",", batch.Take(3))}");

        var brokenCount = 0;

        // Files are checked one at a time. A file whose check or repair throws counts as not
        // broken, because CheckFileByManifestAsync returns false on exceptions.
        foreach (var rel in batch)
        {
            var broken = await CheckFileByManifestAsync(rel, activeVersion).ConfigureAwait(true);
            if (broken)
            {
                brokenCount++;
            }
        }

        _host.LogNavStore($"manifest-sweep(navbin) done checked={batch.Count} broken={brokenCount}");
    }

    /// <summary>
    /// Blank paths are ignored. Only one on-demand repair runs at a time; requests that arrive
    /// while one is busy are logged and dropped, not queued.
    /// </summary>
    public void RequestOnDemandRepair(string relativePath)
    {
        var rel = (relativePath ?? string.Empty).Trim();
        if (rel.Length == 0)
        {
            return;
        }

        if (Interlocked.CompareExchange(ref _onDemandRepairBusy, 1, 0) != 0)
        {
            _host.LogNavStore("ondemand-repair skip busy file=" + rel);
            return;
        }

        // Started without awaiting. RunOnDemandRepairAsync clears the busy flag in its finally
        // block, even on its early returns.
        _ = RunOnDemandRepairAsync(rel);
    }

    public static string? TryReadActiveVersion(string dataRoot)
        => OfflinePackActiveVersionReader.TryReadNavBinActive(dataRoot);

    /// <summary>
    /// Errors only turn into warnings here, and the busy flag is always released so that later
    /// requests can run.
    /// </summary>
    private async Task RunOnDemandRepairAsync(string relativePath)
    {
        try
        {
            if (_manifest is null || _httpSync is null)
            {
                return;
            }

            var dataRoot = _host.ResolveDataRoot();
            var activeVersion = TryReadActiveVersion(dataRoot);
            if (string.IsNullOrWhiteSpace(activeVersion))
            {
                _host.LogNavStore("ondemand-repair skip no-active file=" + relativePath);
                return;
            }

            _host.LogNavStore("ondemand-repair start file=" + relativePath + " active=" + activeVersion);
            await CheckFileByManifestAsync(relativePath, activeVersion).ConfigureAwait(true);
        }
        catch (Exception ex)
        {
            _host.LogWarn("navbin", "ondemand-repair error file=" + relativePath + ": " + ex.Message);
        }
        finally
        {
            Interlocked.Exchange(ref _onDemandRepairBusy, 0);
        }
    }

    /// <summary>
    /// Returns true whenever the file failed its manifest check, whether or not the repair then
    /// worked, including when a version switch skips the repair. Returns false for a passing file,
    /// a blank path or any exception. The null-forgiving use of _manifest depends on callers having
    /// checked it.
    /// </summary>
    private async Task<bool> CheckFileByManifestAsync(string relativePath, string activeVersion)
    {
        var rel = (relativePath ?? string.Empty).Trim();
        if (rel.Length == 0)
        {
            return false;
        }

        try
        {
            var check = await _manifest!.CheckFileAsync(rel, CancellationToken.None).ConfigureAwait(true);
            if (check.Ok)
            {
                return false;
            }

            // The active version is read again so that a version switched by a concurrent sync is
            // not repaired against the old manifest.
            var latestActive = TryReadActiveVersion(_host.ResolveDataRoot());
            if (!string.Equals(latestActive, activeVersion, StringComparison.OrdinalIgnoreCase))
            {
                _host.LogNavStore($"manifest-repair(navbin) skip: version switched during sweep before={activeVersion} now={latestActive ?? "-"} file={rel}");
                return true;
            }

            _host.LogNavStore($"manifest-repair(navbin) start file={rel} reason={check.Reason} active={activeVersion}");

            var isHistRel = TryExtractHistCode(rel, out var repairCode);
            // Once package reinstalls have failed three times for this code, both counters are
            // cleared so the cheaper per-code repair gets a fresh chance.
            if (IsPerCodeRepairEnabled
                && _codeRepair is not null
                && isHistRel
                && GetPackageRepairFailures(repairCode) >= PackageRepairRetryThreshold)
            {
                ResetRepairFailures(repairCode);
                _host.LogNavStore("manifest-repair(navbin) per-code retry granted file=" + rel + " code=" + repairCode);
            }

            // Runs per-code repair at 0 or 1 recorded failures. For example, 0 failures tries it
            // and a failure makes 1; 1 tries again and a failure makes 2; then 2 + 1 < 3 is false,
            // so the package path runs.
            if (IsPerCodeRepairEnabled
                && _codeRepair is not null
                && isHistRel
                && GetCodeRepairFailures(repairCode) + 1 < CodeRepairFailureThreshold)
            {
                try
                {
                    var perCodeResult = await _codeRepair.RepairAsync(
                            repairCode,
                            _host.ResolveLatestUrl(),
                            activeVersion,
                            CancellationToken.None)
                        .ConfigureAwait(true);
                    if (!perCodeResult.Succeeded)
                    {
                        RecordCodeRepairFailure(repairCode);
                        _host.LogNavStore("manifest-repair(navbin) per-code failed file=" + rel + " code=" + repairCode + ": " + perCodeResult.ErrorMessage);
                        return true;
                    }

                    // The per-code result alone is not trusted. The file has to pass the manifest
                    // check again before its failure count is cleared.
                    var recheck = await _manifest.CheckFileAsync(rel, CancellationToken.None).ConfigureAwait(true);
                    if (!recheck.Ok)
                    {
                        RecordCodeRepairFailure(repairCode);
                        _host.LogWarn("navbin", "per-code recheck still broken file=" + rel + " code=" + repairCode);
                        return true;
                    }

                    ClearCodeRepairFailures(repairCode);
                    _host.InvalidateHotBoardCaches();
                    _host.MarkFinalizePending();
                    _host.LogNavStore("manifest-repair(navbin) ok file=" + rel + " strategy=per-code code=" + repairCode + " bytes=" + perCodeResult.Bytes);
                    return true;
                }
                catch
                {
                    RecordCodeRepairFailure(repairCode);
                    throw;
                }
            }

            // package 级修复
            var repair = await _httpSync.ForceReinstallFromLatestUrlAsync(
                    _host.ResolveLatestUrl(),
                    CancellationToken.None)
                .ConfigureAwait(true);

            // Package failures are only counted for hist paths, because other paths yield no code
            // to key them by.
            if (!repair.Succeeded)
            {
                if (isHistRel)
                {
                    RecordPackageRepairFailure(repairCode);
                }
                _host.LogNavStore("manifest-repair(navbin) failed file=" + rel + ": " + repair.ErrorMessage);
                return true;
            }

            // A successful reinstall clears both counters, so the next breakage starts again with
            // per-code repair.
            if (isHistRel)
            {
                ResetRepairFailures(repairCode);
            }

            _host.LogNavStore($"manifest-repair(navbin) ok file={rel} active={repair.ActiveVersion} kind={repair.PackageKind}");
            _host.InvalidateHotBoardCaches();
            _host.MarkFinalizePending();
            return true;
        }
        catch (Exception ex)
        {
            _host.LogWarn("navbin", $"manifest-check error file={rel}: {ex.Message}");
            return false;
        }
    }

    /// <summary>
    /// Cancels and disposes the previous session's source before making a new one. The old
    /// session's EndSession then sees a different token and leaves the new source alone.
    /// </summary>
    private (CancellationToken Cancellation, IProgress<NavBinSyncProgressReport> Progress) BeginSession()
    {
        _syncCts?.Cancel();
        _syncCts?.Dispose();
        _syncCts = new CancellationTokenSource();
        var token = _syncCts.Token;
        // Progress<T> posts reports to the synchronization context it captures when it is created.
        // Reports that arrive after cancellation are dropped so a late percent cannot overwrite
        // the canceled status.
        var progress = new Progress<NavBinSyncProgressReport>(report =>
        {
            if (token.IsCancellationRequested)
            {
                return;
            }

            _host.SetStatus(NavBinSyncStatusTextHelper.BuildSyncingStatus(report.Percent));
        });
        _host.SetStatus(NavBinSyncStatusTextHelper.BuildSyncingStatus(0));
        return (token, progress);
    }

    /// <summary>
    /// Only disposes; it does not cancel. A session that a newer one has replaced leaves the newer
    /// one in place.
    /// </summary>
    private void EndSession(CancellationToken sessionToken)
    {
        // The token comparison keeps a session that was replaced from disposing or clearing its
        // successor's source.
        if (_syncCts is null || _syncCts.Token != sessionToken)
        {
            return;
        }

        _syncCts.Dispose();
        _syncCts = null;
    }

    /// <summary>
    /// Fetches a token from the host and applies it before any HTTP call.
    /// SyncFromLatestUrlWithRetryAsync calls it again to refresh the token after an auth failure.
    /// </summary>
    private async Task EnsureAccessTokenForSyncAsync(CancellationToken cancellationToken)
    {
        var token = await _host.ResolveAccessTokenAsync(cancellationToken).ConfigureAwait(true);
        _host.ApplyAccessToken(token);
    }

    /// <summary>
    /// Retries exactly once, and only when the failure message is an auth failure, after refreshing
    /// the access token. Every other failure, and the second attempt's result, is returned as it
    /// is.
    /// </summary>
    private async Task<NavBinSyncResult> SyncFromLatestUrlWithRetryAsync(
        string latestUrl,
        CancellationToken cancellationToken,
        IProgress<NavBinSyncProgressReport>? progress = null)
    {
        var result = await _httpSync
            .SyncFromLatestUrlAsync(latestUrl, cancellationToken, progress)
            .ConfigureAwait(true);
        if (result.Succeeded || result.AlreadyUpToDate)
        {
            return result;
        }

        if (NavBinAuthSyncFailurePresenter.IsAuthFailure(result.ErrorMessage))
        {
            _host.LogNavStore("sync-http auth-retry: refresh bearer then retry once");
            await EnsureAccessTokenForSyncAsync(cancellationToken).ConfigureAwait(true);
            result = await _httpSync
                .SyncFromLatestUrlAsync(latestUrl, cancellationToken, progress)
                .ConfigureAwait(true);
        }

        return result;
    }

    /// <summary>
    /// Bumping the generation makes any older backoff loop stop at its next check, so only the
    /// newest loop fires.
    /// </summary>
    private void ScheduleBackoffRetries(string reason)
    {
        var gen = Interlocked.Increment(ref _retryGeneration);
        _host.LogNavStore("sync-http backoff-schedule gen=" + gen + " reason=" + reason + " delays=30s,2m,5m");
        _ = RunBackoffRetriesAsync(gen);
    }

    /// <summary>
    /// Waits through each backoff delay in turn and checks the generation before every attempt.
    /// Attempts run with scheduleBackoffOnFailure false, so they never start loops of their own. An
    /// attempt that returns without throwing ends the loop, whatever its sync result; a thrown
    /// attempt is logged and the next delay follows.
    /// </summary>
    private async Task RunBackoffRetriesAsync(int generation)
    {
        foreach (var delay in NavBinSyncRetrySchedulePresenter.BackoffDelays)
        {
            try
            {
                await Task.Delay(delay).ConfigureAwait(true);
            }
            catch
            {
                return;
            }

            if (Volatile.Read(ref _retryGeneration) != generation)
            {
                return;
            }

            _host.LogNavStore("sync-http backoff-fire gen=" + generation + " after=" + delay.TotalSeconds.ToString("0") + "s");
            try
            {
                await SyncOnceAsync(probe: false, scheduleBackoffOnFailure: false).ConfigureAwait(true);
                // Advances the generation only if no newer schedule has already replaced this one,
                // so a newer loop is not silenced.
                Interlocked.CompareExchange(ref _retryGeneration, generation + 1, generation);
                return;
            }
            catch (Exception ex)
            {
                _host.LogError("navstore-backoff", ex);
            }
        }
    }

    /// <summary>
    /// With sync disabled, a non-probe call only checks staleness. Otherwise it refreshes the token
    /// and takes the HTTP path when a latest URL exists; that path returns whatever the outcome and
    /// never falls back to the local publish root. Cancellation shows the canceled status, and the
    /// session is always ended.
    /// </summary>
    private async Task SyncCoreAsync(bool probe, bool scheduleBackoffOnFailure = true)
    {
        var tag = probe ? "probe" : "sync";
        if (!_host.IsSyncEnabled)
        {
            _host.LogNavStore(tag + " skip: MIVAREL88_NAV_SYNC disabled");
            if (!probe)
            {
                NotifyLocalNavStaleness("sync-disabled");
            }

            return;
        }

        var session = BeginSession();
        try
        {
            await EnsureAccessTokenForSyncAsync(session.Cancellation);
            var latestUrl = _host.ResolveLatestUrl();
            if (!string.IsNullOrWhiteSpace(latestUrl))
            {
                _host.LogNavStore(tag + "-http start url=" + latestUrl + " (delta tip via latest.json)");
                var httpResult = await SyncFromLatestUrlWithRetryAsync(latestUrl, session.Cancellation, session.Progress);
                await ApplySyncResultAsync(httpResult);
                if (httpResult.Succeeded || httpResult.AlreadyUpToDate)
                {
                    // 成功路径也让 in-flight backoff 作废；下次真实失败会从头开始补退避。
                    Interlocked.Increment(ref _retryGeneration);
                    return;
                }

                // Backoff is scheduled only when the caller allows it and the message looks
                // transient. Auth failures and other errors never start it.
                if (scheduleBackoffOnFailure && NavBinSyncTransientFailurePresenter.IsTransient(httpResult.ErrorMessage))
                {
                    ScheduleBackoffRetries(httpResult.ErrorMessage ?? "transient");
                }

                return;
            }

            if (probe)
            {
                _host.LogNavStore("probe skip: no MIVAREL88_NAV_LATEST_URL (runtime probe is HTTP-only)");
                return;
            }

            // 没有 latest URL 时退回本地 publish 目录。
            var root = _host.ResolvePublishRoot();

            if (string.IsNullOrWhiteSpace(root))
            {
                _host.LogNavStore("sync skip: no MIVAREL88_NAV_LATEST_URL and no publish root (env / exe/publish)");
                NotifyLocalNavStaleness("no-publish-source");
                return;
            }

            // A local sync needs latest.json in the publish root, and both misses trigger a
            // staleness check that may warn.
            if (!Directory.Exists(root) || !File.Exists(Path.Combine(root, "latest.json")))
            {
                _host.LogNavStore("sync skip: publishRoot missing or no latest.json path=" + root);
                NotifyLocalNavStaleness("publish-root-missing");
                return;
            }

            _host.LogNavStore("sync-local start publishRoot=" + root + " (delta tip via latest.json)");
            var localResult = await _packageSync
                .SyncFromPublishRootAsync(root, session.Cancellation, session.Progress)
                .ConfigureAwait(true);
            await ApplySyncResultAsync(localResult);
        }
        catch (OperationCanceledException)
        {
            _host.SetStatus(NavBinSyncStatusTextHelper.BuildCanceledStatus());
        }
        finally
        {
            EndSession(session.Cancellation);
        }
    }

    /// <summary>
    /// On failure, the failure text is set first. If local data is stale, the staleness warning
    /// then replaces it in the status bar. On the up-to-date path, only a staleness warning can
    /// change the status.
    /// </summary>
    private async Task ApplySyncResultAsync(NavBinSyncResult syncResult)
    {
        if (!syncResult.Succeeded)
        {
            _host.LogNavStore("sync fail: " + syncResult.ErrorMessage);
            _host.SetStatus(NavBinSyncStatusTextHelper.BuildFailureStatus(syncResult.ErrorMessage));
            NotifyLocalNavStaleness("sync-http-failed");
            return;
        }

        if (syncResult.AlreadyUpToDate)
        {
            _host.LogNavStore($"sync up-to-date active={syncResult.ActiveVersion} kind={syncResult.PackageKind}");
            NotifyLocalNavStaleness("sync-up-to-date");
            return;
        }

        _host.LogNavStore($"sync installed active={syncResult.ActiveVersion} kind={syncResult.PackageKind}");
        _host.LogNavStore("board-date-overlay clear reason=navbin-tip version=" + syncResult.ActiveVersion);
        _host.InvalidateHotBoardCaches();
        _host.MarkFinalizePending();
        _host.SetStatus(NavBinSyncStatusTextHelper.BuildInstalledStatus(syncResult.ActiveVersion, syncResult.PackageKind));
    }

    /// <summary>
    /// 本地最新净值日期的陈旧提示（只写状态栏，不改动数据）。
    /// </summary>
    public void NotifyLocalNavStaleness(string context)
    {
        // Compares the newest local latest date with today's local date, using
        // DefaultStaleCalendarDays. When there are no dates at all, it warns only for the two
        // missing-source contexts and stays silent otherwise.
        var today = DateOnly.FromDateTime(DateTime.Today);
        var max = NavBinLocalStalenessPresenter.TryGetMaxLatestDate(_host.ReadLocalLatestDates());
        if (!max.HasValue)
        {
            if (context == "no-publish-source" || context == "publish-root-missing")
            {
                _host.LogNavStore($"nav-stale-warn context={context} reason=no-rows");
                _host.SetStatus(NavBinLocalStalenessPresenter.BuildSkippedSyncWarning());
            }

            return;
        }

        if (!NavBinLocalStalenessPresenter.IsStale(max.Value, today, NavBinLocalStalenessPresenter.DefaultStaleCalendarDays))
        {
            return;
        }

        var warning = NavBinLocalStalenessPresenter.BuildStaleWarning(max.Value);
        _host.LogNavStore($"nav-stale-warn context={context} max={max.Value:yyyy-MM-dd} ref={today:yyyy-MM-dd}");
        _host.SetStatus(warning);
    }
}

/// <summary>
/// Thin entry points over NavBinSyncProgressMath that status formatting and download progress use.
/// </summary>
public static class NavBinSyncProgressPresenter
{
    public static int ClampPercent(int percent)
        => NavBinSyncProgressMath.ClampPercent(percent);

    /// <summary>
    /// Maps a received/total byte count into the 10–80 percent band by default, which leaves the
    /// rest of the range for other sync steps.
    /// </summary>
    public static int MapDownloadPercent(long received, long total, int bandStart = 10, int bandEnd = 80)
        => NavBinSyncProgressMath.MapDownloadPercent(received, total, bandStart, bandEnd);

    /// <summary>
    /// Clamps the percent first and then formats with invariant culture. This gives the same text
    /// as NavBinSyncStatusTextHelper.BuildSyncingStatus(int).
    /// </summary>
    public static string FormatSyncing(int percent)
    {
        var clamped = ClampPercent(percent);
        return string.Format(
            CultureInfo.InvariantCulture,
            NavBinSyncStatusCopyPresenter.FormatSyncingWithPercentTemplate,
            clamped);
    }
}
