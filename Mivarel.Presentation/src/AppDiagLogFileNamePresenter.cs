/*
 * Maps a log category to one of four fixed file names by checking rules in order, with app.log as
 * the default.
 */
namespace Mivarel.Presentation;

/// <summary>
/// 路由 diag 落盘文件名（全 ASCII）。
/// </summary>
public static class AppDiagLogFileNamePresenter
{
    public static string Resolve(string category)
    {
        if (category.Equals("startup", StringComparison.OrdinalIgnoreCase)
            || category.Equals("StartupTrace", StringComparison.OrdinalIgnoreCase))
        {
            return "startup.log";
        }

        // Because of the prefix test, any category starting with nav, such as navstore-sync, lands
        // in navstore.log. A null category throws at the first Equals call above.
        if (category.Equals("navstore", StringComparison.OrdinalIgnoreCase)
            || category.StartsWith("nav", StringComparison.OrdinalIgnoreCase))
        {
            return "navstore.log";
        }

        if (category.Equals("chart-paint", StringComparison.OrdinalIgnoreCase))
        {
            return "chart-paint.log";
        }

        return "app.log";
    }
}
