/*
 * Formats the data-diag and bootstrap failure lines for the listed-funds page using the invariant
 * culture. Each method only prefixes a fixed tag to the message. BuildListedAiApplyLog writes its
 * two flags and a count as key=value pairs.
 */
using System.Globalization;

namespace Mivarel.Presentation;

/// <summary>挂牌基金页：data-diag / bootstrap 诊断文案（无 IO）。</summary>
public static class ListedFundsDiagLogPresenter
{
    public static string BuildBootstrapFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"bootstrap fail: {message}");

    public static string BuildQuoteRefreshFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"quote refresh fail: {message}");

    public static string BuildIndexPeerQuoteFailLog(string message) =>
        string.Create(CultureInfo.InvariantCulture, $"index-peer quote fail: {message}");

    public static string BuildListedAiApplyLog(bool emaNull, bool relatedReady, int labeledCount) =>
        string.Create(CultureInfo.InvariantCulture, $"apply emaNull={emaNull} relatedReady={relatedReady} labeledCount={labeledCount}");
}
