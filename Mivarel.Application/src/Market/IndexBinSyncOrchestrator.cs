/*
 * Runs one "fetch LATEST and align local files" pass and maps the outcome to an
 * IndexBinSyncDecision. Control passes through the injected on/off switch, then the injected URL
 * resolver, then IIndexBinHttpSyncService, and the first branch that fits decides the result. Each
 * branch writes one info line. Any exception from those steps is handed to the error logger
 * instead of being thrown. The class keeps no state between calls.
 */
namespace Mivarel.Application.Market;

/// <summary>
/// 指数.bin「取 LATEST + 下载对齐」编排器（无 COM 引用）。
///
/// <para>开关、LATEST 地址与日志均由调用方注入；HTTP 同步由 <see cref="IIndexBinHttpSyncService"/> 完成，
/// 结果映射为 <see cref="IndexBinSyncDecision"/>。任何异常交给注入的错误日志并返回
/// <see cref="IndexBinSyncDecision.Exception"/>。</para>
/// </summary>
public sealed class IndexBinSyncOrchestrator
{
    private readonly IIndexBinHttpSyncService _httpSyncService;
    /// <summary>
    /// Invoked on every call instead of once at construction, so a changed switch takes effect on
    /// the next SyncFromLatestAsync.
    /// </summary>
    private readonly System.Func<bool> _isSyncEnabled;
    private readonly System.Func<string> _resolveLatestUrl;
    private readonly System.Action<string> _logInfo;
    private readonly System.Action<System.Exception> _logError;

    /// <summary>
    /// 构造本服务。
    /// </summary>
    public IndexBinSyncOrchestrator(
        IIndexBinHttpSyncService httpSyncService,
        System.Func<bool> isSyncEnabled,
        System.Func<string> resolveLatestUrl,
        System.Action<string> logInfo,
        System.Action<System.Exception> logError)
    {
        // Every dependency is required, so the sync path can call each one without a null check.
        _httpSyncService = httpSyncService ?? throw new System.ArgumentNullException(nameof(httpSyncService));
        _isSyncEnabled = isSyncEnabled ?? throw new System.ArgumentNullException(nameof(isSyncEnabled));
        _resolveLatestUrl = resolveLatestUrl ?? throw new System.ArgumentNullException(nameof(resolveLatestUrl));
        _logInfo = logInfo ?? throw new System.ArgumentNullException(nameof(logInfo));
        _logError = logError ?? throw new System.ArgumentNullException(nameof(logError));
    }

    /// <summary>
    /// 一次「取 LATEST + 下载对齐」。
    /// <example>
    /// 决策路径表（每种对应一个 <see cref="IndexBinSyncDecision"/>）：
    ///   - <c>_isSyncEnabled()</c> = false → <see cref="IndexBinSyncDecision.SkippedDisabled"/>
    ///   - LATEST 文本没配/空白 → <see cref="IndexBinSyncDecision.SkippedNoUrl"/>
    ///   - HTTP 服务返回失败 → <see cref="IndexBinSyncDecision.SyncFailed"/>
    ///   - HTTP 服务返回 AlreadyUpToDate → <see cref="IndexBinSyncDecision.UpToDate"/>
    ///   - 下载并安装 → <see cref="IndexBinSyncDecision.Installed"/>
    ///   - 任何异常（含 CancellationToken 取消）→ <see cref="IndexBinSyncDecision.Exception"/>
    /// </example>
    /// </summary>
    public async System.Threading.Tasks.Task<IndexBinSyncDecision> SyncFromLatestAsync(
        bool probe,
        System.Threading.CancellationToken cancellationToken)
    {
        // probe only changes the log prefix ("probe" or "sync"); both modes take the same
        // decisions.
        string prefix = probe ? "probe" : "sync";
        try
        {
            // The switch is checked before the URL delegate runs, so a disabled sync never calls
            // _resolveLatestUrl and never touches HTTP.
            if (!_isSyncEnabled())
            {
                _logInfo(prefix + " skip: MIVAREL88_INDEXBIN_SYNC disabled");
                return IndexBinSyncDecision.SkippedDisabled;
            }
            string latestUrl = _resolveLatestUrl();
            // Null, empty and whitespace-only text all count as unconfigured; for example "  "
            // returns SkippedNoUrl without any HTTP call.
            if (System.String.IsNullOrWhiteSpace(latestUrl))
            {
                _logInfo(prefix + " skip: no MIVAREL88_INDEXBIN_LATEST_URL");
                return IndexBinSyncDecision.SkippedNoUrl;
            }
            _logInfo(prefix + "-http start url=" + latestUrl);
            IndexBinSyncResult syncResult = await _httpSyncService
                .SyncFromLatestUrlAsync(latestUrl, cancellationToken).ConfigureAwait(false);
            // Succeeded is checked before AlreadyUpToDate, so a failed result maps to SyncFailed
            // whatever its AlreadyUpToDate flag says.
            if (!syncResult.Succeeded)
            {
                _logInfo(prefix + " fail: " + syncResult.ErrorMessage);
                return IndexBinSyncDecision.SyncFailed;
            }
            if (syncResult.AlreadyUpToDate)
            {
                _logInfo(prefix + " up-to-date active=" + syncResult.ActiveVersion);
                return IndexBinSyncDecision.UpToDate;
            }
            // This line is reached only when the result succeeded and was not already up to date,
            // meaning a package was installed.
            _logInfo($"{prefix} installed active={syncResult.ActiveVersion} kind={syncResult.PackageKind} files={syncResult.InstalledFileCount}");
            return IndexBinSyncDecision.Installed;
        }
        catch (System.Exception ex)
        {
            // The exception object goes only to the error logger. This catch also covers
            // exceptions from the switch, the URL delegate and the info logger.
            _logError(ex);
            return IndexBinSyncDecision.Exception;
        }
    }
}
