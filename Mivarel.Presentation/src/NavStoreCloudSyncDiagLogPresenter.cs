using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 账户云端数据同步诊断日志拼接。
/// 仅构造诊断文本，不做读写、拉取或调度。
/// </summary>
public static class NavStoreCloudSyncDiagLogPresenter
{
    /// <summary>
    /// 冲突自动以本机为准时打印的诊断行。
    /// </summary>
    public static string BuildConflictAutoResolvedKeepLocalLog(
        string accountName,
        string summary,
        object localFee,
        string localRemark,
        object remoteFee,
        string remoteRemark) =>
        string.Create(
            CultureInfo.InvariantCulture,
            $"account-sync conflict auto-resolved keep=local account={accountName} {summary} " +
            $"localFee={localFee} localRemark={localRemark} remoteFee={remoteFee} remoteRemark={remoteRemark}");

    /// <summary>
    /// 手动同步开始的诊断行。
    /// </summary>
    public static string BuildUiStartLog(string user) =>
        string.Create(CultureInfo.InvariantCulture, $"account-cloud-sync ui-start user={user}");

    /// <summary>
    /// 手动同步失败的诊断行。
    /// </summary>
    public static string BuildUiFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"account-cloud-sync ui-fail {message}");

    /// <summary>
    /// 同步引导开始的诊断行。
    /// </summary>
    public static string BuildBootstrapUiStartLog(string user) =>
        string.Create(CultureInfo.InvariantCulture, $"account-cloud-bootstrap ui-start user={user}");

    /// <summary>
    /// 同步引导失败的诊断行。
    /// </summary>
    public static string BuildBootstrapUiFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"account-cloud-bootstrap ui-fail {message}");

    /// <summary>
    /// 本地写入后自动同步开始的诊断行。
    /// </summary>
    public static string BuildAutoAfterWriteLog(string user) =>
        string.Create(CultureInfo.InvariantCulture, $"account-cloud-sync auto-after-write user={user}");

    /// <summary>
    /// 自动同步失败的诊断行。
    /// </summary>
    public static string BuildAutoFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"account-cloud-sync auto-fail {message}");

    /// <summary>
    /// 窗口关闭、调度队列不可用时跳过自动同步的诊断行。
    /// </summary>
    public const string AutoSkipDispatcherUnavailableLog =
        "account-cloud-sync auto-skip: DispatcherQueue unavailable (window closing)";

    /// <summary>
    /// 已有同步在进行时跳过自动同步的诊断行。
    /// </summary>
    public const string AutoSkipAlreadyInFlightLog =
        "account-cloud-sync auto-skip: already-in-flight";
}
