namespace Mivarel.Presentation;

/// <summary>
/// 题材板块数据加载诊断日志文案。
///
/// 2 个日志键：
/// - ok version=V sectorIds=N trackedIds=N sectorMembers=N trackedMembers=N
/// - fail ExType: message
/// </summary>
public static class SmartPickTdxThemeBootstrapDiagLogPresenter
{
    /// <summary>
    /// 加载成功（版本 + 板块 / 跟踪标记 / 成分股计数）。
    /// </summary>
    public static string BuildOkLog(
        string version,
        int sectorIds,
        int trackedIds,
        int sectorMembers,
        int trackedMembers)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"ok version={version} sectorIds={sectorIds} trackedIds={trackedIds} sectorMembers={sectorMembers} trackedMembers={trackedMembers}");

    /// <summary>
    /// 加载失败（异常类型 + message）。
    /// </summary>
    public static string BuildFailLog(string exceptionType, string message)
        => string.Create(System.Globalization.CultureInfo.InvariantCulture, $"fail {exceptionType}: {message}");
}
