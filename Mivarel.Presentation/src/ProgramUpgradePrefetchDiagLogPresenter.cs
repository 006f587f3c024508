using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>
/// 升级预取诊断日志拼装 Presentation 纯层：<c>started latest=X</c> / <c>skip err={ExceptionType}</c>，
/// 统一 InvariantCulture 格式化。</summary>
public static class ProgramUpgradePrefetchDiagLogPresenter
{
    /// <summary>
    /// 升级预取开跑日志（<c>started latest=X</c>）。
    /// </summary>
    public static string BuildStartedLog(string latestVersion)
        => string.Create(CultureInfo.InvariantCulture, $"started latest={latestVersion}");

    /// <summary>
    /// 升级预取失败 skip 日志（<c>skip err={ExceptionType}</c>）。
    /// </summary>
    public static string BuildSkipErrLog(string exceptionType)
        => string.Create(CultureInfo.InvariantCulture, $"skip err={exceptionType}");
}
