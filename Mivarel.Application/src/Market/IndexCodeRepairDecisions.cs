/*
 * Wraps the code-level repair and manifest services in three static helpers that turn service
 * results into decision values. Each helper awaits the service and logs through the injected
 * delegates. Each one converts any exception into an error decision instead of rethrowing it. The
 * two check helpers share one order: check first, then call RepairAsync only when the check fails.
 * Reloading after a successful repair is left to the caller, which acts on the returned decision.
 */
namespace Mivarel.Application.Market;

/// <summary>
/// RepairAsync 结果的**决策结果**：调用方按 Kind 选 log 以及是否重新加载。
/// </summary>
/// <param name="Kind">分支种类（成功 / 失败 / exception）。</param>
/// <param name="Bytes">成功时写入的字节数（取自 <see cref="IndexBinCodeRepairResult.Bytes"/>）。</param>
/// <param name="Message">失败 / exception 时的说明；成功时为 null。</param>
public sealed record IndexCodeRepairOutcome(
    IndexCodeRepairDecisionKind Kind,
    int Bytes,
    string? Message);

/// <summary>
/// code 级检查 / 修复的<b>纯决策</b>入口：调修复服务，按结果返回决策枚举并写日志；
/// 内部异常统一 catch 后写 warn 日志并返回对应的异常决策。
/// </summary>
public static class IndexCodeRepairDecisions
{
    /// <summary>
    /// 调 RepairAsync 拿 result，按 Succeeded 返回单一的 <see cref="IndexCodeRepairOutcome"/>。
    /// </summary>
    public static async System.Threading.Tasks.Task<IndexCodeRepairOutcome> RepairAsync(
        IIndexBinCodeRepairService repairService,
        string code,
        string latestUrl,
        System.Threading.CancellationToken cancellationToken,
        System.Action<string> logInfo,
        System.Action<string> logWarn)
    {
        // The try block covers the awaited call and the logging, so cancellation or a service
        // exception becomes an Exception outcome.
        try
        {
            IndexBinCodeRepairResult result = await repairService
                .RepairAsync(code, latestUrl, cancellationToken).ConfigureAwait(false);
            // On failure, Bytes is set to 0 whatever result.Bytes holds, and Message carries the
            // service's ErrorMessage.
            if (!result.Succeeded)
            {
                logWarn("code-repair failed code=" + code + ": " + result.ErrorMessage);
                return new IndexCodeRepairOutcome(IndexCodeRepairDecisionKind.Failed, 0, result.ErrorMessage);
            }
            logInfo($"code-repair ok code={code} bytes={result.Bytes}");
            // Success always carries a null Message, so a non-null Message means Failed or
            // Exception.
            return new IndexCodeRepairOutcome(IndexCodeRepairDecisionKind.SucceededNeedsReload, result.Bytes, null);
        }
        catch (System.Exception ex)
        {
            logWarn("code-repair error code=" + code + ": " + ex.Message);
            // Only ex.Message is kept in the outcome; the exception object and its stack trace are
            // not passed on.
            return new IndexCodeRepairOutcome(IndexCodeRepairDecisionKind.Exception, 0, ex.Message);
        }
    }

    /// <summary>
    /// 先 CheckIntegrityAsync，再按 Ok / 否 / RepairAsync success 选 decision；
    /// 不含后续重新加载（由调用方按决策码执行）。
    /// </summary>
    public static async System.Threading.Tasks.Task<IndexCodeIntegrityDecision> CheckAndRepairAsync(
        IIndexBinCodeRepairService repairService,
        string normalizedCode,
        string latestUrl,
        System.Threading.CancellationToken cancellationToken,
        System.Action<string> logInfo,
        System.Action<string> logWarn)
    {
        try
        {
            IndexBinCodeIntegrityCheck check = await repairService
                .CheckIntegrityAsync(normalizedCode, latestUrl, cancellationToken)
                .ConfigureAwait(false);
            // A consistent code returns without logging, so sweeping healthy codes adds nothing to
            // the log.
            if (check.Ok)
            {
                return IndexCodeIntegrityDecision.Consistent;
            }
            // The start line is written before repair begins, so the reason and the local and
            // remote sizes stay in the log even if RepairAsync throws.
            logInfo(
                $"integrity-repair start code={normalizedCode} reason={check.Reason} " +
                $"local={check.LocalBytes} remote={check.RemoteBytes}");
            // Repair uses the same code and latestUrl that the check used.
            IndexBinCodeRepairResult result = await repairService
                .RepairAsync(normalizedCode, latestUrl, cancellationToken)
                .ConfigureAwait(false);
            if (!result.Succeeded)
            {
                logWarn("integrity-repair failed code=" + normalizedCode + ": " + result.ErrorMessage);
                return IndexCodeIntegrityDecision.RepairFailed;
            }
            // Succeeded=true 时不看 Bytes，一律走 RepairedNeedsReload 路径。
            logInfo($"integrity-repair ok code={normalizedCode} bytes={result.Bytes}");
            return IndexCodeIntegrityDecision.RepairedNeedsReload;
        }
        catch (System.Exception ex)
        {
            // This one catch covers both the check and the repair, so an exception in either stage
            // yields CheckError with the "integrity-check" prefix.
            logWarn("integrity-check error code=" + normalizedCode + ": " + ex.Message);
            return IndexCodeIntegrityDecision.CheckError;
        }
    }

    /// <summary>
    /// code 级 manifest 完整度检查：调 manifest 服务检查 code 对应文件，不一致时调修复服务。
    ///
    /// <para>决策枚举与 <see cref="CheckAndRepairAsync"/> 并列保留。</para>
    /// </summary>
    public static async System.Threading.Tasks.Task<IndexCodeManifestDecision> CheckByManifestAsync(
        IIndexBinManifestService manifestService,
        IIndexBinCodeRepairService repairService,
        string normalizedCode,
        string latestUrl,
        System.Threading.CancellationToken cancellationToken,
        System.Func<bool> resolveUserOpened,
        System.Action<string> logInfo,
        System.Action<string> logWarn)
    {
        try
        {
            IndexBinFileCheck check = await manifestService.CheckFileAsync(
                normalizedCode, latestUrl, cancellationToken).ConfigureAwait(false);
            // The delegate is called only after the check finishes, even when the check is OK; its
            // value affects logging only, never the decision.
            bool userOpened = resolveUserOpened();
            // The result is logged when the check fails, or when the code was user-opened. For
            // example, Ok=true with userOpened=false writes nothing.
            if (!check.Ok || userOpened)
            {
                // A null Reason is shown as "-" here.
                logInfo($"manifest-check code={normalizedCode} ok={check.Ok} reason={check.Reason ?? "-"}");
            }
            if (check.Ok)
            {
                return IndexCodeManifestDecision.NotBroken;
            }
            // Reaching this line means check.Ok is false, so every broken code gets exactly one
            // repair attempt per call.
            logInfo("manifest-repair start code=" + normalizedCode + " reason=" + check.Reason);
            IndexBinCodeRepairResult result = await repairService
                .RepairAsync(normalizedCode, latestUrl, cancellationToken).ConfigureAwait(false);
            if (!result.Succeeded)
            {
                logWarn("manifest-repair failed code=" + normalizedCode + ": " + result.ErrorMessage);
                return IndexCodeManifestDecision.BrokenRepairFailed;
            }
            logInfo($"manifest-repair ok code={normalizedCode} bytes={result.Bytes}");
            // Bytes is only logged; any successful repair maps to BrokenRepaired.
            return IndexCodeManifestDecision.BrokenRepaired;
        }
        catch (System.Exception ex)
        {
            // Exceptions from the check, the user-opened delegate or the repair all map to Error.
            logWarn("manifest-check error code=" + normalizedCode + ": " + ex.Message);
            return IndexCodeManifestDecision.Error;
        }
    }
}
