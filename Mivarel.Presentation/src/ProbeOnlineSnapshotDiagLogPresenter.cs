using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 探针诊断日志拼装。
/// </summary>
public static class ProbeOnlineSnapshotDiagLogPresenter
{
    /// <summary>
    /// 失败诊断行：格式 <c>{ExceptionType}: {Message}</c>。
    /// </summary>
    public static string BuildFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"{exceptionType}: {message}");

    /// <summary>
    /// 公告头自愈 soft-fail 诊断行：格式 <c>announcement heal soft-fail {ExceptionType}: {Message}</c>。
    /// </summary>
    public static string BuildAnnouncementHealSoftFailLog(string exceptionType, string message)
        => string.Create(CultureInfo.InvariantCulture, $"announcement heal soft-fail {exceptionType}: {message}");
}
