using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 收益概览在线净值链路的诊断日志拼接。
/// 仅构造文本，磁盘写入由调用方承担。
/// </summary>
public static class NavHistDiagLogPresenter
{
    /// <summary>
    /// 曲线历史回填因缺少本地账户文件而跳过的诊断文案。
    /// </summary>
    public const string CurveHistBackfillSkipNoLocalAccountFileLog =
        "curve-hist-backfill skip: no local account file";

    /// <summary>
    /// 持仓历史预热合并完成（统计缓存已失效）的诊断行。
    /// </summary>
    public static string BuildHoldingsHistWarmupMergedLog(int merged) =>
        string.Create(CultureInfo.InvariantCulture,
            $"holdings-hist-warmup merged={merged} stats-cache-invalidated");

    /// <summary>
    /// 持仓历史预热整体出错的诊断行。
    /// </summary>
    public static string BuildHoldingsHistWarmupErrorLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"holdings-hist-warmup-error {message}");

    /// <summary>
    /// 持仓历史预热中单基金失败的诊断行，
    /// 格式为 <c>holdings-hist-warmup {fundCode} {exceptionType}: {message}</c>。
    /// </summary>
    public static string BuildHoldingsHistWarmupFailLog(string fundCode, string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture,
            $"holdings-hist-warmup {fundCode} {exceptionType}: {message}");

    /// <summary>
    /// 曲线历史已覆盖最早成交日时的诊断行。
    /// </summary>
    public static string BuildCurveHistBackfillCoveredLog(int earliestDealYmd, int codes) =>
        string.Create(CultureInfo.InvariantCulture,
            $"curve-hist-backfill covered earliest={earliestDealYmd} codes={codes}");

    /// <summary>
    /// 已尝试过回填而跳过的诊断行。
    /// </summary>
    public static string BuildCurveHistBackfillSkipAlreadyAttemptedLog(int behind) =>
        string.Create(CultureInfo.InvariantCulture,
            $"curve-hist-backfill skip: already attempted behind={behind}");

    /// <summary>
    /// 回填计划的诊断行。
    /// </summary>
    public static string BuildCurveHistBackfillPlanLog(int earliestDealYmd, int codes, int behind, int pending) =>
        string.Create(CultureInfo.InvariantCulture,
            $"curve-hist-backfill plan earliest={earliestDealYmd} codes={codes} behind={behind} pending={pending}");

    /// <summary>
    /// 单次回填抛异常的诊断行。
    /// </summary>
    public static string BuildCurveHistBackfillFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture,
            $"curve-hist-backfill {exceptionType}: {message}");

    /// <summary>
    /// 回填完成后的合并诊断行。
    /// </summary>
    public static string BuildCurveHistBackfillDoneLog(int merged) =>
        string.Create(CultureInfo.InvariantCulture, $"curve-hist-backfill done merged={merged}");

    /// <summary>
    /// 回填整体运行失败的诊断行。
    /// </summary>
    public static string BuildCurveHistBackfillRunFailLog(string exceptionType, string message) =>
        string.Create(CultureInfo.InvariantCulture,
            $"curve-hist-backfill-run {exceptionType}: {message}");

    /// <summary>
    /// 合并失败的诊断行，格式为 <c>merge-failed fund={fundCode} {exceptionText}</c>。
    /// </summary>
    public static string BuildMergeFailedLog(string fundCode, string exceptionText) =>
        string.Create(CultureInfo.InvariantCulture,
            $"merge-failed fund={fundCode} {exceptionText}");
}
