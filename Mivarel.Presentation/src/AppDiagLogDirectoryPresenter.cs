/*
 * Picks the diagnostic log folder in order of precedence: a trimmed non-blank configured path,
 * then a Logs folder under baseDirectory, then a logs folder nested under localAppData.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 诊断/启动日志目录：configured 非空优先 → BaseDirectory 非空则 Logs：否则 %LocalAppData%\MIVAREL88\logs。
/// </summary>
public static class AppDiagLogDirectoryPresenter
{
    public static string Resolve(
        string configured,
        string baseDirectory,
        string localAppData)
    {
        if (!string.IsNullOrWhiteSpace(configured))
        {
            return configured.Trim();
        }

        if (!string.IsNullOrWhiteSpace(baseDirectory))
        {
            // baseDirectory is joined untrimmed here, unlike configured.
            return Path.Combine(baseDirectory, "Logs");
        }

        return Path.Combine(localAppData, "ZENDAVIK", "logs");
    }
}
