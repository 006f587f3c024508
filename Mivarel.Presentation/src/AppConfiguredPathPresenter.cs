/*
 * Chooses between an override and a default: a non-blank override wins after trimming, and
 * otherwise the fallback or default full path is returned unchanged.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 环境 / JSON 覆盖路径：显式文件与目录都优先 configured 非空串（Trim）。
/// </summary>
public static class AppConfiguredPathPresenter
{
    public static string PreferConfigured(string configured, string fallback) =>
        string.IsNullOrWhiteSpace(configured) ? fallback : configured.Trim();

    /// <summary>
    /// configured 非空时在该目录下拼接文件名，否则返回默认完整路径。
    /// </summary>
    public static string PreferConfiguredDirFile(string configuredDir, string fileName, string defaultFullPath)
    {
        if (!string.IsNullOrWhiteSpace(configuredDir))
        {
            // Only the directory is trimmed and fileName is joined as given; for example, " cfg "
            // with "a.json" gives cfg joined to a.json.
            return Path.Combine(configuredDir.Trim(), fileName);
        }

        return defaultFullPath;
    }
}
