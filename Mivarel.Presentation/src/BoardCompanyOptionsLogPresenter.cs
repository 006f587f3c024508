/*
 * Formats the ok, enqueue-fail and fail log lines for loading company dropdown options, each
 * tagged with universe, hfid and elapsed milliseconds under InvariantCulture. The universe enum
 * prints by its member name. The ok line adds count and options, enqueue-fail adds count only, and
 * fail adds a caller-supplied reason.
 */
using System.Globalization;
using Mivarel.Application;

namespace Mivarel.Presentation;

/// <summary>Company dropdown options hydrate log builders.</summary>
public static class BoardCompanyOptionsLogPresenter
{
    public static string BuildOkLog(
        ChromeNavUniverse universe,
        int hfid,
        long elapsedMs,
        int count,
        int options)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-company-options ok universe={universe} hfid={hfid} elapsedMs={elapsedMs} count={count} options={options}");

    public static string BuildEnqueueFailLog(ChromeNavUniverse universe, int hfid, long elapsedMs, int count)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-company-options enqueue-fail universe={universe} hfid={hfid} elapsedMs={elapsedMs} count={count}");

    public static string BuildFailLog(ChromeNavUniverse universe, int hfid, long elapsedMs, string reason)
        => string.Create(
            CultureInfo.InvariantCulture,
            $"board-company-options fail universe={universe} hfid={hfid} elapsedMs={elapsedMs} reason={reason}");
}
