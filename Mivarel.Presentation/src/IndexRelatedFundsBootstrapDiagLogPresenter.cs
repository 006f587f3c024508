/*
 * Formats the success and failure lines for the static related-funds bootstrap, using the
 * invariant culture.
 */
namespace Mivarel.Presentation;

/// <summary>指数相关基金静态 bootstrap 日志。</summary>
public static class IndexRelatedFundsBootstrapDiagLogPresenter
{
    public static string BuildOkLog(string version, int codes) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"ok version={version} codes={codes}");

    /// <summary>
    /// The exception type comes before the message, so failures can be grouped by type.
    /// </summary>
    public static string BuildFailLog(string exceptionType, string message) =>
        string.Create(
            System.Globalization.CultureInfo.InvariantCulture,
            $"fail {exceptionType}: {message}");
}
